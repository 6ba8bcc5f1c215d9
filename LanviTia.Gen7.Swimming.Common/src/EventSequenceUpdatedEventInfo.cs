/*
 * Record of a session id plus two independent flags, FromMm and NotifyClients.
 */
namespace LanviTia.Gen7.Swimming.Common
{
    public record EventSequenceUpdatedEventInfo(int SessionId, bool FromMm, bool NotifyClients);
}
