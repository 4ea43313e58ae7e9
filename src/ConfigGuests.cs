/*
 * Guest timings, shadow projector limits and four icon sprites stored as a ScriptableObject asset;
 * it has no methods, so consumers read the public fields directly.
 */
using DRARITEC.Generic.Extensions;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config.Quests;
using UnityEngine;

public class ConfigGuests : ScriptableObject
{
    public float DurationBetweenGuestsSeconds;
    public float PauseBeforeShowOrderAppearSec;
    public float DurationOfEatingFoodMins;
    public float ShadowProjectorFarPlaneMax;
    public float ShadowSwitchTime;

    public Sprite IconOrder;
    public Sprite IconAward;
    public Sprite IconDirtyDish;
    public Sprite IconBackToKitchen;
}
