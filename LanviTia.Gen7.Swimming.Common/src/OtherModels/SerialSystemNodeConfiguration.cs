/*
 * Stores a Gen7 system's segments and the courses built on them, converts them to and from JSON,
 * and checks them for wiring mistakes. In memory, courses point to segments by object reference,
 * but in JSON they point by id, so Deserialize resolves NearEndSegmentId, FarEndSegmentId and
 * DefaultCourseId back into objects after reading. A PropertyChanged handler subscribed in the
 * constructor keeps DefaultCourseId in step with DefaultCourse. Built-in pseudo entries for a
 * cable harness and a disconnected system are added with fixed ids, and Serialize leaves the cable
 * harness entries out of its output. ValidateConfig walks every segment and course and gathers all
 * problems instead of stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    /// <summary>
    ///     Holds a specific configuration of Gen7 segments (i.e. backboard groups) and sets a default course for the server
    ///     to automatically load on a reboot based on the values in <see cref="DefaultCourseId" />
    /// </summary>
    public sealed class SerialSystemNodeConfiguration : ModelBase
    {
        private int _blackDiamondPrimaryCourse;
        private int _blueSquarePrimaryCourse;
        private List<CourseMapping> _courses;
        private CourseMapping _defaultCourse;
        private int _defaultCourseId;
        private int _maxSimultaneousCourses;
        private List<Gen7SerialSegment> _segments;
        private bool _useHighPowerDeckMode;

        /// <summary>
        /// Fixed ids given to the built-in entries that AddSerialCableHarnessSystem and
        /// AddDisconnectedConfig create; those methods and Serialize find the entries by these ids.
        /// </summary>
        public static readonly int CableHarnessPseudoId = 255;
        public static readonly int CableHarnessFarEndPseudoId = 254;
        public static readonly int DisconnectedSystemPseudoId = 253;

        public SerialSystemNodeConfiguration()
        {
            Courses = new List<CourseMapping>();
            Segments = new List<Gen7SerialSegment>();
            MaxSimultaneousCourses = 1;
            BlueSquarePrimaryCourse = 1;
            BlackDiamondPrimaryCourse = 1;
            UseHighPowerDeckMode = false;

            // Without this subscription, assigning DefaultCourse would leave DefaultCourseId
            // unchanged, and the JSON, which stores only the id, would lose the default.
            PropertyChanged += OnPropertyChanged;
        }

        public int BlackDiamondPrimaryCourse
        {
            get => _blackDiamondPrimaryCourse;
            set => SetProperty(ref _blackDiamondPrimaryCourse, value);
        }

        public int BlueSquarePrimaryCourse
        {
            get => _blueSquarePrimaryCourse;
            set => SetProperty(ref _blueSquarePrimaryCourse, value);
        }

        /// <summary>
        ///     A list of the courses in the configuration
        /// </summary>
        public List<CourseMapping> Courses
        {
            get => _courses;
            set => SetProperty(ref _courses, value);
        }

        /// <summary>
        ///     Holds the default course to set when a new job begins.
        ///     Setting it updates the <see cref="DefaultCourseId"/> property.
        /// </summary>
        [JsonIgnore]
        public CourseMapping DefaultCourse
        {
            // DefaultCourse is marked JsonIgnore, so only DefaultCourseId reaches the JSON, and
            // Deserialize looks the object up again from that id.
            get => _defaultCourse;
            set => SetProperty(ref _defaultCourse, value);
        }

        /// <summary>
        ///     The default course name to set when a new job begins
        /// </summary>
        public int DefaultCourseId
        {
            get => _defaultCourseId;
            // Assigning the id alone does not change DefaultCourse; only Deserialize turns an id
            // into a course.
            set => SetProperty(ref _defaultCourseId, value);
        }

        /// <summary>
        ///     Maximum number of courses that can run simultaneously based on the
        ///     current configuration
        /// </summary>
        public int MaxSimultaneousCourses
        {
            get => _maxSimultaneousCourses;
            set => SetProperty(ref _maxSimultaneousCourses, value);
        }

        /// <summary>
        ///     A list of the backboard groups. Backboards are used to make it easier to assemble/manage the systems
        /// </summary>
        public List<Gen7SerialSegment> Segments
        {
            get => _segments;
            set => SetProperty(ref _segments, value);
        }

        /// <summary>
        /// This was added to support a new logic mode of operation where the Deck mode feature is high power.
        /// </summary>
        public bool UseHighPowerDeckMode
        {
            get => _useHighPowerDeckMode;
            set => SetProperty(ref _useHighPowerDeckMode, value);
        }
        
        /// <summary>
        /// Adds a pseudo segment and an 8-lane course on it, both with DisconnectedSystemPseudoId,
        /// unless Courses already has a course with that id, so repeated calls add them once. It
        /// changes the current lists in place.
        /// </summary>
        public void AddDisconnectedConfig()
        {
            // add disconnected system configuration if it does not already exist
            var segment = new Gen7SerialSegment
                          {
                              SegmentName = "Test Configuration",
                              Id = DisconnectedSystemPseudoId
                          };

            var course = new CourseMapping
                         {
                             CourseName = "Factory Use Only",
                             NearEndSegment = segment,
                             Id = DisconnectedSystemPseudoId,
                             LaneCount = 8
                         };

            if (_courses.All(c => c.Id != DisconnectedSystemPseudoId))
            {
                _segments.Add(segment);
                _courses.Add(course);
            }
        }

        /// <summary>
        /// Adds a near-end harness segment, an optional far-end segment and a course joining them,
        /// and skips all three if a course with CableHarnessPseudoId already exists. The course
        /// shares its id with the near segment, and Serialize relies on these ids to keep all three
        /// out of the JSON.
        /// </summary>
        public void AddSerialCableHarnessSystem()
        {
            var nearSegment = new Gen7SerialSegment {SegmentName = "Harness", Id = CableHarnessPseudoId};

            var farSegment = new Gen7SerialSegment {SegmentName = "Optional Harness", Id = CableHarnessFarEndPseudoId};

            var course = new CourseMapping
                         {
                             CourseName = "Cable Harness(es) Only",
                             NearEndSegment = nearSegment,
                             FarEndSegment = farSegment,
                             Id = CableHarnessPseudoId
                         };

            if (_courses.All(c => c.Id != CableHarnessPseudoId))
            {
                _segments.Add(nearSegment);
                _segments.Add(farSegment);
                _courses.Add(course);
            }
        }

        /// <summary>
        ///     Deserializes a configuration from JSON and links the courses to their segments.
        ///     Returns null if the JSON cannot be read.
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [CanBeNull]
        public static SerialSystemNodeConfiguration Deserialize(string json)
        {
            // Any failure is caught and turned into a null return. This includes the JSON text
            // null, which yields a null object and makes the next line throw
            // NullReferenceException.
            try
            {
                var deserializedConfig = JsonConvert.DeserializeObject<SerialSystemNodeConfiguration>(json);

                // DefaultCourse is rebuilt from DefaultCourseId and stays null when no course has
                // that id, e.g. an id of 0 when the courses are numbered from 1.
                deserializedConfig.DefaultCourse =
                    deserializedConfig.Courses.FirstOrDefault(c => c.Id == deserializedConfig.DefaultCourseId);

                // Segment references are restored by id. An id that matches no segment leaves the
                // reference null, and for the near end ValidateConfig then reports NearEndMissing.
                foreach (var course in deserializedConfig.Courses)
                {
                    course.NearEndSegment =
                        deserializedConfig.Segments.FirstOrDefault(s => s.Id == course.NearEndSegmentId);

                    course.FarEndSegment =
                        deserializedConfig.Segments.FirstOrDefault(s => s.Id == course.FarEndSegmentId);
                }

                return deserializedConfig;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        ///     Checks if the sequence is monotonic, i.e. increasing by 1 per position
        ///     given a reversed list, i.e. [5 4 3 2 1]
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static bool IsReverseSequenceMonotonic(IList<byte> list)
        {
            // Builds the expected sequence max..1 and fails at the first position where the list
            // is too short or differs: [4,3,2,1] passes, and [4,2,1] fails at index 1 (2 vs 3).
            // Max throws on an empty list, which ValidateConfig never reaches, because an empty
            // list already passes IsSequenceMonotonic and && stops there.
            var max = list.Max();

            var arr = Enumerable.Range(1, max).Reverse().ToList();

            var result = arr.Where((t, i) => list.Count <= i || list[i] != t);

            return !result.Any();
        }

        /// <summary>
        ///     Checks if the sequence is monotonic, i.e. increasing by 1 per position
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static bool IsSequenceMonotonic(IList<byte> list)
        {
            // DefaultIfEmpty turns an empty list into [0], so max is 0, the expected range is
            // empty and the list passes. Otherwise the list must read 1,2,...,max from the start:
            // [1,2,3] passes, [1,3] fails at index 1 (3 vs 2), and [0,1] fails at index 0.
            var max = list.DefaultIfEmpty().Max();

            var arr = Enumerable.Range(1, max).ToList();

            var result = arr.Where((t, i) => list.Count <= i || list[i] != t);

            return !result.Any();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Reacts only to DefaultCourse. Clearing it to null stores 0 as DefaultCourseId, so an
            // id of 0 means no default course.
            if (args.PropertyName == nameof(DefaultCourse))
            {
                DefaultCourseId = DefaultCourse?.Id ?? 0;
            }
        }

        /// <summary>
        ///     Saves the entire configuration to a serialized JSON object
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Looks up the course with CableHarnessPseudoId and the segments with
            // CableHarnessPseudoId and CableHarnessFarEndPseudoId so they can be taken out of the
            // JSON.
            var disconnectedSystemCourseMapping = Courses.FirstOrDefault(c => c.Id == CableHarnessPseudoId);

            var disconnectedSystemSegment = Segments.FirstOrDefault(s => s.Id == CableHarnessPseudoId);

            var disconnectedSystemFarEndSegment = Segments.FirstOrDefault(s => s.Id == CableHarnessFarEndPseudoId);

            // Segments are removed only when the harness course exists; harness segments without
            // that course are written out.
            if (disconnectedSystemCourseMapping != null)
            {
                if (disconnectedSystemSegment != null)
                {
                    Segments.Remove(disconnectedSystemSegment);
                }

                if (disconnectedSystemFarEndSegment != null)
                {
                    Segments.Remove(disconnectedSystemFarEndSegment);
                }

                Courses.Remove(disconnectedSystemCourseMapping);
            }

            var serializedData = JsonConvert.SerializeObject(this, Formatting.Indented);

            // The removed entries are put back with Add, so after each call they sit at the end of
            // Courses and Segments instead of their earlier positions; e.g. Courses [harness, A,
            // B] becomes [A, B, harness].
            if (disconnectedSystemCourseMapping != null)
            {
                if (disconnectedSystemSegment != null)
                {
                    Segments.Add(disconnectedSystemSegment);
                }

                if (disconnectedSystemFarEndSegment != null)
                {
                    Segments.Add(disconnectedSystemFarEndSegment);
                }

                Courses.Add(disconnectedSystemCourseMapping);
            }

            return serializedData;
        }

        /// <summary>
        ///     Validates the currently loaded configuration.
        /// </summary>
        /// <returns></returns>
        public SerialCourseConfigValidationResults ValidateConfig()
        {
            // Every check runs and adds to this result, with no early return, so one configuration
            // can yield many entries.
            var errors = new SerialCourseConfigValidationResults();

            // Duplicate ids across the whole lists are recorded as bare flags without data, while
            // the later checks attach a segment or course id.
            if (Segments.Select(c => c.Id).Distinct().Count() != Segments.Count)
            {
                errors.AddFlag(SerialCourseConfigValidationFlags.DuplicateSegmentIds);
            }

            if (Courses.Select(c => c.Id).Distinct().Count() != Courses.Count)
            {
                errors.AddFlag(SerialCourseConfigValidationFlags.DuplicateCourseIds);
            }

            foreach (var segment in Segments)
            {
                // Lane number 0 is left out of the duplicate check, so any number of nodes in a
                // segment may have lane 0: lanes [0,0,1,2] pass and [1,1,2] fail.
                if (segment.LaneMappings.Where(l => l.LaneNumber > 0).Select(l => l.LaneNumber).Distinct().Count() !=
                    segment.LaneMappings.Count(l => l.LaneNumber > 0))
                {
                    errors.Add(new SerialCourseConfigValidationResult
                               {
                                   Error = SerialCourseConfigValidationFlags.DuplicateLaneNumbers,
                                   Data = segment.Id
                               });
                }

                // Every node's address counts here, whatever its lane number.
                if (segment.LaneMappings.Select(l => l.Address).Distinct().Count() != segment.LaneMappings.Count)
                {
                    errors.Add(new SerialCourseConfigValidationResult
                               {
                                   Error = SerialCourseConfigValidationFlags.DuplicateAddress,
                                   Data = segment.Id
                               });
                }

                if (segment.LaneMappings.All(s => s.LaneNumber != 1))
                {
                    errors.Add(new SerialCourseConfigValidationResult {
                                                                          Error = SerialCourseConfigValidationFlags.MissingLane1, Data = segment.Id
                                                                      });
                }

                // Deckplates are ordered by address, and their lane numbers must then run 1..n or
                // n..1. For addresses 10, 11 and 12, lanes 3,2,1 pass and lanes 1,3,2 give
                // GapsInLanes. A segment without deckplates passes.
                var deckplateList = segment.LaneMappings.Where(n => n.NodeType == ProductTypeGen7.TitaniumDeckplate)
                                           .OrderBy(n => n.Address)
                                           .Select(l => l.LaneNumber)
                                           .ToList();

                if (!IsSequenceMonotonic(deckplateList) && !IsReverseSequenceMonotonic(deckplateList))
                {
                    errors.Add(new SerialCourseConfigValidationResult {
                                                                          Error = SerialCourseConfigValidationFlags.GapsInLanes, Data = segment.Id
                                                                      });
                }

                // A start node of either kind, deck plate or wall plate, is enough.
                if (segment.LaneMappings.All(s => s.NodeType != ProductTypeGen7.StartDeckPlate)
                 && segment.LaneMappings.All(s => s.NodeType != ProductTypeGen7.StartWallPlate))
                {
                    errors.Add(new SerialCourseConfigValidationResult
                               {
                                   Error = SerialCourseConfigValidationFlags.MissingStartNode, Data = segment.Id
                               });
                }

                // Each start node with either speaker relay state unset (null) gets its own entry,
                // and that entry's data pairs the segment id with the node address.
                errors.AddRange(segment.LaneMappings.Where(l => l.NodeType == ProductTypeGen7.StartWallPlate ||
                                                                l.NodeType == ProductTypeGen7.StartDeckPlate)
                                       .Where(l => l.UpstreamSpeakerRelayClosed == null ||
                                                   l.DownstreamSpeakerRelayClosed == null)
                                       .Select(l => new SerialCourseConfigValidationResult
                                                    {
                                                        Error = SerialCourseConfigValidationFlags
                                                               .MissingSpeakerConfig,
                                                        Data = new List<int> {segment.Id, l.Address}
                                                    }));
            }

            foreach (var course in Courses)
            {
                // A null near end comes from a NearEndSegmentId that matched no segment, or from
                // one never assigned; the checks below that need the near end skip such a course.
                if (course.NearEndSegment == null)
                {
                    errors.Add(new SerialCourseConfigValidationResult {
                                                                          Error = SerialCourseConfigValidationFlags.NearEndMissing, Data = course.Id
                                                                      });
                }

                // The two ends are compared by segment id, not by reference.
                if (course.FarEndSegment != null && course.NearEndSegment != null
                 && course.NearEndSegment.Id == course.FarEndSegment.Id)
                {
                    errors.Add(new SerialCourseConfigValidationResult
                               {
                                   Error = SerialCourseConfigValidationFlags.NearEndAndFarEndAreSame, Data = course.Id
                               });
                }


                // Lane numbers are checked against the course's LaneCount: with LaneCount 8, any
                // node on lane 9 or higher in the near segment flags the course.
                if (course.NearEndSegment != null && course.NearEndSegment.LaneMappings.Any(l => l.LaneNumber > course.LaneCount))
                {
                    errors.Add(new SerialCourseConfigValidationResult
                               {
                                   Error = SerialCourseConfigValidationFlags.NearEndLaneNumbersExceedLaneCount,
                                   Data = course.Id
                               });
                }

                if (course.FarEndSegment != null && course.FarEndSegment.LaneMappings.Any(l => l.LaneNumber > course.LaneCount))
                {
                    errors.Add(new SerialCourseConfigValidationResult
                               {
                                   Error = SerialCourseConfigValidationFlags.FarEndLaneNumbersExceedLaneCount,
                                   Data = course.Id
                               });
                }

                if (course.FarEndSegment != null && course.NearEndSegment != null)
                {
                    // Intersect yields each shared address once, and each address gets one entry
                    // whose data holds the course id and the address. Near addresses [1,2,3] and
                    // far addresses [2,3,4] give entries for 2 and 3.
                    var nodesAssignedToNearEndAndFarEnd =
                        course.NearEndSegment.LaneMappings.Select(l => l.Address)
                              .Intersect(course.FarEndSegment.LaneMappings.Select(l => l.Address)).ToList();

                    if (nodesAssignedToNearEndAndFarEnd.Any())
                    {
                        errors.AddRange(nodesAssignedToNearEndAndFarEnd.Select(i => new SerialCourseConfigValidationResult {
                                                                                                                               Error = SerialCourseConfigValidationFlags.NodeAssignedToNearAndFar,
                                                                                                                               Data = new List<int> {course.Id, i}
                                                                                                                           }));
                    }
                }

                if (course.NearEndSegment != null)
                {
                    // Each present end must hold exactly LaneCount deckplates, and other node
                    // types are not counted: LaneCount 8 with 6 deckplates on the near end gives
                    // NearEndIncorrectDeckplateCount.
                    if (course.LaneCount !=
                        course.NearEndSegment.LaneMappings.Count(n => n.NodeType == ProductTypeGen7.TitaniumDeckplate))
                    {
                        errors.Add(new SerialCourseConfigValidationResult
                                   {
                                       Error = SerialCourseConfigValidationFlags.NearEndIncorrectDeckplateCount,
                                       Data = course.Id
                                   });
                    }
                }

                if (course.FarEndSegment != null)
                {
                    // The far end is held to the same count only when it is set, so a course
                    // without a far end passes this check.
                    if (course.LaneCount !=
                        course.FarEndSegment.LaneMappings.Count(n => n.NodeType == ProductTypeGen7.TitaniumDeckplate))
                    {
                        errors.Add(new SerialCourseConfigValidationResult
                                   {
                                       Error = SerialCourseConfigValidationFlags.FarEndIncorrectDeckplateCount,
                                       Data = course.Id
                                   });
                    }
                }
            }

            return errors;
        }
    }
}
