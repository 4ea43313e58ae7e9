/*
 * Builds one machine group view per ingredient group under the root, forwards update calls to
 * them, reports the first clicked ingredient across groups, and resizes the layout rect to fit the
 * groups.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Ui;
using UnityEngine;
using UnityEngine.UI;
using DRARITEC.MVC;

namespace PatrolCafe.TestMachines
{
    public class SelectIngredientWindowView : BaseWindowView
    {
        [SerializeField] private MachineGroupView _prefabMachineGroupView;
        [SerializeField] private Transform _root;
        [SerializeField] private VerticalLayoutGroup _layoutGroup;

        
        private readonly List<MachineGroupView> _groupViews = new List<MachineGroupView>();


        public IngredientId ClickedIngredient
        {
            get
            {
                // Groups are searched in the order Init added them, which is the model's machine
                // order.
                var groupView = _groupViews.FirstOrDefault(gv => gv.ClickedIngredient != IngredientId.None);
                return groupView != null ? groupView.ClickedIngredient : IngredientId.None;
            }
        }


        public void Init(IGrouping<MachineTypes, Ingredient>[] ingredientsByMachine)
        {
            foreach (var group in ingredientsByMachine)
            {
                var groupView = Instantiate(_prefabMachineGroupView, _root);
                groupView.SetMachineGroup(group.Key, group.Select(i => i.Id).ToArray());
                _groupViews.Add(groupView);
            }
            
            
            var rectTransform = (RectTransform) _layoutGroup.transform;

            var height = _prefabMachineGroupView.GetComponent<RectTransform>().sizeDelta.y;
            // Height is the prefab height plus spacing per group, e.g. 80 high with spacing 10 and
            // four groups gives 360; group heights come from the prefab, not the instances.
            height = (height + _layoutGroup.spacing) * _groupViews.Count;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
        }
        
        /// <summary>
        /// Base update runs before the groups, and each group then updates its buttons.
        /// </summary>
        public override void DoUpdate()
        {
            base.DoUpdate();
            foreach (var groupView in _groupViews)
            {
                groupView.DoUpdate();
            }
        }
        
        public override void DoLateUpdate()
        {
            base.DoLateUpdate();
            foreach (var groupView in _groupViews)
            {
                groupView.DoLateUpdate();
            }
        }
    }
}
