/*
 * Asset mapping cutlery types to prefabs. Cutlery returns the prefab of the first entry with the
 * requested type, so later duplicates are ignored.
 */
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class ConfigCutlery : ScriptableObject
    {
        [SerializeField]
        private CutleryPrfb[] _cutleryPrfbs;

        public GameObject Cutlery(CutleryTypes type)
        {
            return _cutleryPrfbs.FirstOrDefault(go => go.Type == type).Prfb;
        } 
    }

    [System.Serializable]
    public class CutleryPrfb
    {
        public GameObject Prfb;
        public CutleryTypes Type;
    }
}
