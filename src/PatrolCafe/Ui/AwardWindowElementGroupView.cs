/*
 * A serialized set of award elements that AwardWindowView reveals one after another, group by
 * group.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Ui
{
    [Serializable]
    public class AwardWindowElementGroupView
    {
        [SerializeField]
        private AwardWindowElementView[] _elementGroup;

        public AwardWindowElementView[] ElementGroup => _elementGroup;
    }
}
