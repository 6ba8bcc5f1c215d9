/*
 * Pairs a course ID with an enumerable of SessionSpecificScoreboardMapping values, stored as
 * given.
 */
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.Common;

public record ShowDefsOnScoreboardInfo(int CourseId, IEnumerable<SessionSpecificScoreboardMapping> Mappings);
