/*
 * A serializable pair of rig object and material for one skin. Skin searches the rig for a
 * SkinnedMeshRenderer on every read.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Wardrobe
{
    [Serializable]
    public class SkinInfo
    {
        [SerializeField] private GameObject _rig;
        [SerializeField] private Material _material;

        /// <summary>
        /// Returns the first renderer found on the rig or its children.
        /// </summary>
        public SkinnedMeshRenderer Skin => _rig.GetComponentInChildren<SkinnedMeshRenderer>();

        public GameObject Rig
        {
            get => _rig;
            set => _rig = value;
        }

        public Material Material
        {
            get => _material;
            set => _material = value;
        }
    }
}
