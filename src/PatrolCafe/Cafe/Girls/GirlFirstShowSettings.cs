/*
 * Serializable pair of a show flag and a LocKey string, so Unity can store it inside other
 * serialized objects.
 */
using System;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    [Serializable]
    public struct GirlFirstShowSettings
    {
        public bool Show;
        public string LocKey;
    }
}
