/*
 * Fruit cutter laser exposing a float position, a speed setter, and start and stop calls.
 */
namespace PatrolCafe.Machines.FruitCutter
{
    public interface IFruitLaser
    {
        float Position { get; }

        void SetSpeed(float speed);

        void StartMoving();

        void Stop();
    }
}
