/*
 * Lists item identifiers with no explicit values. None is therefore 0, and each later member is
 * one higher, ending at LittleMirror with 24.
 */
namespace PatrolCafe.Cafe.Items
{
    public enum Items
    {
        None,
        SevenColorFlower,
        MagicMirror,
        Klubochek,
        OdolenTrawa,
        Paporotnik,
        Grebeshok,
        BludceSYablochkom,
        MagicScroll,
        Ognivo,
        MoonlightFlask,
        Vereteno,
        LifeWater,
        DeadWater,
        FrogScin,
        AlenkayCvetochek,
        MagicBean,
        SivkaBurka,
        KoverSamolet,
        SpeedBosts,
        GoldKey,
        GlassSlipper,
        ShapkaNevedimka,
        OblomokPechati,
        LittleMirror
    }
}
