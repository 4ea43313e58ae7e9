/*
 * Generic list of debug toggles, one per enum value from a progress dictionary. ToggledEntity
 * reports which value the user flipped this frame. Each frame, DoUpdate resets every toggle's
 * change state, and DoLateUpdate copies the key of any changed toggle into ToggledEntity.
 */
using System;
using System.Collections.Generic;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugWindowToggledView<T> : BaseViewMonoBehaviour
    {
        private const string None = "None";
        
        [SerializeField]
        private DebugWindowToggle _togglePrefab;

        private Dictionary<T, DebugWindowToggle> _toggles;

        public ChangableProperty<T> ToggledEntity { get; private set; }

        private void Awake()
        {
            if (!typeof(T).IsEnum) 
                throw new UnityException("Are you sure this <T> is System.Enum?");
            
            ToggledEntity = new ChangableProperty<T>();
        }

        public void Init(Dictionary<T, bool> progress)
        {
            CreateToggles(progress);

            // Toggles are built only once, so a later Init only updates the states of existing
            // keys. Every existing key must still be in progress, or the dictionary indexer throws
            // KeyNotFoundException.
            foreach (var toggle in _toggles)
            {
                var key = toggle.Key;
                var value = progress[key];
                toggle.Value.InitState(value);
            }
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            foreach (var toggle in _toggles)
            {
                toggle.Value.DoUpdate();
            }
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            foreach (var toggle in _toggles)
            {
                var type = toggle.Key;
                var view = toggle.Value;
                if (!view.Toggled.IsChanged) 
                    continue;
                
                // When several toggles change in one frame, the last one enumerated wins.
                ToggledEntity.Value = type;
            }
        }

        private void CreateToggles(Dictionary<T, bool> progress)
        {
            if (_toggles != null) 
                return;

            _toggles = new Dictionary<T, DebugWindowToggle>();
            foreach (T type in progress.Keys)
            {
                // Values named None get no toggle, so Init skips them too.
                if (string.CompareOrdinal(type.ToString(), None) == 0) 
                    continue;
                
                var toggle = Instantiate(_togglePrefab, transform);
                toggle.InitName(type.ToString());
                _toggles.Add(type, toggle);
            }
        }
    }
}
