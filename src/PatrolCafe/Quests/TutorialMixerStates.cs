/*
 * Mixer tutorial steps, ending with waiting for completion; None is 0.
 */
namespace PatrolCafe.Quests
{
    public enum TutorialMixerStates : int
    {
        None,
        WaitForMixer,
        WaitForBeforeDividerDialog,
        WaitForDividerFader,
        WaitForFirstCought,
        WaitForComplete
    }
}
