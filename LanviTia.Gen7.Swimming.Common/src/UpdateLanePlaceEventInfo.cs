/*
 * Record of a course id and LanePlaceInfo list; its equality compares the list by reference.
 */
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common;

public record UpdateLanePlaceEventInfo(int CourseId, List<LanePlaceInfo> LanePlaces);
