/*
 * All three fields are nullable, so each one may be absent independently.
 */
namespace LanviTia.Gen7.Swimming.Common
{
    public record EventHeatInfo(int? EventNumber, int? HeatNumber, bool? AlreadyUsed);
}
