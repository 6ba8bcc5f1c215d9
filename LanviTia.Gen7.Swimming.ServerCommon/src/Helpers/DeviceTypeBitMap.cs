/*
 * Packs a device's backplane type into the low byte of one private uint and its timer type into
 * the next byte, so the two can be read and set independently through static methods that take the
 * instance. Each setter clears only its own byte before ORing in a code, leaving the other byte as
 * it was.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.ServerCommon.Helpers;

public class DeviceTypeBitMap {
    private const uint LegacyBackplane = 0x0000000001;
    private const uint SerialBackplane = 0x00000000_02;
    private const uint Gen7Timer = 0x00000000_00000100; // Gen 7
    private const uint Gen7TimerLite = 0x00000000_00000200; // Gen 7 Lite
    private const uint InDeckInterface = 0x00000000_00000400; // In Deck Interface
    private const uint InDeckService = 0x00000000_00000800; // In Deck Display
    /// <summary>
    /// Each Not mask is the 32-bit complement of its mask; the setters AND with it to zero just
    /// their own byte.
    /// </summary>
    private const uint BackplaneMask = 0x000000FF;
    private const uint NotBackplaneMask = 0xFFFFFF00;
    private const uint TimerTypeMask = 0x0000FF00;
    private const uint NotTimerTimeMask = 0xFFFF00FF;
    private uint _bitmap;

    /// <summary>
    /// The whole masked byte must equal one code, so zero, or two codes ORed together, reads as
    /// Unknown.
    /// </summary>
    public static BackplaneType GetBackplaneType(DeviceTypeBitMap backplane) =>
        (backplane._bitmap & BackplaneMask) switch {
            LegacyBackplane => BackplaneType.Legacy,
            SerialBackplane => BackplaneType.Serial,
            _ => BackplaneType.Unknown
        };

    public static TimerType GetTimerType(DeviceTypeBitMap backplane) =>
        (backplane._bitmap & TimerTypeMask) switch {
            Gen7Timer => TimerType.Gen7Timer,
            Gen7TimerLite => TimerType.Gen7TimerLite,
            InDeckInterface => TimerType.Gen7InDeck,
            InDeckService => TimerType.InDeckService,
            _ => TimerType.Unknown
        };

    public static void SetBackplaneType(DeviceTypeBitMap backplane, BackplaneType backplaneType) {
        backplane._bitmap &= NotBackplaneMask;

        // Any other BackplaneType leaves the byte at zero, which GetBackplaneType reads back as
        // Unknown.
        if (backplaneType == BackplaneType.Legacy)
            backplane._bitmap |= LegacyBackplane;
        else if (backplaneType == BackplaneType.Serial)
            backplane._bitmap |= SerialBackplane;
    }

    public static void SetTimerType(DeviceTypeBitMap backplane, TimerType timerType) {
        // Example: bitmap 0x0201 set to Gen7InDeck becomes 0x0001 after clearing, then 0x0401, and
        // the backplane still reads Legacy.
        backplane._bitmap &= NotTimerTimeMask;
        switch (timerType) {
            case TimerType.Gen7Timer:
                backplane._bitmap |= Gen7Timer;
                break;
            case TimerType.Gen7TimerLite:
                backplane._bitmap |= Gen7TimerLite;
                break;
            case TimerType.Gen7InDeck:
                backplane._bitmap |= InDeckInterface;
                break;
            case TimerType.InDeckService:
                backplane._bitmap |= InDeckService;
                break;
        }
    }
}
