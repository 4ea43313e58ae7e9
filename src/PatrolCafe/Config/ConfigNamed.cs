/*
 * Asset with a name and a description whose setters raise the inherited changed flag only when a
 * value really changes.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigNamed : ConfigChangable
    {
        #region fields

        [SerializeField]
        private string _name;

        [SerializeField]
        private string _description;

        #endregion

        #region public

        public string Name
        {
            get { return _name; }
            set
            {
                // String equality compares contents, so assigning an equal string does not mark
                // the asset changed; null and empty still count as different.
                if (_name == value)
                {
                    return;
                }

                _name = value;
                SetChanged();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                // Uses the same content comparison as Name, so only a real edit calls SetChanged.
                if (_description == value)
                {
                    return;
                }

                _description = value;
                SetChanged();
            }
        }

        #endregion
    }
}
