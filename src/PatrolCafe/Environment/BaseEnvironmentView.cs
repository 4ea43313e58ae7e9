/*
 * Environment view that shows and hides a serialized root GameObject. IsActive reads that root's
 * own active flag.
 */
namespace PatrolCafe.Environment
{
    using DRARITEC.MVC;
    using UnityEngine;
    public abstract class BaseEnvironmentView : BaseViewMonoBehaviour, IEnvironmentView
    {
        [SerializeField] private GameObject _root;

        public bool IsActive
        {
            get { return _root.activeSelf; }
        }

        public void SetActive(bool active)
        {
            _root.SetActive(active);
        }
    }
}
