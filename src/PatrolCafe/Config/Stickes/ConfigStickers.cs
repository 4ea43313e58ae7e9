/*
 * Sticker settings asset: a list of sticker pools and an animation multiplier.
 */
using System.Collections.Generic;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Stickes
{
    public class ConfigStickers : ScriptableObject
    {
        [SerializeField] private List<StickersPool> _pools = new List<StickersPool>();
        /// <summary>
        /// Defaults to 1 for newly created assets.
        /// </summary>
        [SerializeField] private float _animationMultiplier = 1;

        public List<StickersPool> Pools
        {
            get { return _pools; }
        }

        public float AniamtionMultiplier
        {
            get { return _animationMultiplier; }
            set { _animationMultiplier = value; }
        }
    }
}
