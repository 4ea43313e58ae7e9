/*
 * Character identifiers; None is 0 and the rest follow declaration order, up to EvilCat at 12.
 */
namespace PatrolCafe.Chars
{
    public enum Characters
    {
        None,
        Aloynka,
        Masha,
        Varya,
        Snejka,
        Kot,
        BabaYaga,
        Foma,
        Erema,
        Leshii,
        Koshei,
        Vasilisa,
        EvilCat
    }
}
