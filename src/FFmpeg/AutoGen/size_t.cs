/*
 * Wraps one uint field, so the struct holds exactly a 32-bit unsigned value.
 */
namespace FFmpeg.AutoGen
{
    public struct size_t
    {
        public uint value;
    }
}
