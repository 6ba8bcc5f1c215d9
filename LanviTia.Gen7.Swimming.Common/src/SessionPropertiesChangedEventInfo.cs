namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
///     Describes conditions for a particular session  which is associated with an SCM2010 course  at the time this
///     event message is delivered to clients.
/// </summary>
/// <param name="SessionId">
///     The number or index of the course to which this event pertains  either one or two.
/// </param>
public record SessionPropertiesChangedEventInfo(int SessionId);
