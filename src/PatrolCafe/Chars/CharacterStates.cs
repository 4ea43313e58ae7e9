/*
 * Movement states of a character. Idle is 0, and FinishedMoving, declared after Destroyed, has the
 * highest value, 4.
 */
namespace PatrolCafe.Chars
{
    public enum CharacterStates
    {
        Idle,
        StartingToMove,
        Moving,
        Destroyed,
        FinishedMoving
    }
}
