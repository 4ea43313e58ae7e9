/*
 * Two animation state enums, one for plot characters and one for the cat character; each starts
 * with None at 0.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.PlotCharacters
{
    public enum PlotCharacterAnimationStates
    {
        None,
        Idle,
        Walk
    }
    
    public enum CharacterCatAnimationStates
    {
        None,
        Idle,
        Crawl,
        Walk,
        Run
    }
}
