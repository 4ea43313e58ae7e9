/*
 * Zenject factory for Day; the container resolves its IQuest constructor argument.
 */
using Zenject;

namespace PatrolCafe.Days
{   
    public class DayFactory : Factory<Day>
    { }
}
