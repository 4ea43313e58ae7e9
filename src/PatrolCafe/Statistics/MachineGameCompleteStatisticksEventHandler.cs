/*
 * Measures how long a kitchen machine minigame takes and reports it in whole seconds.
 * SendStartEvent must be called first to record the start time. SendEndEvent then sends the
 * elapsed seconds under the name of the machine type and resets the start.
 */
namespace PatrolCafe.Statistics
{
    using System;
    using Kitchen;
    using Statistic;

    public class MachineGameCompleteStatisticksEventHandler
    {
        private const string MachineGameStatisticsHeader = "Minigame_complete_time";
        private const string BakeryStatisticsEvenets = "Stove";
        private const string DrinksStatisticsEvenets = "Boiler";
        private const string DispencerStatisticsEvenets = "Dispenser";
        private const string FruitCutterStatisticsEvenets = "Cutter";
        private const string FreezerStatisticsEvenets = "Freezer";
        private const string MixerStatisticsEvenets = "Mixer";

        /// <summary>
        /// default(DateTime) means no start has been recorded.
        /// </summary>
        private DateTime _startTime;
        private DateTime _endTime;

        private readonly AppStatistic _appStatistic;

        public MachineGameCompleteStatisticksEventHandler(AppStatistic appStatistic)
        {
            _appStatistic = appStatistic;
        }

        public void SendStartEvent()
        {
            _startTime = DateTime.Now;
        }

        public void SendEndEvent(MachineTypes type)
        {
            // An end with no recorded start is ignored.
            if(_startTime == default(DateTime))
            {
                return;
            }

            _endTime = DateTime.Now;
            TimeSpan timeDiff = _endTime - _startTime;
            // The start is reset to default, so a second end without a new start sends nothing.
            _startTime = new DateTime();
            // The cast drops the fraction. For example, 12.8 seconds is reported as 12.
            int completeSeconds = (int)timeDiff.TotalSeconds;

            // Machine types not listed still reset the start but send no event.
            switch (type)
            {
                case MachineTypes.Machine1_Drinks:
                    SendEvent(DrinksStatisticsEvenets, completeSeconds);
                    break;
                case MachineTypes.Machine2_Bakery:
                    SendEvent(BakeryStatisticsEvenets, completeSeconds);
                    break;
                case MachineTypes.Machine3_FruitCutter:
                    SendEvent(FruitCutterStatisticsEvenets, completeSeconds);
                    break;
                case MachineTypes.Machine4_Dispenser:
                    SendEvent(DispencerStatisticsEvenets, completeSeconds);
                    break;
                case MachineTypes.Machine5_Freezer:
                    SendEvent(FreezerStatisticsEvenets, completeSeconds);
                    break;
                case MachineTypes.Machine6_Mixer:
                    SendEvent(MixerStatisticsEvenets, completeSeconds);
                    break;
            }
        }

        private void SendEvent(string machineName, int completeTime)
        {
            // The time is sent as the event label, in text form.
            _appStatistic.SendEvent(MachineGameStatisticsHeader, machineName, completeTime.ToString());
        }
    }
}
