/*
 * Serializable inspector entry that links a table cleaning type to the effect prefab shown for it.
 * The code constructor sets only the type and leaves the effect unassigned.
 */
using System;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    [Serializable]
    public class TableCleanFxSettings
    {
        [SerializeField] private TableCleanTypes _cleanType;
        [SerializeField] private TableCleanFx _fx;

        public TableCleanFxSettings(TableCleanTypes cleanType)
        {
            _cleanType = cleanType;
        }

        public TableCleanTypes CleanType
        {
            get => _cleanType;
            set => _cleanType = value;
        }

        public TableCleanFx Fx
        {
            get => _fx;
            set => _fx = value;
        }
    }
}
