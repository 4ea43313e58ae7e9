/*
 * Serializable pair linking a girl to the localization key of her magic's name. Its properties
 * read and write the serialized fields directly.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Magic
{
    [Serializable]
    public class MagicNameDescription
    {
        [SerializeField]
        private Girls _girl;
        [SerializeField]
        private string _magicNameLocKey;


        public Girls Girl
        {
            get { return _girl; }
            set { _girl = value; }
        }

        public string MagicNameLocKey
        {
            get { return _magicNameLocKey; }
            set { _magicNameLocKey = value; }
        }
    }
}
