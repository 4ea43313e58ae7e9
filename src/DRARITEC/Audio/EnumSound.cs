namespace DRARITEC.Audio
{
    /// <summary>
    /// One member of the generated Sound enum: its name and number.
    /// </summary>
    public class EnumSound
    {
        public string Key;
        public int Value;
    }
}
