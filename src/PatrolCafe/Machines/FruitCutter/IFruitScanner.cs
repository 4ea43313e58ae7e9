/*
 * Scanner whose only exposed state is a float position.
 */
namespace PatrolCafe.Machines.FruitCutter
{
    public interface IFruitScanner
    {
        float Position { get; }
    }
}
