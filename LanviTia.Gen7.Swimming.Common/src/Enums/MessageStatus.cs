/*
 * Five message outcomes valued 0 to 4; None is zero and Good is one.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum MessageStatus
{
    None,
    Good,
    BadChecksum,
    BadDestination,
    Timeout
}
