/*
 * Byte-sized boost status: sound off, boost off or boost on.
 */
namespace BBoost.ViewModel
{
    public enum BoostStatusEnum : byte
    {
        SoundOff,
        BoostOff,
        BoostOn,
    }
}
