/*
 * Creates a girl's dressroom view from her prefab and places her on a circle around the dressroom
 * root. The position comes from the offset between the root and the start point, turned by her id
 * times the rotation step. Returns null when the config has no prefab for the girl.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlViewFactoryFromPrefabs : IFactory<Girls, DressroomGirlView>
    {                       
        private readonly IGirlKitchenProvider _config;
        private readonly IDressroomView _dressroomView;
        private readonly Vector3 _initVector;

        public DressroomGirlViewFactoryFromPrefabs(IGirlKitchenProvider config, IDressroomView dressroomView)
        {
            _config = config;
            _dressroomView = dressroomView;
            // Computed once from the positions at construction, so moving the root or start point
            // later does not change where girls are placed.
            _initVector = dressroomView.StartPoint.position - dressroomView.Root.position;
        }
        
        public DressroomGirlView Create(Girls girl)
        {
            var prefab = _config.GetGirlPrefabByGirl(girl);
            // Null tells the spawner to skip this girl.
            if (prefab == null) return null;
            
            var girlId = GirlsHelper.GetId(girl);
            var root = _dressroomView.Root;
            var step = GirlsHelper.GetRotationStep();
            // With 4 girls the step is π/2, so id 2 turns 180° about Vector3.down and the girl
            // stands opposite the start point. When the root starts unrotated,
            // DressroomModel.GetRotation turns the root by the same angle about Vector3.up, which
            // brings that girl back to the start point.
            var rot = Quaternion.AngleAxis(girlId * step * Mathf.Rad2Deg, Vector3.down);
            var dir = rot * _initVector;
            var pos = dir + root.position; 
            // The girl faces Vector3.back, turned by the same angle as her position.
            var girlObj = Object.Instantiate(prefab, pos, rot* Quaternion.LookRotation(Vector3.back), root);
            return girlObj.AddComponent<DressroomGirlView>();
        }
    }
}
