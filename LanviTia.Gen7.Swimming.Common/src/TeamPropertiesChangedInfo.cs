/*
 * Immutable record carrying only a team id, with value-based equality.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record TeamPropertiesChangedInfo(int TeamId);
