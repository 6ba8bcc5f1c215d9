/*
 * Immutable record pairing a status type with an optional expiration; equality compares both
 * values.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public record FeatureStatus(FeatureStatusType StatusType, DateTimeOffset? ExpirationDate);
}
