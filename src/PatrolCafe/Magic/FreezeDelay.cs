/*
 * On/off flag that Freeze sets while its magic is active.
 */
namespace PatrolCafe.Magic
{
    public class FreezeDelay
    {
        public bool IsOn { get; private set; }

        public void SetOn(bool isOn)
        {
            IsOn = isOn;
        }
    }
}
