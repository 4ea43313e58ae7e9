/*
 * A scene view tagged with an Items value; SetActive changes the GameObject's active flag only
 * when it differs from the requested one.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Cafe.Items
{
    public class MagicItemView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Items _type;

        public Items Type => _type;

        public void SetActive(bool state)
        {
            if (gameObject.activeSelf == state)
            { return; }
            
            gameObject.SetActive(state);
        }
    }
}
