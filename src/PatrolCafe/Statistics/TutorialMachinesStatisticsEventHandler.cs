/*
 * Reports actions in the machines tutorial under the "Tutorial4" header, using the machine as the
 * category: "Lazer" for the fruit cutter, "Dozer" for the dispenser, "Icecream" for the freezer
 * and "Mixer" for the mixer. Each public method switches on MachineTypes to pick the action name,
 * and machine types without a case send nothing. Tap and complete events cover all four machines.
 * Wrong and correct catches exist only for the dispenser, freezer and mixer.
 */
using PatrolCafe.Kitchen;
using PatrolCafe.Statistic;

namespace PatrolCafe.Statistics
{
    public class TutorialMachinesStatisticsEventHandler
    {
        private const string TutorialMachinesStatisticsHeader = "Tutorial4";
        /// <summary>
        /// Category names, one per machine.
        /// </summary>
        private const string FruitCutterEvent = "Lazer";
        private const string DispencerEvent = "Dozer";
        private const string FreezerEvent = "Icecream";
        private const string MixerEvent = "Mixer";
        /// <summary>
        /// Action names; several share their text, such as "Complete", "Wrong_catch" and
        /// "Target_catch", and are told apart by the machine category.
        /// </summary>
        private const string FruitCutterButtonTap = "Button_tap";
        private const string FruitCutterComplete = "Complete";
        private const string DispencerTrapMoved = "Trap_moved";
        private const string DispencerWrongCatch = "Wrong_catch";
        private const string DispencerTargetCatch = "Target_catch";
        private const string DispencerComplete = "Complete";
        private const string FreezerCatchTap = "Catch_tap";
        private const string FreezerWrongCatch = "Wrong_catch";
        private const string FreezerTargetCatch = "Target_catch";
        private const string FreezerComplete = "Complete";
        private const string MixerSwapperMoved = "Swapper_moved";
        private const string MixerTargetCatch = "Target_catch";
        private const string MixerWrongCatch = "Wrong_catch";
        private const string MixerComplete = "Complete";

        private readonly AppStatistic _appStatistic;

        private string _showPlace;

        public TutorialMachinesStatisticsEventHandler(AppStatistic appStatistic)
        {
            _appStatistic = appStatistic;
        }

        /// <summary>
        /// The tap action differs per machine: a button tap, a moved trap, a catch tap or a moved
        /// swapper.
        /// </summary>
        public void SendTapEvent(MachineTypes machineType)
        {
            switch (machineType)
            {
                case MachineTypes.Machine3_FruitCutter:
                    SendEvent(FruitCutterButtonTap, FruitCutterEvent);
                    break;
                case MachineTypes.Machine4_Dispenser:
                    SendEvent(DispencerTrapMoved, DispencerEvent);
                    break;
                case MachineTypes.Machine5_Freezer:
                    SendEvent(FreezerCatchTap, FreezerEvent);
                    break;
                case MachineTypes.Machine6_Mixer:
                    SendEvent(MixerSwapperMoved, MixerEvent);
                    break;
            }
        }

        public void SendCompleteEvent(MachineTypes machineType)
        {
            switch (machineType)
            {
                case MachineTypes.Machine3_FruitCutter:
                    SendEvent(FruitCutterComplete, FruitCutterEvent);
                    break;
                case MachineTypes.Machine4_Dispenser:
                    SendEvent(DispencerComplete, DispencerEvent);
                    break;
                case MachineTypes.Machine5_Freezer:
                    SendEvent(FreezerComplete, FreezerEvent);
                    break;
                case MachineTypes.Machine6_Mixer:
                    SendEvent(MixerComplete, MixerEvent);
                    break;
            }
        }

        /// <summary>
        /// The fruit cutter has no catch events, so passing it here or to SendCorrectCatchEvent
        /// sends nothing.
        /// </summary>
        public void SendWrongCathcEvent(MachineTypes machineType)
        {
            switch (machineType)
            {
                case MachineTypes.Machine4_Dispenser:
                    SendEvent(DispencerWrongCatch, DispencerEvent);
                    break;
                case MachineTypes.Machine5_Freezer:
                    SendEvent(FreezerWrongCatch, FreezerEvent);
                    break;
                case MachineTypes.Machine6_Mixer:
                    SendEvent(MixerWrongCatch, MixerEvent);
                    break;
            }
        }

        public void SendCorrectCatchEvent(MachineTypes machineType)
        {
            switch (machineType)
            {
                case MachineTypes.Machine4_Dispenser:
                    SendEvent(DispencerTargetCatch, DispencerEvent);
                    break;
                case MachineTypes.Machine5_Freezer:
                    SendEvent(FreezerTargetCatch, FreezerEvent);
                    break;
                case MachineTypes.Machine6_Mixer:
                    SendEvent(MixerTargetCatch, MixerEvent);
                    break;
            }
        }

        /// <summary>
        /// The parameters are name then type, but they are forwarded as header, type, name, so
        /// callers pass the action first and the machine category second.
        /// </summary>
        private void SendEvent(string eventName, string eventType)
        {
            _appStatistic.SendEvent(TutorialMachinesStatisticsHeader, eventType, eventName);
        }
    }
}
