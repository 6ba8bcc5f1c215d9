/*
 * Groups integer lane values into three separate lists: good, missing and bad.
 */
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common;

public record SpeedlghtTestResultsInfo(IList<int> GoodLanes,
    IList<int> MissingLanes,
    IList<int> BadLanes);
