/*
 * Zenject factory type used to create PauseTimer instances.
 */
using Zenject;

namespace PatrolCafe.Time
{
    public class PauseTimerFactory : Factory<PauseTimer>
    {
		
    }
}
