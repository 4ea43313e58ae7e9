using System.Collections.Generic;
using PatrolCafe.Machines.Drinks;
using UnityEngine.Serialization;

namespace PatrolCafe.Config {
    public class ConfigDrinks: BaseMachineConfig {
        public float ArmBackVelocityNormalized;
        public DG.Tweening.Ease ArmBackEase; 
        public float ArmBurden; // arm will lag with this value after you stop moving it
        public float ArmAngle; // Degree. Limit for the arm to take the filter.
        public float  ArmToWaterCoeff;
        /// <summary>
        /// Water intake. The closer a zone is to the end, the more water one drag of the filter
        /// takes in.
        /// </summary>
        public List<DrinksWaterLevel> WaterZones; // Водозабор. Чем ближе к концу, тем больше воды набирается за 1 период перетаскивания фильтра.
        /// <summary>
        /// Percent of the bar per second: a bar that fills in one minute gives 100 / 60, about
        /// 1.66.
        /// </summary>
        public float BarFillVelocity; // how much does bar fills by time? percent for second. Example: 100 / (1 min). 1.66% per second.
        public List<BarProgressStep> BarProgressSteps; // Bar progress steps settings - list points where bar sholud stick
        public float WaterDumpVelocity; // percents per second. 
        public List<WaterColor> WaterColors; // Color gradient of water stream 
        /// <summary>
        /// Keep this below the smallest gap between water zones, or one drag step can skip a whole
        /// zone.
        /// </summary>
        public float WaterZoneMinOffset; // movement appliance to water zones. Should be less then min zone step
        public float MinDistanceToCountDrag; // min distance finger should move to process water or move an arm
    }
}
