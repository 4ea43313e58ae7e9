/*
 * Registers the quest system: storyline data from a resource installer, days, the quests model,
 * and three config-driven factories for quests, quest actions and quest conditions. Each factory
 * kind is bound twice. An unnamed binding sends Create to a ByConfigType factory. The id-keyed
 * bindings then pair each config class, used as a System.Type id, with the runtime class to build
 * for it. To support a new config class, add one Bind call that pairs it with its runtime class.
 */
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Days;
using PatrolCafe.Machines;
using PatrolCafe.Quests;
using PatrolCafe.Scenes;
using Zenject;

namespace PatrolCafe.Installers
{
    public class InstallerQuests : Installer<InstallerQuests>
    {
        public override void InstallBindings()
        {
            // Loads the ScriptableObjectInstaller asset named "InstallerStorylines" from a
            // Resources folder and runs its bindings into this container; the asset must exist
            // under that exact name.
            ScriptableObjectInstaller<InstallerStorylines>
                .InstallFromResource
                (
                    "InstallerStorylines",
                    Container
                );

            Container
                .Bind<DaysModel>()
                .AsSingle();

            // Each Create call on DayFactory builds a new Day.
            Container
                .BindFactory<Day, DayFactory>();

            Container
                .Bind<QuestsModel>()
                .AsSingle();

            // No scope is given, so each IQuest injection receives a new quest built by
            // QuestFactory.
            Container
               .Bind<IQuest>()
               .FromFactory<QuestFactory>();

            // Transient: every injection gets its own instance, so quests do not share state
            // through these types.
            Container
               .Bind<QuestInfinite>()
               .AsTransient();

            Container
               .Bind<QuestStandardGuests>()
               .AsTransient();

            // The unnamed factory that callers use; creation is passed to
            // QuestFactoryByConfigType, which takes the base config type.
            Container
               .BindFactory<BaseConfigQuest, IQuest, QuestFactoryByConfig>()
               .FromFactory<QuestFactoryByConfigType>();
            //quest tutorial
            BindQuestFactory<ConfigQuestTutorial, QuestTutorial>();
            // Only two quest config classes, tutorial and character eating, have id-keyed quest
            // bindings here.
            BindQuestFactory<ConfigQuestCharacterEating, QuestCharacterEating>();

            // Transient, so each consumer gets a separate unlocker.
            Container
                .Bind<PurchaseMachineUnlocker>()
                .AsTransient();

            //Actions

            Container
               .BindFactory<BaseConfigQuestAction, IQuestAction, QuestActionFactory>()
               .FromFactory<QuestActionFactoryByConfigType>();

            // Example: given a ConfigQuestActionDialog, the factory bound under
            // typeof(ConfigQuestActionDialog) creates a QuestActionDialog.
            BindQuestActionFactory<ConfigQuestActionWaiting, QuestActionWaiting>();
            BindQuestActionFactory<ConfigQuestActionDialog, QuestActionDialog>();
            BindQuestActionFactory<ConfigQuestActionGirlsActivator, QuestActionGirlsActivator>();
            BindQuestActionFactory<ConfigQuestActionCharacterDestroy, QuestActionCharacterDestroy>();
            BindQuestActionFactory<ConfigQuestActionCharacterCreate, QuestActionCharacterCreate>();
            BindQuestActionFactory<ConfigQuestActionCharacterMove, QuestActionCharacterMove>();
            BindQuestActionFactory<ConfigQuestActionCameraSetActive, QuestActionCameraSetActive>();
            BindQuestActionFactory<ConfigQuestActionCameraMove, QuestActionCameraMove>();
            BindQuestActionFactory<ConfigQuestActionTutorialCooking, QuestActionTutorialCooking>();
            // Here the config and action names do not line up word for word (RoomUnlock and
            // UnlockRoom, UpgradeRoom and RoomUpgrade), so these pairs are the authority, not the
            // class names.
            BindQuestActionFactory<ConfigQuestActionTutorialRoomUnlock, QuestActionTutorialUnlockRoom>();
            BindQuestActionFactory<ConfigQuestActionTutorialUpgradeRoom, QuestActionTutorialRoomUpgrade>();
            BindQuestActionFactory<ConfigQuestActionTutorialCharacters, QuestActionTutorialCharacters>();
            BindQuestActionFactory<ConfigQuestActionTutorialCharactersCafe, QuestActionTutorialCharactersCafe>();
            BindQuestActionFactory<ConfigQuestActionGettingItem, QuestActionGettingItem>();
            BindQuestActionFactory<ConfigQuestActionUnlockEnableRoom, QuestActionUnlockEnableRoom>();
            BindQuestActionFactory<ConfigQuestActionEnableUpgradeRoom, QuestActionEnableUpgradeRoom>();
            BindQuestActionFactory<ConfigQuestActionFreeGirl, QuestActionFreeGirl>();
            BindQuestActionFactory<ConfigQuestActionUnlockMachine, QuestActionUnlockMachine>();
            BindQuestActionFactory<ConfigQuestActionTutorialDispenserCutter, QuestActionTutorialDispenserCutter>();
            BindQuestActionFactory<ConfigQuestActionTutorialMixer, QuestActionTutorialMixer>();
            BindQuestActionFactory<ConfigQuestActionTutorialFreezer, QuestActionTutorialFreezer>();

            //Conditions
            Container
               .BindFactory<BaseConfigQuestCondition, IQuestCondition, QuestConditionFactory>()
               .FromFactory<QuestConditionFactoryByConfigType>();
            // Four condition config classes have id-keyed bindings here.
            BindQuestConditionFactory<ConfigQuestConditionQuestCompleted, QuestConditionQuestCompleted>();
            BindQuestConditionFactory<ConfigQuestConditionRoomAvailable, QuestConditionRoomAvailable>();
            BindQuestConditionFactory<ConfigQuestConditionMachineAvailable, QuestConditionMachineAvailable>();
            BindQuestConditionFactory<ConfigQuestConditionRoomUpgradeLevelAchive, QuestConditionRoomUpgradeLevelAchive>();
        }

        /// <summary>
        /// TConfigQuest is used only as the binding id. Create passes the BaseConfigQuest argument
        /// into TQuest when Zenject builds it.
        /// </summary>
        private void BindQuestFactory<TConfigQuest, TQuest>()
           where TConfigQuest : BaseConfigQuest
           where TQuest : IQuest
        {
            Container
                .BindFactory<BaseConfigQuest, IQuest, QuestFactoryByConfig>()
                .WithId(typeof(TConfigQuest))
                .To<TQuest>();
        }

        /// <summary>
        /// The same pattern for actions: the config type is the id, and the config argument is
        /// injected into the new TQuestAction.
        /// </summary>
        private void BindQuestActionFactory<TConfigQuestAction, TQuestAction>()
            where TConfigQuestAction : BaseConfigQuestAction
            where TQuestAction : IQuestAction
        {
            Container
                .BindFactory<BaseConfigQuestAction, IQuestAction, QuestActionFactory>()
                .WithId(typeof(TConfigQuestAction))
                .To<TQuestAction>();
        }

        /// <summary>
        /// The same pattern for conditions, keyed by the condition config type.
        /// </summary>
        private void BindQuestConditionFactory<TConfigQuestCondition, TQuestCondition>()
           where TConfigQuestCondition : BaseConfigQuestCondition
           where TQuestCondition : IQuestCondition
        {
            Container
                .BindFactory<BaseConfigQuestCondition, IQuestCondition, QuestConditionFactory>()
                .WithId(typeof(TConfigQuestCondition))
                .To<TQuestCondition>();
        }

    }
}
