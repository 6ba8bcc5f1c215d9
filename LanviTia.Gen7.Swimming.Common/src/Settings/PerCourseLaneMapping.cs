/*
 * Keeps one course's lane count and its near and far end lane mappings as properties, and every
 * setter goes through ModelBase.SetProperty. Each advanced mapping exists twice: a string property
 * that is stored, and a dictionary view parsed from that string. The views carry data contract,
 * entity and JSON exclusion attributes, so serializers and the entity mapping see only the
 * strings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.Settings
{
    /// <summary>
    /// Lane count and near/far end lane mappings of one course (CourseId 1 to 4) in a session's
    /// settings. Callers index the session's list by CourseId - 1. SessionId is a plain column;
    /// SessionSpecificSettingsId is the key to the owning settings row.
    /// </summary>
    public class PerCourseLaneMapping : ModelBase
    {
        /// <summary>
        /// Backing fields. In this class they are read and written only through the properties
        /// below, so every change passes through SetProperty.
        /// </summary>
        private int _courseId;
        private string _farEndAdvancedLaneMappingString;
        private LaneMapping _farEndLaneMapping;
        private int _lanesInPool;
        private string _nearEndAdvancedLaneMappingString;
        private LaneMapping _nearEndLaneMapping;
        private int _sessionId;
        private int _sessionSpecificSettingsId;

        public int CourseId
        {
            get => _courseId;
            set => SetProperty(ref _courseId, value);
        }

        public string FarEndAdvancedLaneMappingString
        {
            get => _farEndAdvancedLaneMappingString;
            set => SetProperty(ref _farEndAdvancedLaneMappingString, value);
        }

        public LaneMapping FarEndLaneMapping
        {
            get => _farEndLaneMapping;
            set => SetProperty(ref _farEndLaneMapping, value);
        }

        public int LanesInPool
        {
            get => _lanesInPool;
            set => SetProperty(ref _lanesInPool, value);
        }

        public string NearEndAdvancedLaneMappingString
        {
            get => _nearEndAdvancedLaneMappingString;
            set => SetProperty(ref _nearEndAdvancedLaneMappingString, value);
        }

        public LaneMapping NearEndLaneMapping
        {
            get => _nearEndLaneMapping;
            set => SetProperty(ref _nearEndLaneMapping, value);
        }

        public int SessionId
        {
            get => _sessionId;
            set => SetProperty(ref _sessionId, value);
        }

        public int SessionSpecificSettingsId
        {
            get => _sessionSpecificSettingsId;
            set => SetProperty(ref _sessionSpecificSettingsId, value);
        }
    

        /// <summary>
        /// Derived views of the advanced mapping strings ("lane=target" pairs, as in
        /// SessionSpecificSettings); the strings are what persist.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyDictionary<int, int?> NearEndAdvancedLaneMapping => ParseAdvancedLaneMapping(NearEndAdvancedLaneMappingString);

        /// <summary>
        /// Nothing is cached: each get splits the string again, so a changed string shows on the
        /// next read, and a caller reading it in a loop pays for a parse each time.
        /// </summary>
        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyDictionary<int, int?> FarEndAdvancedLaneMapping => ParseAdvancedLaneMapping(FarEndAdvancedLaneMappingString);

        /// <summary>
        /// A null, empty or whitespace string gives an empty map. Otherwise the text splits on
        /// commas, then each pair splits on '='. The left side must parse as an int; a right side
        /// that is not a number maps to null. For example, "1=3,2=,4=x" yields {1: 3, 2: null, 4:
        /// null}. It throws on a pair with no '=', on a lane listed twice, or on a lane that is not
        /// a number.
        /// </summary>
        private static ReadOnlyDictionary<int, int?> ParseAdvancedLaneMapping(string mapping) =>
            new(string.IsNullOrWhiteSpace(mapping)
                ? new Dictionary<int, int?>()
                : mapping.Split(',').Select(m => m.Split('='))
                    .ToDictionary(i => int.Parse(i[0]), i => int.TryParse(i[1], out var lane) ? lane : (int?)null));
    }
}
