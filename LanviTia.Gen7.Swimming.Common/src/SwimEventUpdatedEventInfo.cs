/*
 * Record wrapping one SwimEvent. Its equality defers to SwimEvent's own equality.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common;

public record SwimEventUpdatedEventInfo(SwimEvent SwimEvent);
