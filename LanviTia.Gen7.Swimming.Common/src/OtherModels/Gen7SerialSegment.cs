using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    /// <summary>
    /// A named group of serial nodes (a backboard) with the lane mapping of each node address.
    /// Courses refer to segments by Id for their near and far ends.
    /// </summary>
    public class Gen7SerialSegment : ModelBase
    {
        private List<NodeLaneMapping> _laneMappings = new List<NodeLaneMapping>();
        private string _segmentName;

        public List<NodeLaneMapping> LaneMappings
        {
            get => _laneMappings;
            set => SetProperty(ref _laneMappings, value);
        }

        public string SegmentName
        {
            get => _segmentName;
            set => SetProperty(ref _segmentName, value);
        }
    }
}
