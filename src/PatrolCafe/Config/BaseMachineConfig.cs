/*
 * ScriptableObject base that holds two instruction delays, which default to 5 and 3.
 */
using UnityEngine;

namespace PatrolCafe.Config
{
    public class BaseMachineConfig : ScriptableObject
    {
        public float InstructionsDelay = 5f;
        public float InstructionsStartDelay = 3f;
    }
}
