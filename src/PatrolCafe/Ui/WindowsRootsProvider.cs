/*
 * Holds the serialized root transforms that window views are parented under, finds a root by its
 * type, and lists the window views beneath the roots from front to back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Ui
{
    [Serializable]
    public class WindowRoot
    {
        [SerializeField]
        private WindowRoots _rootType;

        [SerializeField]
        private Transform _rootTransform = null;

        public WindowRoots RootType
        {
            get { return _rootType; }
        }
        public Transform RootTransform
        {
            get { return _rootTransform; }
        }
    }

    public class WindowViewRootProvider : MonoBehaviour, IWindowViewRootProvider, IWindowViewsProvider
    {
        [SerializeField]
        private WindowRoot[] _windowRoots = null;

        public IWindowView[] WindowsFromFrontToBack
        {
            get
            {
                // Unity UI draws later siblings on top, so sorting roots by descending sibling
                // index and reading children last to first puts the frontmost views first. Only
                // direct children with an IWindowView component are included.
                var roots = _windowRoots
                    .Select(wr => wr.RootTransform)
                    .OrderByDescending(t => t.GetSiblingIndex());

                return roots
                    .SelectMany(r => GetChildren(r)
                        .Select(c => c.GetComponent<IWindowView>())
                        .Where(wv => wv != null))
                    .ToArray();
            }
        }

        public Transform GetRoot(WindowRoots type)
        {
            // First throws InvalidOperationException when no root has this type; with duplicates
            // the earliest array entry wins.
            return _windowRoots.First(wr => wr.RootType == type).RootTransform;
        }

        private IEnumerable<Transform> GetChildren(Transform parent)
        {
            for (var i = parent.childCount - 1; i >= 0; i--)
            {
                yield return parent.GetChild(i);
            }
        }
    }
}
