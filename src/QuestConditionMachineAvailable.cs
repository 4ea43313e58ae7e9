/*
 * Quest condition met while the machines provider reports the machine named in the config as
 * available; the check runs on each read of IsMet.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.Machines;
using PatrolCafe.Quests;

public class QuestConditionMachineAvailable : BaseQuestCondition<ConfigQuestConditionMachineAvailable>
{
	private readonly IAvailableMachinesProvider _availableMachinesProvider;

	public QuestConditionMachineAvailable(IAvailableMachinesProvider availableMachinesProvider, BaseConfigQuestCondition config) : base(config)
	{
		_availableMachinesProvider = availableMachinesProvider;
	}

	public override bool IsMet => _availableMachinesProvider.IsMachineAvailable(ConfigQuestCondition.Machine);
}
