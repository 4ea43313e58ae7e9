/*
 * Zenject factory type that turns a quest config into an IQuest.
 */
using PatrolCafe.Config.Quests;
using Zenject;

namespace PatrolCafe.Quests
{
	public class QuestFactoryByConfig : Factory<BaseConfigQuest, IQuest>
	{
		
	}
}
