/*
 * Sits on a girl object and holds her cloth and hair renderers. For a new clothes type it copies
 * the mesh, bones and materials from the skin's rig renderer onto the matching renderer, then sets
 * the skin's material. An unchanged type is ignored.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    [UsedImplicitly]
    public class SkinView : MonoBehaviour, ISkinView
    {
        [SerializeField] private SkinnedMeshRenderer _clothMeshRenderer;
        [SerializeField] private SkinnedMeshRenderer _hairMeshRenderer;

        private ClothesTypes _dress;
        private ClothesTypes _hair;

        public void SetDress(ClothesTypes dress, SkinInfo skinInfo)
        {
            // The field starts at default(ClothesTypes), so a first call with that type changes
            // nothing.
            if (_dress == dress) return;

            _dress = dress;
            // The mesh update copies the rig's materials first; SetMaterial then overwrites slot
            // 1, so it must run second.
            _clothMeshRenderer.UpdateSkinnedMeshWith(skinInfo.Skin, transform);
            _clothMeshRenderer.SetMaterial(skinInfo.Material);
        }

        public void SetHair(ClothesTypes hair, SkinInfo skinInfo)
        {
            if (_hair == hair) return;

            _hair = hair;
            _hairMeshRenderer.UpdateSkinnedMeshWith(skinInfo.Skin, transform);
            _hairMeshRenderer.SetMaterial(skinInfo.Material);
        }
    }
}
