/// <summary>
/// Guest character identifiers; None is zero, so an unset value means no character.
/// </summary>
public enum GuestCharacters
{
    None,
    BabaYaga,
    Foma,
    Erema,
    Leshii,
    Koshei,
    Vasilisa,
    BabaYagaYoung
}
