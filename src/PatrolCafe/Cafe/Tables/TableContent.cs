/*
 * Describes one group of objects placed on a table for a recipe. The group has an interactive
 * object a guest can pick up, optional extra objects that stay put, a state property that signals
 * creation and removal, and the transforms the objects are currently attached to. TableModel
 * builds these groups and uses the parent setters to record whether the interactive object is held
 * or back on the table.
 */
using DRARITEC.MVC.Properties;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableContent
    {
        private readonly ChangableProperty<TableContentStates> _state;
        private readonly TableObjectData _interactiveObjectData;
        private readonly TableObjectData[] _objectDatas;

        /// <summary>
        /// Used when cutlery or a plate goes with the interactive object. The interactive object
        /// may be null when every object in the group is static.
        /// </summary>
        public TableContent(EatingAnimationTypes eatingAnimationType, ChangableProperty<TableContentStates> state, TableObjectData interactiveObjectData, TableObjectData[] objectDatas)
        {
            EatingAnimationType = eatingAnimationType;
            _state = state;
            _interactiveObjectData = interactiveObjectData;
            _objectDatas = objectDatas;
        }
        
        /// <summary>
        /// Leaves ObjectDatas null, so code reading it must handle a null array.
        /// </summary>
        public TableContent(EatingAnimationTypes eatingAnimationType, ChangableProperty<TableContentStates> state, TableObjectData interactiveObjectData)
        {
            EatingAnimationType = eatingAnimationType;
            _state = state;
            _interactiveObjectData = interactiveObjectData;
            _objectDatas = null;
        }

        public EatingAnimationTypes EatingAnimationType { get; private set; }
        public Transform Parent { get; private set; }
        /// <summary>
        /// TableModel sets this to the guest's transform when the object is taken, and to null when
        /// it is back on the table.
        /// </summary>
        public Transform InteractiveObjectParent { get; private set; }

        public TableObjectData InteractiveObjectData => _interactiveObjectData;
        public TableObjectData[] ObjectDatas => _objectDatas;

        public ChangableProperty<TableContentStates> State => _state;

        public void SetParent(Transform parent)
        {
            Parent = parent;
        }

        public void SetInteractiveObjectsParent(Transform parent)
        {
            InteractiveObjectParent = parent;
        }

        public void ResetAllParents()
        {

        }
    }
}
