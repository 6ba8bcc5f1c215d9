/*
 * Holds the Thrift wire structs for three timer calls: two result structs that carry a byte-array
 * Success payload, the argument structs for fetching a raw heat log and for setting pool settings,
 * and an empty result struct. Every struct with fields keeps an Isset flag per field, and property
 * setters raise these flags. Serialization, copying, equality, hashing and text output all look
 * only at flagged fields. ReadAsync loops over incoming fields until Stop, picks them by ID and
 * wire type, and skips anything else; WriteAsync emits flagged fields in ID order followed by a
 * stop marker. Both wrap their work in a recursion-depth increment that a finally block undoes.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;

namespace LanviTia.Gen7.Swimming.Thrift
{
    public partial class Gen7Timer
    {
        public partial class InternalStructs
        {
            /// <summary>
            /// Result struct whose only field, ID 0 named Success, holds a binary payload read from
            /// or written to the protocol as a Thrift string. A reader tells a present payload from
            /// an absent one through __isset.success, not by the array alone.
            /// </summary>
            public class GetStartupDiagnosticsZipResult : TBase, TUnionBase
            {
                /// <summary>
                /// Public presence flags; they start all false because Isset is a struct, and
                /// callers may set them directly without going through the property.
                /// </summary>
                public Gen7Timer.InternalStructs.GetStartupDiagnosticsZipResult.Isset __isset;

                /// <summary>
                /// Backing store for Success; it stays null until assigned or read.
                /// </summary>
                private byte[] _success;

                public GetStartupDiagnosticsZipResult()
                {
                }

                /// <summary>
                /// Accessor that ties the payload to its presence flag; every path that fills the
                /// payload, ReadAsync and DeepCopy included, goes through this setter.
                /// </summary>
                public byte[] Success
                {
                    get
                    {
                        return _success;
                    }
                    set
                    {
                        // The flag is raised even when value is null, so a struct can report the
                        // field as set while holding no array; WriteAsync, DeepCopy, GetHashCode
                        // and ToString each also check for null to cope with this.
                        __isset.success = true;
                        _success = value;
                    }
                }

                /// <summary>
                /// Fills this instance from the protocol by reading field headers until Stop.
                /// Fields it does not recognise are consumed and dropped, so a peer that sends
                /// extra fields can still be read. Any field not on the wire keeps its current
                /// value and flag.
                /// </summary>
                public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
                {
                    // Counts this struct's nesting on the protocol; the matching decrement sits in
                    // finally so the depth is restored even when a read throws or is cancelled.
                    iprot.IncrementRecursionDepth();
                    try
                    {
                        TField field;
                        await iprot.ReadStructBeginAsync(cancellationToken);
                        // Exits only on a Stop field; every other header is answered by exactly
                        // one read or skip, followed by ReadFieldEndAsync.
                        while (true)
                        {
                            field = await iprot.ReadFieldBeginAsync(cancellationToken);
                            if (field.Type == TType.Stop)
                            {
                                break;
                            }
                            // Only ID 0 is accepted, and only when its wire type is String, which
                            // is how Thrift sends binary data.
                            if (field.ID == 0)
                            {
                                if (field.Type == TType.String)
                                {
                                    byte[] result = await iprot.ReadBinaryAsync(cancellationToken);
                                    // Assigning through the property marks the field as set.
                                    Success = result;
                                }
                                else
                                {
                                    // Right ID but wrong wire type: the value is skipped so the
                                    // stream stays aligned with the next field header.
                                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                }
                            }
                            else
                            {
                                // Unknown field IDs are skipped by their declared type, which also
                                // moves past nested containers or structs.
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            await iprot.ReadFieldEndAsync(cancellationToken);
                        }
                        await iprot.ReadStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        iprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Serializes as struct begin, the optional Success field, a stop marker and struct
                /// end; this is the layout ReadAsync expects.
                /// </summary>
                public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
                {
                    oprot.IncrementRecursionDepth();
                    try
                    {
                        // This name is handed to the protocol; protocols that write struct names
                        // use it, others may ignore it.
                        TStruct struc = new TStruct("GetStartupDiagnosticsZip_result");
                        await oprot.WriteStructBeginAsync(struc, cancellationToken);
                        // One TField value is reused, with name, type and ID overwritten before
                        // each header is written.
                        TField field = default(TField);
                        // A flagged but null payload is left out entirely, so after a round trip
                        // the reader sees the field as unset.
                        if (__isset.success && Success != null)
                        {
                            field.Name = "Success";
                            field.Type = TType.String;
                            field.ID = 0;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteBinaryAsync(Success, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        // The stop marker is what ends the reader's loop; without it a reader
                        // would take the following bytes as another field header.
                        await oprot.WriteFieldStopAsync(cancellationToken);
                        await oprot.WriteStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        oprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Returns an independent copy: the payload array is duplicated and the presence
                /// flag is copied exactly.
                /// </summary>
                public Gen7Timer.InternalStructs.GetStartupDiagnosticsZipResult DeepCopy()
                {
                    Gen7Timer.InternalStructs.GetStartupDiagnosticsZipResult result = new Gen7Timer.InternalStructs.GetStartupDiagnosticsZipResult();
                    if (Success != null && __isset.success)
                    {
                        // ToArray allocates a new array, so later changes to either copy's bytes
                        // do not affect the other.
                        result.Success = Success.ToArray<byte>();
                    }
                    // Copied after the setter so that a flagged but null payload stays flagged,
                    // and an unflagged one stays unflagged, in the copy.
                    result.__isset.success = __isset.success;
                    return result;
                }

                /// <summary>
                /// Two results are equal when their presence flags match and, if set, their
                /// payloads compare equal through TCollections.Equals; payload contents are ignored
                /// when the flag is clear.
                /// </summary>
                public override bool Equals(object that)
                {
                    Gen7Timer.InternalStructs.GetStartupDiagnosticsZipResult other = that as Gen7Timer.InternalStructs.GetStartupDiagnosticsZipResult;
                    if (other == null)
                    {
                        return false;
                    }
                    // Reference shortcut: the same instance needs no field comparison.
                    if (this == other)
                    {
                        return true;
                    }
                    return __isset.success == other.__isset.success && (!__isset.success || TCollections.Equals(Success, other.Success));
                }

                /// <summary>
                /// Starts at 157 and folds in each present field as result * 397 + fieldHash; with
                /// no payload set the hash is just 157.
                /// </summary>
                public override int GetHashCode()
                {
                    int result = 157;
                    if (Success != null && __isset.success)
                    {
                        // Arithmetic runs unchecked by default in C#, so large products wrap
                        // instead of throwing.
                        result = result * 397 + Success.GetHashCode();
                    }
                    return result;
                }

                /// <summary>
                /// Builds text such as "GetStartupDiagnosticsZip_result(Success: ...)", listing
                /// only set, non-null fields; with nothing set it gives
                /// "GetStartupDiagnosticsZip_result()".
                /// </summary>
                public override string ToString()
                {
                    StringBuilder __sb = new StringBuilder("GetStartupDiagnosticsZip_result(");
                    int tmp = 0;
                    if (Success != null && __isset.success)
                    {
                        // tmp counts fields already written, so ", " goes before every field
                        // except the first.
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("Success: ");
                        // This ToString overload takes the builder and writes the payload into it
                        // through an extension method, instead of returning a new string.
                        Success.ToString(__sb);
                    }
                    __sb.Append(')');
                    return __sb.ToString();
                }

                /// <summary>
                /// One flag per field, recording whether it has been assigned; this lets an unset
                /// field be told apart from one that holds its default value.
                /// </summary>
                public struct Isset
                {
                    public bool success;
                }
            }

            /// <summary>
            /// Argument struct for the raw heat log call: CourseId (field 1, a signed byte) and
            /// RaceNumber (field 2, a 32-bit int), each optional through its own Isset flag.
            /// </summary>
            public class GetRawLogForEventHeatArgs : TBase, TUnionBase
            {
                public Gen7Timer.InternalStructs.GetRawLogForEventHeatArgs.Isset __isset;

                /// <summary>
                /// Signed byte matching Thrift's byte type, which covers -128 to 127.
                /// </summary>
                private sbyte _courseId;

                /// <summary>
                /// Plain int, sent as Thrift I32.
                /// </summary>
                private int _raceNumber;

                public GetRawLogForEventHeatArgs()
                {
                }

                public sbyte CourseId
                {
                    get
                    {
                        return _courseId;
                    }
                    set
                    {
                        // Raises the flag before storing, so a value of 0 still counts as present
                        // and is written.
                        __isset.courseId = true;
                        _courseId = value;
                    }
                }

                public int RaceNumber
                {
                    get
                    {
                        return _raceNumber;
                    }
                    set
                    {
                        // As with CourseId, any assignment, zero included, makes RaceNumber appear
                        // on the wire.
                        __isset.raceNumber = true;
                        _raceNumber = value;
                    }
                }

                /// <summary>
                /// Same loop as the result structs, but it dispatches on field ID: 1 must be Byte
                /// and 2 must be I32, and every other ID or type mismatch is skipped.
                /// </summary>
                public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
                {
                    iprot.IncrementRecursionDepth();
                    try
                    {
                        TField field;
                        await iprot.ReadStructBeginAsync(cancellationToken);
                        while (true)
                        {
                            field = await iprot.ReadFieldBeginAsync(cancellationToken);
                            if (field.Type == TType.Stop)
                            {
                                break;
                            }
                            // Field order on the wire does not matter; each field is matched by
                            // ID, and a repeated ID overwrites the earlier value.
                            switch (field.ID)
                            {
                                case 1:
                                    if (field.Type == TType.Byte)
                                    {
                                        // ReadByteAsync yields an sbyte, the same type as
                                        // CourseId, so no conversion takes place.
                                        sbyte result = await iprot.ReadByteAsync(cancellationToken);
                                        CourseId = result;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                case 2:
                                    if (field.Type == TType.I32)
                                    {
                                        int result2 = await iprot.ReadI32Async(cancellationToken);
                                        RaceNumber = result2;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                default:
                                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    break;
                            }
                            await iprot.ReadFieldEndAsync(cancellationToken);
                        }
                        await iprot.ReadStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        iprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Writes courseId and then raceNumber, each only if flagged, then the stop marker.
                /// Value-type fields need no null check because the flag alone decides presence.
                /// </summary>
                public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
                {
                    oprot.IncrementRecursionDepth();
                    try
                    {
                        TStruct struc = new TStruct("GetRawLogForEventHeat_args");
                        await oprot.WriteStructBeginAsync(struc, cancellationToken);
                        TField field = default(TField);
                        if (__isset.courseId)
                        {
                            field.Name = "courseId";
                            field.Type = TType.Byte;
                            field.ID = 1;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteByteAsync(CourseId, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        if (__isset.raceNumber)
                        {
                            field.Name = "raceNumber";
                            field.Type = TType.I32;
                            field.ID = 2;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteI32Async(RaceNumber, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        await oprot.WriteFieldStopAsync(cancellationToken);
                        await oprot.WriteStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        oprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Copies each flagged value through its setter and then copies the flag itself, so
                /// unset fields stay unset and keep the default in the copy.
                /// </summary>
                public Gen7Timer.InternalStructs.GetRawLogForEventHeatArgs DeepCopy()
                {
                    Gen7Timer.InternalStructs.GetRawLogForEventHeatArgs result = new Gen7Timer.InternalStructs.GetRawLogForEventHeatArgs();
                    if (__isset.courseId)
                    {
                        result.CourseId = CourseId;
                    }
                    result.__isset.courseId = __isset.courseId;
                    if (__isset.raceNumber)
                    {
                        result.RaceNumber = RaceNumber;
                    }
                    result.__isset.raceNumber = __isset.raceNumber;
                    return result;
                }

                public override bool Equals(object that)
                {
                    Gen7Timer.InternalStructs.GetRawLogForEventHeatArgs other = that as Gen7Timer.InternalStructs.GetRawLogForEventHeatArgs;
                    if (other == null)
                    {
                        return false;
                    }
                    if (this == other)
                    {
                        return true;
                    }
                    // Both flags must match, and a value is compared only when its flag is set;
                    // two instances with CourseId unset but different stored values are still
                    // equal.
                    return __isset.courseId == other.__isset.courseId && (!__isset.courseId || object.Equals(CourseId, other.CourseId)) && __isset.raceNumber == other.__isset.raceNumber && (!__isset.raceNumber || object.Equals(RaceNumber, other.RaceNumber));
                }

                /// <summary>
                /// Example with only RaceNumber = 5 set: 157 * 397 + 5 = 62329 + 5 = 62334. If
                /// CourseId is also set, its hash is folded in first and the RaceNumber step
                /// multiplies that running total by 397.
                /// </summary>
                public override int GetHashCode()
                {
                    int result = 157;
                    if (__isset.courseId)
                    {
                        result = result * 397 + CourseId.GetHashCode();
                    }
                    if (__isset.raceNumber)
                    {
                        result = result * 397 + RaceNumber.GetHashCode();
                    }
                    return result;
                }

                /// <summary>
                /// With CourseId 2 and RaceNumber 5 set this gives
                /// "GetRawLogForEventHeat_args(CourseId: 2, RaceNumber: 5)"; unset fields are left
                /// out along with their separators.
                /// </summary>
                public override string ToString()
                {
                    StringBuilder __sb = new StringBuilder("GetRawLogForEventHeat_args(");
                    int tmp = 0;
                    if (__isset.courseId)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("CourseId: ");
                        CourseId.ToString(__sb);
                    }
                    if (__isset.raceNumber)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("RaceNumber: ");
                        RaceNumber.ToString(__sb);
                    }
                    __sb.Append(')');
                    return __sb.ToString();
                }

                /// <summary>
                /// Presence flags for the two argument fields, both false for a new instance.
                /// </summary>
                public struct Isset
                {
                    public bool courseId;

                    public bool raceNumber;
                }
            }

            /// <summary>
            /// Same shape as GetStartupDiagnosticsZipResult: one optional binary Success field with
            /// ID 0, under a different struct name in WriteAsync and ToString.
            /// </summary>
            public class GetRawLogForEventHeatResult : TBase, TUnionBase
            {
                public Gen7Timer.InternalStructs.GetRawLogForEventHeatResult.Isset __isset;

                private byte[] _success;

                public GetRawLogForEventHeatResult()
                {
                }

                public byte[] Success
                {
                    get
                    {
                        return _success;
                    }
                    set
                    {
                        // Raised even for a null array, which is why the other members check for
                        // null as well as the flag.
                        __isset.success = true;
                        _success = value;
                    }
                }

                /// <summary>
                /// Accepts only ID 0 with wire type String; every other field is skipped, so a
                /// mismatched type leaves Success and its flag untouched.
                /// </summary>
                public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
                {
                    iprot.IncrementRecursionDepth();
                    try
                    {
                        TField field;
                        await iprot.ReadStructBeginAsync(cancellationToken);
                        while (true)
                        {
                            field = await iprot.ReadFieldBeginAsync(cancellationToken);
                            if (field.Type == TType.Stop)
                            {
                                break;
                            }
                            if (field.ID == 0)
                            {
                                if (field.Type == TType.String)
                                {
                                    byte[] result = await iprot.ReadBinaryAsync(cancellationToken);
                                    Success = result;
                                }
                                else
                                {
                                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                }
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                            }
                            await iprot.ReadFieldEndAsync(cancellationToken);
                        }
                        await iprot.ReadStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        iprot.DecrementRecursionDepth();
                    }
                }

                public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
                {
                    oprot.IncrementRecursionDepth();
                    try
                    {
                        TStruct struc = new TStruct("GetRawLogForEventHeat_result");
                        await oprot.WriteStructBeginAsync(struc, cancellationToken);
                        TField field = default(TField);
                        // A null payload is left out even when flagged, as in the other result
                        // struct.
                        if (__isset.success && Success != null)
                        {
                            field.Name = "Success";
                            field.Type = TType.String;
                            field.ID = 0;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteBinaryAsync(Success, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        await oprot.WriteFieldStopAsync(cancellationToken);
                        await oprot.WriteStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        oprot.DecrementRecursionDepth();
                    }
                }

                public Gen7Timer.InternalStructs.GetRawLogForEventHeatResult DeepCopy()
                {
                    Gen7Timer.InternalStructs.GetRawLogForEventHeatResult result = new Gen7Timer.InternalStructs.GetRawLogForEventHeatResult();
                    if (Success != null && __isset.success)
                    {
                        // A fresh array, so the copy shares no buffer with the source.
                        result.Success = Success.ToArray<byte>();
                    }
                    result.__isset.success = __isset.success;
                    return result;
                }

                public override bool Equals(object that)
                {
                    Gen7Timer.InternalStructs.GetRawLogForEventHeatResult other = that as Gen7Timer.InternalStructs.GetRawLogForEventHeatResult;
                    if (other == null)
                    {
                        return false;
                    }
                    if (this == other)
                    {
                        return true;
                    }
                    // Payloads are compared through TCollections.Equals only when both sides have
                    // the flag set.
                    return __isset.success == other.__isset.success && (!__isset.success || TCollections.Equals(Success, other.Success));
                }

                public override int GetHashCode()
                {
                    int result = 157;
                    // Folded in only when present and non-null; otherwise the hash stays 157.
                    if (Success != null && __isset.success)
                    {
                        result = result * 397 + Success.GetHashCode();
                    }
                    return result;
                }

                public override string ToString()
                {
                    StringBuilder __sb = new StringBuilder("GetRawLogForEventHeat_result(");
                    int tmp = 0;
                    if (Success != null && __isset.success)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("Success: ");
                        Success.ToString(__sb);
                    }
                    __sb.Append(')');
                    return __sb.ToString();
                }

                public struct Isset
                {
                    public bool success;
                }
            }

            /// <summary>
            /// Argument struct for pool settings: six optional fields with wire IDs 1 course id, 2
            /// lanes in pool, 3 lanes reversed, 4 use long course, 5 near-end delay, 6 far-end
            /// delay. Properties are declared alphabetically, but reading, writing, copying,
            /// equality, hashing and text output all follow ID order.
            /// </summary>
            public class SetPoolSettingsForTestingArgs : TBase, TUnionBase
            {
                public Gen7Timer.InternalStructs.SetPoolSettingsForTestingArgs.Isset __isset;

                private sbyte _courseId;

                /// <summary>
                /// This field and the delay and lane-count fields below are sbytes, so each is
                /// limited to -128 to 127 on the wire.
                /// </summary>
                private sbyte _farEndDelay;

                private sbyte _lanesInPool;

                /// <summary>
                /// Booleans go out as Thrift Bool; an unset flag leaves them off the wire, which
                /// differs from sending false.
                /// </summary>
                private bool _lanesReversed;

                private sbyte _nearEndDelay;

                private bool _useLongCourse;

                public SetPoolSettingsForTestingArgs()
                {
                }

                public sbyte CourseId
                {
                    get
                    {
                        return _courseId;
                    }
                    set
                    {
                        __isset.courseId = true;
                        _courseId = value;
                    }
                }

                public sbyte FarEndDelay
                {
                    get
                    {
                        return _farEndDelay;
                    }
                    set
                    {
                        // Each setter in this class raises only its own flag, so fields can be
                        // assigned one at a time and only those are sent.
                        __isset.farEndDelay = true;
                        _farEndDelay = value;
                    }
                }

                public sbyte LanesInPool
                {
                    get
                    {
                        return _lanesInPool;
                    }
                    set
                    {
                        __isset.lanesInPool = true;
                        _lanesInPool = value;
                    }
                }

                public bool LanesReversed
                {
                    get
                    {
                        return _lanesReversed;
                    }
                    set
                    {
                        __isset.lanesReversed = true;
                        _lanesReversed = value;
                    }
                }

                public sbyte NearEndDelay
                {
                    get
                    {
                        return _nearEndDelay;
                    }
                    set
                    {
                        __isset.nearEndDelay = true;
                        _nearEndDelay = value;
                    }
                }

                public bool UseLongCourse
                {
                    get
                    {
                        return _useLongCourse;
                    }
                    set
                    {
                        __isset.useLongCourse = true;
                        _useLongCourse = value;
                    }
                }

                /// <summary>
                /// Matches IDs 1 to 6 to their properties, requiring Byte for 1, 2, 5 and 6 and
                /// Bool for 3 and 4. Any mismatched type or unknown ID is skipped, and fields
                /// absent from the stream keep their prior values and flags.
                /// </summary>
                public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
                {
                    iprot.IncrementRecursionDepth();
                    try
                    {
                        TField field;
                        await iprot.ReadStructBeginAsync(cancellationToken);
                        while (true)
                        {
                            field = await iprot.ReadFieldBeginAsync(cancellationToken);
                            if (field.Type == TType.Stop)
                            {
                                break;
                            }
                            // Cases follow wire ID, not property declaration order, which is why
                            // NearEndDelay (5) comes after UseLongCourse (4).
                            switch (field.ID)
                            {
                                case 1:
                                    if (field.Type == TType.Byte)
                                    {
                                        sbyte result = await iprot.ReadByteAsync(cancellationToken);
                                        CourseId = result;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                case 2:
                                    if (field.Type == TType.Byte)
                                    {
                                        sbyte result2 = await iprot.ReadByteAsync(cancellationToken);
                                        LanesInPool = result2;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                case 3:
                                    if (field.Type == TType.Bool)
                                    {
                                        bool result3 = await iprot.ReadBoolAsync(cancellationToken);
                                        LanesReversed = result3;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                case 4:
                                    if (field.Type == TType.Bool)
                                    {
                                        bool result4 = await iprot.ReadBoolAsync(cancellationToken);
                                        UseLongCourse = result4;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                case 5:
                                    if (field.Type == TType.Byte)
                                    {
                                        sbyte result5 = await iprot.ReadByteAsync(cancellationToken);
                                        NearEndDelay = result5;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                case 6:
                                    if (field.Type == TType.Byte)
                                    {
                                        sbyte result6 = await iprot.ReadByteAsync(cancellationToken);
                                        FarEndDelay = result6;
                                    }
                                    else
                                    {
                                        await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    }
                                    break;
                                default:
                                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    break;
                            }
                            await iprot.ReadFieldEndAsync(cancellationToken);
                        }
                        await iprot.ReadStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        iprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Emits the flagged fields in ascending ID order, 1 through 6, then the stop
                /// marker. Renumbering a field means changing its ID here and in the matching
                /// ReadAsync case together, or the two sides fall out of step.
                /// </summary>
                public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
                {
                    oprot.IncrementRecursionDepth();
                    try
                    {
                        TStruct struc = new TStruct("SetPoolSettingsForTesting_args");
                        await oprot.WriteStructBeginAsync(struc, cancellationToken);
                        // One reused header whose name, type and ID are all reset in each branch
                        // below.
                        TField field = default(TField);
                        if (__isset.courseId)
                        {
                            field.Name = "courseId";
                            field.Type = TType.Byte;
                            field.ID = 1;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteByteAsync(CourseId, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        if (__isset.lanesInPool)
                        {
                            field.Name = "lanesInPool";
                            field.Type = TType.Byte;
                            field.ID = 2;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteByteAsync(LanesInPool, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        if (__isset.lanesReversed)
                        {
                            field.Name = "lanesReversed";
                            field.Type = TType.Bool;
                            field.ID = 3;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteBoolAsync(LanesReversed, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        if (__isset.useLongCourse)
                        {
                            field.Name = "useLongCourse";
                            field.Type = TType.Bool;
                            field.ID = 4;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteBoolAsync(UseLongCourse, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        if (__isset.nearEndDelay)
                        {
                            field.Name = "nearEndDelay";
                            field.Type = TType.Byte;
                            field.ID = 5;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteByteAsync(NearEndDelay, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        if (__isset.farEndDelay)
                        {
                            field.Name = "farEndDelay";
                            field.Type = TType.Byte;
                            field.ID = 6;
                            await oprot.WriteFieldBeginAsync(field, cancellationToken);
                            await oprot.WriteByteAsync(FarEndDelay, cancellationToken);
                            await oprot.WriteFieldEndAsync(cancellationToken);
                        }
                        await oprot.WriteFieldStopAsync(cancellationToken);
                        await oprot.WriteStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        oprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Copies the six fields in ID order, each through its setter when flagged and
                /// followed by a direct flag copy, so the copy's flags match the source exactly.
                /// </summary>
                public Gen7Timer.InternalStructs.SetPoolSettingsForTestingArgs DeepCopy()
                {
                    Gen7Timer.InternalStructs.SetPoolSettingsForTestingArgs result = new Gen7Timer.InternalStructs.SetPoolSettingsForTestingArgs();
                    if (__isset.courseId)
                    {
                        result.CourseId = CourseId;
                    }
                    result.__isset.courseId = __isset.courseId;
                    if (__isset.lanesInPool)
                    {
                        result.LanesInPool = LanesInPool;
                    }
                    result.__isset.lanesInPool = __isset.lanesInPool;
                    if (__isset.lanesReversed)
                    {
                        result.LanesReversed = LanesReversed;
                    }
                    result.__isset.lanesReversed = __isset.lanesReversed;
                    if (__isset.useLongCourse)
                    {
                        result.UseLongCourse = UseLongCourse;
                    }
                    result.__isset.useLongCourse = __isset.useLongCourse;
                    if (__isset.nearEndDelay)
                    {
                        result.NearEndDelay = NearEndDelay;
                    }
                    result.__isset.nearEndDelay = __isset.nearEndDelay;
                    if (__isset.farEndDelay)
                    {
                        result.FarEndDelay = FarEndDelay;
                    }
                    result.__isset.farEndDelay = __isset.farEndDelay;
                    return result;
                }

                public override bool Equals(object that)
                {
                    Gen7Timer.InternalStructs.SetPoolSettingsForTestingArgs other = that as Gen7Timer.InternalStructs.SetPoolSettingsForTestingArgs;
                    if (other == null)
                    {
                        return false;
                    }
                    if (this == other)
                    {
                        return true;
                    }
                    // Walks all six fields in ID order; for each, the flags must agree and, when
                    // set, the values must match through object.Equals on the boxed values.
                    return __isset.courseId == other.__isset.courseId && (!__isset.courseId || object.Equals(CourseId, other.CourseId)) && __isset.lanesInPool == other.__isset.lanesInPool && (!__isset.lanesInPool || object.Equals(LanesInPool, other.LanesInPool)) && __isset.lanesReversed == other.__isset.lanesReversed && (!__isset.lanesReversed || object.Equals(LanesReversed, other.LanesReversed)) && __isset.useLongCourse == other.__isset.useLongCourse && (!__isset.useLongCourse || object.Equals(UseLongCourse, other.UseLongCourse)) && __isset.nearEndDelay == other.__isset.nearEndDelay && (!__isset.nearEndDelay || object.Equals(NearEndDelay, other.NearEndDelay)) && __isset.farEndDelay == other.__isset.farEndDelay && (!__isset.farEndDelay || object.Equals(FarEndDelay, other.FarEndDelay));
                }

                /// <summary>
                /// Same 157/397 scheme over the set fields in ID order. For example, with only
                /// LanesReversed = true set, the result is 157 * 397 plus the hash of true; with
                /// nothing set it stays 157.
                /// </summary>
                public override int GetHashCode()
                {
                    int result = 157;
                    if (__isset.courseId)
                    {
                        result = result * 397 + CourseId.GetHashCode();
                    }
                    if (__isset.lanesInPool)
                    {
                        result = result * 397 + LanesInPool.GetHashCode();
                    }
                    if (__isset.lanesReversed)
                    {
                        result = result * 397 + LanesReversed.GetHashCode();
                    }
                    if (__isset.useLongCourse)
                    {
                        result = result * 397 + UseLongCourse.GetHashCode();
                    }
                    if (__isset.nearEndDelay)
                    {
                        result = result * 397 + NearEndDelay.GetHashCode();
                    }
                    if (__isset.farEndDelay)
                    {
                        result = result * 397 + FarEndDelay.GetHashCode();
                    }
                    return result;
                }

                /// <summary>
                /// Lists the set fields in ID order, for instance
                /// "SetPoolSettingsForTesting_args(CourseId: 1, LanesInPool: 8)" when only those
                /// two are set.
                /// </summary>
                public override string ToString()
                {
                    StringBuilder __sb = new StringBuilder("SetPoolSettingsForTesting_args(");
                    int tmp = 0;
                    if (__isset.courseId)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("CourseId: ");
                        CourseId.ToString(__sb);
                    }
                    if (__isset.lanesInPool)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("LanesInPool: ");
                        LanesInPool.ToString(__sb);
                    }
                    if (__isset.lanesReversed)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("LanesReversed: ");
                        LanesReversed.ToString(__sb);
                    }
                    if (__isset.useLongCourse)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("UseLongCourse: ");
                        UseLongCourse.ToString(__sb);
                    }
                    if (__isset.nearEndDelay)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("NearEndDelay: ");
                        NearEndDelay.ToString(__sb);
                    }
                    if (__isset.farEndDelay)
                    {
                        if (0 < tmp++)
                        {
                            __sb.Append(", ");
                        }
                        __sb.Append("FarEndDelay: ");
                        FarEndDelay.ToString(__sb);
                    }
                    __sb.Append(')');
                    return __sb.ToString();
                }

                /// <summary>
                /// Six presence flags, one per wire field, all false for a new instance.
                /// </summary>
                public struct Isset
                {
                    public bool courseId;

                    public bool lanesInPool;

                    public bool lanesReversed;

                    public bool useLongCourse;

                    public bool nearEndDelay;

                    public bool farEndDelay;
                }
            }

            /// <summary>
            /// Result struct with no fields: its reply carries nothing beyond an empty struct.
            /// </summary>
            public class SetPoolSettingsForTestingResult : TBase, TUnionBase
            {
                public SetPoolSettingsForTestingResult()
                {
                }

                /// <summary>
                /// Reads and throws away every field until Stop, so any content the peer sends is
                /// consumed without error.
                /// </summary>
                public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
                {
                    iprot.IncrementRecursionDepth();
                    try
                    {
                        TField field;
                        await iprot.ReadStructBeginAsync(cancellationToken);
                        while (true)
                        {
                            field = await iprot.ReadFieldBeginAsync(cancellationToken);
                            if (field.Type == TType.Stop)
                            {
                                break;
                            }
                            switch (field.ID)
                            {
                                // No IDs are known, so every field goes through the skip path to
                                // keep the stream aligned.
                                default:
                                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                                    break;
                            }
                            await iprot.ReadFieldEndAsync(cancellationToken);
                        }
                        await iprot.ReadStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        iprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// Writes only struct begin, the stop marker and struct end, which is the smallest
                /// valid struct.
                /// </summary>
                public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
                {
                    oprot.IncrementRecursionDepth();
                    try
                    {
                        TStruct struc = new TStruct("SetPoolSettingsForTesting_result");
                        await oprot.WriteStructBeginAsync(struc, cancellationToken);
                        await oprot.WriteFieldStopAsync(cancellationToken);
                        await oprot.WriteStructEndAsync(cancellationToken);
                    }
                    finally
                    {
                        oprot.DecrementRecursionDepth();
                    }
                }

                /// <summary>
                /// With no state to copy, a new instance is a full copy.
                /// </summary>
                public Gen7Timer.InternalStructs.SetPoolSettingsForTestingResult DeepCopy()
                {
                    return new Gen7Timer.InternalStructs.SetPoolSettingsForTestingResult();
                }

                public override bool Equals(object that)
                {
                    Gen7Timer.InternalStructs.SetPoolSettingsForTestingResult other = that as Gen7Timer.InternalStructs.SetPoolSettingsForTestingResult;
                    // Any non-null instance of this type is equal to any other, because there are
                    // no fields to compare.
                    return other != null;
                }

                public override int GetHashCode()
                {
                    // A constant hash, consistent with every instance being equal.
                    return 157;
                }

                public override string ToString()
                {
                    // Always produces "SetPoolSettingsForTesting_result()".
                    StringBuilder __sb = new StringBuilder("SetPoolSettingsForTesting_result(");
                    __sb.Append(')');
                    return __sb.ToString();
                }
            }

            public partial class SetRaceSettingsForTestingArgs : TBase, TUnionBase
            {
                /// <summary>
                /// Presence flags for this struct's fields; the CourseId setter below raises
                /// courseId.
                /// </summary>
                public Gen7Timer.InternalStructs.SetRaceSettingsForTestingArgs.Isset __isset;

                /// <summary>
                /// Signed byte course identifier, like CourseId in the other argument structs.
                /// </summary>
                private sbyte _courseId;

                /// <summary>
                /// Boolean settings stored with presence flags, like the fields of
                /// SetPoolSettingsForTestingArgs.
                /// </summary>
                private bool _farEndSplitsOn;

                private bool _nearEndStart;

                public SetRaceSettingsForTestingArgs()
                {
                }

                /// <summary>
                /// Like every other setter here, assigning CourseId also marks it present, so even
                /// 0 counts as a supplied value.
                /// </summary>
                public sbyte CourseId
                {
                    get
                    {
                        return _courseId;
                    }
                    set
                    {
                        __isset.courseId = true;
                        _courseId = value;
                    }
                }
            }
        }
    }
}
