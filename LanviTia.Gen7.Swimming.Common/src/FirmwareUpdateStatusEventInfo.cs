/*
 * Immutable firmware update report giving its key, its status, and the number of packets sent out
 * of the total packet count.
 */
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.Common
{
    public record FirmwareUpdateStatusEventInfo(FirmwareUpdateKey UpdateKey, FirmwareUpdateStatus Status, int PacketsSent, int TotalPackets);
}
