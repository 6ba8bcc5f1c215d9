/*
 * Holds one course's name, lane count and the near-end and far-end serial segments it is mapped
 * to, plus the errors and flags from checking that mapping. Only CourseName, LaneCount and the two
 * segment Ids lack JsonIgnore, so JSON carries the Ids while the segment objects are assigned in
 * code afterward. A handler attached in the constructor copies each assigned segment's Id into the
 * matching Id property, keeping the two in step.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public sealed class CourseMapping : ModelBase
    {
        public CourseMapping()
        {
            // MappingErrors starts as an empty list rather than null, so callers can add errors
            // without creating a list first.
            MappingErrors = new List<CourseMappingError>();
            // The handler listens to this object's own notifications, so only changes announced
            // after this line update the Id properties.
            PropertyChanged += OnPropertyChanged;
        }

        private int? _assignedCourseId;

        [JsonIgnore]
        public int? AssignedCourseId
        {
            get => _assignedCourseId;
            set => SetProperty(ref _assignedCourseId, value);
        }

        private string _courseName;

        public string CourseName
        {
            get => _courseName;
            set => SetProperty(ref _courseName, value);
        }

        private string DebuggerDisplay => CourseName + " - Near: " + (NearEndSegment?.SegmentName ?? "None") + ", Far: " + (FarEndSegment?.SegmentName ?? "None");

        private Gen7SerialSegment _farEndSegment;

        [JsonIgnore]
        public Gen7SerialSegment FarEndSegment
        {
            get => _farEndSegment;
            set => SetProperty(ref _farEndSegment, value);
        }

        private int _farEndSegmentId;

        public int FarEndSegmentId
        {
            get => _farEndSegmentId;
            set => SetProperty(ref _farEndSegmentId, value);
        }

        private bool _isMissingFarEnd;

        [JsonIgnore]
        public bool IsMissingFarEnd
        {
            get => _isMissingFarEnd;
            set => SetProperty(ref _isMissingFarEnd, value);
        }

        private bool _isValidUnderCurrentConfig;

        [JsonIgnore]
        public bool IsValidUnderCurrentConfig
        {
            get => _isValidUnderCurrentConfig;
            set => SetProperty(ref _isValidUnderCurrentConfig, value);
        }

        private int _laneCount;

        public int LaneCount
        {
            get => _laneCount;
            set => SetProperty(ref _laneCount, value);
        }

        private IList<CourseMappingError> _mappingErrors;

        [JsonIgnore]
        public IList<CourseMappingError> MappingErrors
        {
            get => _mappingErrors;
            set
            {
                // MappingErrorsString is announced as changed only when a different list is
                // assigned. Adding to or removing from the current list raises nothing.
                if (value == _mappingErrors) return;
                if (!SetProperty(ref _mappingErrors, value)) return;
                RaisePropertyChanged(nameof(MappingErrorsString));
            }
        }

        /// <summary>
        /// Joins each error's description with CRLF: errors "a" and "b" give a\r\nb, and a null or
        /// empty list gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string MappingErrorsString => MappingErrors != null && MappingErrors.Any()
            ? string.Join("\r\n", MappingErrors.Select(m => m.ErrorDescription))
            : string.Empty;

        private Gen7SerialSegment _nearEndSegment;

        [JsonIgnore]
        public Gen7SerialSegment NearEndSegment
        {
            get => _nearEndSegment;
            set => SetProperty(ref _nearEndSegment, value);
        }

        private int _nearEndSegmentId;

        public int NearEndSegmentId
        {
            get => _nearEndSegmentId;
            set => SetProperty(ref _nearEndSegmentId, value);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(NearEndSegment):
                    // A null segment sets the Id to 0. Setting an Id does not set the segment, so
                    // the link runs one way only.
                    NearEndSegmentId = NearEndSegment?.Id ?? 0;
                    break;
                case nameof(FarEndSegment):
                    FarEndSegmentId = FarEndSegment?.Id ?? 0;
                    break;
            }
        }
    }
}
