/*
 * Moves a rig's skinned mesh onto an existing renderer. Each bone of the source renderer is
 * matched by name to a transform under the target root, then the mesh and materials are copied.
 * The material helper replaces only the second material slot.
 */
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    public static class SkinnedMeshTools
    {
        public static void UpdateSkinnedMeshWith(this SkinnedMeshRenderer currentMesh, SkinnedMeshRenderer newMesh, Transform root)
        {
            // For each source bone, a same-named transform under root is found depth-first; a name
            // with no match leaves null in that slot.
            var bones = new Transform[newMesh.bones.Length];
            for (var index = 0; index < newMesh.bones.Length; index++)
            {
                var bone = newMesh.bones[index];
                bones[index] = FindChildByName(bone.name, root);
            }

            currentMesh.bones = bones;
            currentMesh.sharedMesh = newMesh.sharedMesh;
            // These materials are the rig's own; a later SetMaterial call may replace slot 1.
            currentMesh.sharedMaterials = newMesh.sharedMaterials;
        }

        public static void SetMaterial(this SkinnedMeshRenderer currentMesh, Material newMaterial)
        {
            var materials = currentMesh.sharedMaterials;
            // Renderers with fewer than two materials are left unchanged. The array is assigned
            // back so the change reaches the renderer.
            if (materials.Length > 1)
            {
                materials[1] = newMaterial;
                currentMesh.sharedMaterials = materials;
            }
        }

        private static Transform FindChildByName(string thisName, Transform root)
        {
            // The check is ordinal and case-sensitive. Root itself is checked before its children,
            // and the first match in child order wins.
            if (string.CompareOrdinal(root.name, thisName) == 0)
            {
                return root.transform;
            }

            foreach (Transform child in root)
            {
                var found = FindChildByName(thisName, child);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
