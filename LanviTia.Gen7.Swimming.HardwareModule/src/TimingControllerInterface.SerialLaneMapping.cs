/*
 * Applies one serial lane configuration to a course and to the connected serial nodes. It runs
 * only when VersionsOk is set, the backplane is serial and the timer is the half-meter type. It
 * finds the configuration by id and assigns it to the course, then takes a snapshot of the serial
 * nodes under a lock. It checks each node's address against the near end segment first and then
 * the far end segment. A matching node gets a mapped lane number and a course-end-lane value, can
 * be sent hardware commands, and has its end, course and lane recorded. Measure mode is set for
 * the course last.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.Logging;
using LanviTia.Gen7.Swimming.ServerCommon;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using MoreLinq.Extensions;

namespace LanviTia.Gen7.Swimming.HardwareModule
{
    public partial class TimingControllerInterface
    {
        public async Task SetLaneMappingSerial(int courseId, int configId, LaneMapping laneMappingNear, LaneMapping laneMappingFar, bool configureHardware)
        {
            // Returns silently, with nothing logged, when the versions are not acceptable.
            if (!VersionsOk) return;

            // Any other backplane or timer combination makes the call a no-op.
            if (BackplaneType == BackplaneType.Serial && TimerType == TimerType.HalfMeter)
            {
                _logger.LogInformation($"{nameof(SetLaneMappingSerial)}: Course: {courseId}, Config: {configId}, Near: {laneMappingNear}, Far: {laneMappingFar}");

                // An unknown configId leaves this null, so no node is touched and
                // SetMeasureModeSerial is not called.
                var configuration = _availableSerialConfigs.Courses.FirstOrDefault(c => c.Id == configId);

                _logger.LogInformationWithCallerName($"{{0}}: {nameof(courseId)}: {courseId}, {nameof(configId)}: {configId}");

                if (configuration != null)
                {
                    // The shared configuration object is changed before any node is handled, so it
                    // stays assigned even if a later send throws.
                    configuration.AssignedCourseId = courseId;

                    IEnumerable<Gen7DeviceNodeSerial> serialNodes;
                    // The list is copied under the lock because C# forbids await inside a lock
                    // block. Nodes that connect after this point are not mapped in this call.
                    lock (_connectedDevices)
                    {
                        serialNodes = _connectedDevices.OfType<Gen7DeviceNodeSerial>().ToList();
                    }

                    foreach (Gen7DeviceNodeSerial node in serialNodes)
                    {
                        try
                        {
                            #region Near End

                            // Because of the continue below, an address listed in both segments is
                            // treated as near end only.
                            var nearMapping = configuration.NearEndSegment.LaneMappings.FirstOrDefault(l => l.Address == node.Address);

                            if (nearMapping != null)
                            {
                                var laneNumber = MapLaneNumber(nearMapping.LaneNumber, laneMappingNear, configuration.LaneCount);
                                var courseEndLane = GetCourseEndLane(courseId, TimingEventEnd.Near, laneNumber);
                                _logger.LogInformation($"Serial Mapping: Near: [{courseId}] {node.Address:X2} -> {laneNumber} {courseEndLane:X2}");

                                if (configureHardware)
                                {
                                    // The SerialSetLaneMapping template has positions 1, 2 and 3
                                    // replaced with 0, the node address and the course-end-lane
                                    // value.
                                    await EnqueueMessage(SerialSetLaneMapping
                                            .ReplaceByte(1, 0)
                                            .ReplaceByte(2, node.Address)
                                            .ReplaceByte(3, courseEndLane), true)
                                        .ConfigureAwait(false);

                                    // The mask sent is the segment Id plus one, so segment 0 sends
                                    // 1.
                                    await SetSpeedlightMask(node.Address, (byte)(configuration.NearEndSegment.Id + 1)).ConfigureAwait(false);

                                    // Only start wall plates receive the speaker relay settings
                                    // from the mapping.
                                    if (node.ProductGroup == ProductTypeGen7.StartWallPlate)
                                        await SetSpeakerRelay(node.Address, nearMapping.UpstreamSpeakerRelayClosed, nearMapping.DownstreamSpeakerRelayClosed).ConfigureAwait(false);
                                }

                                // Node state is updated even when configureHardware is false, so
                                // the in-memory mapping can be set without sending anything.
                                node.End = TimingEventEnd.Near;
                                node.CourseOwner = (byte)courseId;
                                node.LaneNumber = laneNumber;
                                continue;
                            }

                            #endregion

                            #region Far End

                            // The null-conditional lets a configuration have no far end segment;
                            // such nodes are then left unmapped. The near end segment has no such
                            // guard.
                            var farMapping = configuration.FarEndSegment?.LaneMappings.FirstOrDefault(l => l.Address == node.Address);

                            if (farMapping != null)
                            {
                                var laneNumber = MapLaneNumber(farMapping.LaneNumber, laneMappingFar, configuration.LaneCount);
                                var courseEndLane = GetCourseEndLane(courseId, TimingEventEnd.Far, laneNumber);
                                _logger.LogInformation($"Serial Mapping: Far: [{courseId}] {node.Address:X2} -> {laneNumber} {courseEndLane:X2}");

                                if (configureHardware)
                                {
                                    await EnqueueMessage(SerialSetLaneMapping
                                            .ReplaceByte(1, 0)
                                            .ReplaceByte(2, node.Address)
                                            .ReplaceByte(3, courseEndLane), true)
                                        .ConfigureAwait(false);

                                    // FarEndSegment is non-null here because a far mapping was
                                    // found in it.
                                    await SetSpeedlightMask(node.Address, (byte)(configuration.FarEndSegment.Id + 1)).ConfigureAwait(false);

                                    if (node.ProductGroup == ProductTypeGen7.StartWallPlate)
                                        await SetSpeakerRelay(node.Address, farMapping.UpstreamSpeakerRelayClosed, farMapping.DownstreamSpeakerRelayClosed).ConfigureAwait(false);
                                }

                                node.End = TimingEventEnd.Far;
                                node.CourseOwner = (byte)courseId;
                                node.LaneNumber = laneNumber;
                            }

                            #endregion
                        }
                        catch (Exception e)
                        {
                            // After logging to the console, the rethrow ends the loop, leaving the
                            // remaining nodes unmapped and skipping measure mode.
                            Console.WriteLine(e);
                            throw;
                        }
                    }

                    // Runs after the loop even when no node matched the configuration.
                    await SetMeasureModeSerial((byte)courseId, true, true, true).ConfigureAwait(false);
                }
            }
        }
    }
}
