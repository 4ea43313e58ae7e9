/*
 * Kitchen tuning asset that holds the machine-switch and camera-zoom durations and the number of
 * recipes per order, read as public fields.
 */
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using PatrolCafe.Config.Attributes;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigKitchen : ScriptableObject
    {
       public float DurationMachineChanging;
       public float DurationCameraZooming;
       public int NumberOfRecipesInTheOrder;
    }
}
