/*
 * Defines two Thrift structs, a course record and a segment record, that write themselves field by
 * field through a TProtocol and read themselves back the same way. Required fields are written
 * unconditionally, or whenever non-null for strings. On read they are tracked in local flags, so a
 * missing one raises INVALID_DATA once the whole struct is consumed. Optional fields are tracked
 * in a public Isset struct whose flags the property setters raise, and WriteAsync, DeepCopy,
 * Equals, GetHashCode and ToString all consult those flags. The course record nests a list of
 * ThriftCourseMappingError structs handled by their own ReadAsync and WriteAsync; the segment
 * record holds a plain list of 32-bit integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Thrift;
using Thrift.Collections;
using System.Threading.Tasks;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Thrift.Processor;

using System;
using System.Collections.Generic;
using System.Collections.Concurrent; 
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Thrift;
using System.Threading.Tasks;
using Thrift.Protocol;
using LanviTia.Gen7.Swimming.Thrift.Types;
using LanviTia.Gen7.Swimming.SharedData;

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
    /// <summary>
    /// Course record exchanged over Thrift. Fields 1 Id, 2 CourseName, 5 IsCurrentlyAllowed and 6
    /// LaneCount are required on read. Fields 3 and 4 (segment IDs), 7, 8 and 9 are optional and
    /// governed by __isset.
    /// </summary>
    public class ThriftSerialCourseInfo : TBase, TUnionBase
    {
        /// <summary>
        /// Backing fields exist only for the optional members, so their setters can raise the
        /// matching Isset flag; the required members are auto-properties with no presence tracking.
        /// </summary>
        private int _assignedCourseId;
        private sbyte _FarEndSegmentId;
        private bool _IsAllowedButIncomplete;
        private List<ThriftCourseMappingError> _MappingErrors;
        private sbyte _NearEndSegmentId;

        /// <summary>
        /// Presence flags for the optional fields. Clearing a flag hides the value from WriteAsync,
        /// Equals, GetHashCode, ToString and DeepCopy without changing the stored value.
        /// </summary>
        public Isset __isset;

        public int AssignedCourseId
        {
            get
            {
                return _assignedCourseId;
            }
            // Any assignment, including 0, marks the field present so it will be written; nothing
            // in the property can unset it again.
            set
            {
                __isset.assignedCourseId = true;
                _assignedCourseId = value;
            }
        }

        public string CourseName { get; set; }

        public sbyte FarEndSegmentId
        {
            get
            {
                return _FarEndSegmentId;
            }
            set
            {
                __isset.FarEndSegmentId = true;
                _FarEndSegmentId = value;
            }
        }

        public int Id { get; set; }

        public bool IsAllowedButIncomplete
        {
            get
            {
                return _IsAllowedButIncomplete;
            }
            set
            {
                __isset.IsAllowedButIncomplete = true;
                _IsAllowedButIncomplete = value;
            }
        }

        public bool IsCurrentlyAllowed { get; set; }

        public int LaneCount { get; set; }

        public List<ThriftCourseMappingError> MappingErrors
        {
            get
            {
                return _MappingErrors;
            }
            set
            {
                // Assigning null still raises the flag; WriteAsync, DeepCopy, GetHashCode and
                // ToString additionally require a non-null list before using it.
                __isset.MappingErrors = true;
                _MappingErrors = value;
            }
        }

        public sbyte NearEndSegmentId
        {
            get
            {
                return _NearEndSegmentId;
            }
            set
            {
                __isset.NearEndSegmentId = true;
                _NearEndSegmentId = value;
            }
        }

        public ThriftSerialCourseInfo()
        {
        }

        /// <summary>
        /// Fills only the four fields ReadAsync requires; every optional flag stays false, so an
        /// object built this way writes fields 1, 2, 5 and 6 and nothing else, field 2 only when
        /// CourseName is non-null.
        /// </summary>
        public ThriftSerialCourseInfo(int id, string CourseName, bool IsCurrentlyAllowed, int laneCount) : this()
        {
            Id = id;
            this.CourseName = CourseName;
            this.IsCurrentlyAllowed = IsCurrentlyAllowed;
            LaneCount = laneCount;
        }

        /// <summary>
        /// Reads fields until the stop marker, assigning each recognised one through its property,
        /// then rejects the struct if any required field never arrived.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, System.Threading.CancellationToken cancellationToken)
        {
            // The protocol's depth counter limits nesting; the finally block below decrements it
            // even when reading throws, so the counter is left balanced for the caller.
            iprot.IncrementRecursionDepth();
            try
            {
                // Local flags for the required fields, separate from __isset; they exist only for
                // this call and are checked after the stop field.
                bool isset_id = false;
                bool isset_CourseName = false;
                bool isset_IsCurrentlyAllowed = false;
                bool isset_laneCount = false;
                TField field1;
                await iprot.ReadStructBeginAsync(cancellationToken);
                while (true)
                {
                    field1 = await iprot.ReadFieldBeginAsync(cancellationToken);
                    // A Stop-type field ends the struct; its ID is not consulted.
                    if (field1.Type == TType.Stop)
                    {
                        break;
                    }
                    // Fields are matched by ID and wire type only, so their order on the wire does
                    // not matter, and if an ID repeats, the later value overwrites the earlier
                    // one.
                    switch (field1.ID)
                    {
                        case 1:
                            if (field1.Type == TType.I32)
                            {
                                Id = await iprot.ReadI32Async(cancellationToken);
                                isset_id = true;
                            }
                            else
                            {
                                // A known ID with an unexpected wire type is skipped, not
                                // rejected; for a required field that leaves its local flag false,
                                // so the check after the loop throws.
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 2:
                            if (field1.Type == TType.String)
                            {
                                CourseName = await iprot.ReadStringAsync(cancellationToken);
                                isset_CourseName = true;
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 3:
                            if (field1.Type == TType.Byte)
                            {
                                // Assigning through the property raises __isset.NearEndSegmentId,
                                // so an optional field that was read will also be written back
                                // out.
                                NearEndSegmentId = await iprot.ReadByteAsync(cancellationToken);
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 4:
                            if (field1.Type == TType.Byte)
                            {
                                FarEndSegmentId = await iprot.ReadByteAsync(cancellationToken);
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 5:
                            if (field1.Type == TType.Bool)
                            {
                                IsCurrentlyAllowed = await iprot.ReadBoolAsync(cancellationToken);
                                isset_IsCurrentlyAllowed = true;
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 6:
                            if (field1.Type == TType.I32)
                            {
                                LaneCount = await iprot.ReadI32Async(cancellationToken);
                                isset_laneCount = true;
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 7:
                            if (field1.Type == TType.Bool)
                            {
                                IsAllowedButIncomplete = await iprot.ReadBoolAsync(cancellationToken);
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 8:
                            if (field1.Type == TType.List)
                            {
                                {
                                    // The list header supplies element type and count, and the
                                    // count presizes the new list. A count of 0 yields an empty
                                    // but present list, which WriteAsync emits again as an empty
                                    // list.
                                    var _list93 = await iprot.ReadListBeginAsync(cancellationToken);
                                    MappingErrors = new List<ThriftCourseMappingError>(_list93.Count);
                                    for (int _i94 = 0; _i94 < _list93.Count; ++_i94)
                                    {
                                        ThriftCourseMappingError _elem95;
                                        _elem95 = new ThriftCourseMappingError();
                                        // Each element is a fresh ThriftCourseMappingError that
                                        // consumes its own struct from the same protocol before
                                        // the next one is read.
                                        await _elem95.ReadAsync(iprot, cancellationToken);
                                        MappingErrors.Add(_elem95);
                                    }
                                    await iprot.ReadListEndAsync(cancellationToken);
                                }
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 9:
                            if (field1.Type == TType.I32)
                            {
                                AssignedCourseId = await iprot.ReadI32Async(cancellationToken);
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        // Unknown IDs are skipped, so data carrying extra fields still reads.
                        default: 
                            await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            break;
                    }

                    await iprot.ReadFieldEndAsync(cancellationToken);
                }

                await iprot.ReadStructEndAsync(cancellationToken);
                // Required-field checks run only after the struct end has been read, so the
                // protocol is already past this struct when INVALID_DATA is thrown. Example: input
                // with fields 1, 2 and 6 but no 5 passes the first two checks and throws at the
                // IsCurrentlyAllowed check.
                if (!isset_id)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_CourseName)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_IsCurrentlyAllowed)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_laneCount)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Emits the struct with fields in ID order 1 to 9, writing optional ones only when
        /// flagged, then a stop marker.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, System.Threading.CancellationToken cancellationToken)
        {
            // Mirrors ReadAsync's depth bookkeeping; the finally restores the counter if a write
            // fails partway.
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new TStruct("ThriftSerialCourseInfo");
                await oprot.WriteStructBeginAsync(struc, cancellationToken);
                // One TField instance is reused. Name, Type and ID are all overwritten before each
                // WriteFieldBeginAsync, so any field added here must set all three.
                var field = new TField();
                // The names written here (id, laneCount, assignedCourseId) differ in case from the
                // properties; ReadAsync ignores names and matches on ID and type.
                field.Name = "id";
                field.Type = TType.I32;
                field.ID = 1;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                // Id is a value type with no presence flag, so it is always emitted, 0 included.
                await oprot.WriteI32Async(Id, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                // CourseName has no Isset flag, so null is its only marker for absence.
                if (CourseName != null)
                {
                    field.Name = "CourseName";
                    field.Type = TType.String;
                    field.ID = 2;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteStringAsync(CourseName, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                // Optional fields appear only after their setter has run; a freshly constructed
                // object omits fields 3, 4, 7, 8 and 9.
                if (__isset.NearEndSegmentId)
                {
                    field.Name = "NearEndSegmentId";
                    field.Type = TType.Byte;
                    field.ID = 3;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteByteAsync(NearEndSegmentId, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.FarEndSegmentId)
                {
                    field.Name = "FarEndSegmentId";
                    field.Type = TType.Byte;
                    field.ID = 4;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteByteAsync(FarEndSegmentId, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                field.Name = "IsCurrentlyAllowed";
                field.Type = TType.Bool;
                field.ID = 5;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteBoolAsync(IsCurrentlyAllowed, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                field.Name = "laneCount";
                field.Type = TType.I32;
                field.ID = 6;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteI32Async(LaneCount, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                if (__isset.IsAllowedButIncomplete)
                {
                    field.Name = "IsAllowedButIncomplete";
                    field.Type = TType.Bool;
                    field.ID = 7;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteBoolAsync(IsAllowedButIncomplete, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                // Both the flag and a non-null list are needed; a list whose flag is set but whose
                // value is null is left out.
                if (MappingErrors != null && __isset.MappingErrors)
                {
                    field.Name = "MappingErrors";
                    field.Type = TType.List;
                    field.ID = 8;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    {
                        // The header declares Struct elements and their count up front, so the
                        // list must not change size while the loop below runs.
                        await oprot.WriteListBeginAsync(new TList(TType.Struct, MappingErrors.Count), cancellationToken);
                        foreach (ThriftCourseMappingError _iter97 in MappingErrors)
                        {
                            await _iter97.WriteAsync(oprot, cancellationToken);
                        }
                        await oprot.WriteListEndAsync(cancellationToken);
                    }
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                if (__isset.assignedCourseId)
                {
                    field.Name = "assignedCourseId";
                    field.Type = TType.I32;
                    field.ID = 9;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteI32Async(AssignedCourseId, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                // The stop marker is what ends ReadAsync's field loop on the receiving side.
                await oprot.WriteFieldStopAsync(cancellationToken);
                await oprot.WriteStructEndAsync(cancellationToken);
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Builds a new instance field by field. Required values are assigned directly. CourseName
        /// is shared by reference; because strings are immutable, neither object can alter the
        /// other's.
        /// </summary>
        public ThriftSerialCourseInfo DeepCopy()
        {
            var tmp104 = new ThriftSerialCourseInfo();
            tmp104.Id = this.Id;
            if((CourseName != null))
            {
                tmp104.CourseName = this.CourseName;
            }
            if(__isset.NearEndSegmentId)
            {
                tmp104.NearEndSegmentId = this.NearEndSegmentId;
            }
            // The flag is copied after the conditional assignment. When the source flag is false
            // the property was never assigned, so the copy's flag stays false either way.
            tmp104.__isset.NearEndSegmentId = this.__isset.NearEndSegmentId;
            if(__isset.FarEndSegmentId)
            {
                tmp104.FarEndSegmentId = this.FarEndSegmentId;
            }
            tmp104.__isset.FarEndSegmentId = this.__isset.FarEndSegmentId;
            tmp104.IsCurrentlyAllowed = this.IsCurrentlyAllowed;
            tmp104.LaneCount = this.LaneCount;
            if(__isset.IsAllowedButIncomplete)
            {
                tmp104.IsAllowedButIncomplete = this.IsAllowedButIncomplete;
            }
            tmp104.__isset.IsAllowedButIncomplete = this.__isset.IsAllowedButIncomplete;
            if((MappingErrors != null) && __isset.MappingErrors)
            {
                // The list is passed to Gen7CommonExtensions.DeepCopy instead of being assigned by
                // reference.
                tmp104.MappingErrors = Gen7CommonExtensions.DeepCopy(this.MappingErrors);
            }
            // Copying the flag also covers a set flag with a null list: the assignment above was
            // skipped, yet the copy still reports MappingErrors as present, matching the source
            // under Equals.
            tmp104.__isset.MappingErrors = this.__isset.MappingErrors;
            if(__isset.assignedCourseId)
            {
                tmp104.AssignedCourseId = this.AssignedCourseId;
            }
            tmp104.__isset.assignedCourseId = this.__isset.assignedCourseId;
            return tmp104;
        }

        /// <summary>
        /// Required fields are always compared. An optional field matches when both sides agree on
        /// its flag and, if it is set, on its value. Unset values are never compared, so two
        /// objects that differ only in an unset backing field are equal. MappingErrors is compared
        /// with TCollections.Equals rather than by reference.
        /// </summary>
        public override bool Equals(object that)
        {
            if (!(that is ThriftSerialCourseInfo other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return global::System.Object.Equals(Id, other.Id)
                && global::System.Object.Equals(CourseName, other.CourseName)
                && __isset.NearEndSegmentId == other.__isset.NearEndSegmentId && ((!__isset.NearEndSegmentId) || (global::System.Object.Equals(NearEndSegmentId, other.NearEndSegmentId)))
                && __isset.FarEndSegmentId == other.__isset.FarEndSegmentId && ((!__isset.FarEndSegmentId) || (global::System.Object.Equals(FarEndSegmentId, other.FarEndSegmentId)))
                && global::System.Object.Equals(IsCurrentlyAllowed, other.IsCurrentlyAllowed)
                && global::System.Object.Equals(LaneCount, other.LaneCount)
                && __isset.IsAllowedButIncomplete == other.__isset.IsAllowedButIncomplete && ((!__isset.IsAllowedButIncomplete) || (global::System.Object.Equals(IsAllowedButIncomplete, other.IsAllowedButIncomplete)))
                && __isset.MappingErrors == other.__isset.MappingErrors && ((!__isset.MappingErrors) || (global::Thrift.Collections.TCollections.Equals(MappingErrors, other.MappingErrors)))
                && __isset.assignedCourseId == other.__isset.assignedCourseId && ((!__isset.assignedCourseId) || (global::System.Object.Equals(AssignedCourseId, other.AssignedCourseId)));
        }

        /// <summary>
        /// Folds fields in ID order as hash = hash * 397 + fieldHash, starting from 157, inside
        /// unchecked so overflow wraps. Unflagged optional fields and null references are skipped.
        /// Example: Id 5 gives 157 * 397 + 5 = 62334 before CourseName is folded in.
        /// </summary>
        public override int GetHashCode() {
            int hashcode = 157;
            unchecked {
                hashcode = (hashcode * 397) + Id.GetHashCode();
                if((CourseName != null))
                {
                    hashcode = (hashcode * 397) + CourseName.GetHashCode();
                }
                if(__isset.NearEndSegmentId)
                {
                    hashcode = (hashcode * 397) + NearEndSegmentId.GetHashCode();
                }
                if(__isset.FarEndSegmentId)
                {
                    hashcode = (hashcode * 397) + FarEndSegmentId.GetHashCode();
                }
                hashcode = (hashcode * 397) + IsCurrentlyAllowed.GetHashCode();
                hashcode = (hashcode * 397) + LaneCount.GetHashCode();
                if(__isset.IsAllowedButIncomplete)
                {
                    hashcode = (hashcode * 397) + IsAllowedButIncomplete.GetHashCode();
                }
                if((MappingErrors != null) && __isset.MappingErrors)
                {
                    hashcode = (hashcode * 397) + TCollections.GetHashCode(MappingErrors);
                }
                if(__isset.assignedCourseId)
                {
                    hashcode = (hashcode * 397) + AssignedCourseId.GetHashCode();
                }
            }
            return hashcode;
        }

        /// <summary>
        /// Lists fields in ID order, leaving out unflagged optional fields and a null CourseName by
        /// the same tests WriteAsync uses. Values are appended through ToString(StringBuilder)
        /// extension calls that write into __sb.
        /// </summary>
        public override string ToString()
        {
            var __sb = new global::System.Text.StringBuilder("ThriftSerialCourseInfo(");
            __sb.Append(", Id: ");
            Id.ToString(__sb);
            if((CourseName != null))
            {
                __sb.Append(", CourseName: ");
                CourseName.ToString(__sb);
            }
            if(__isset.NearEndSegmentId)
            {
                __sb.Append(", NearEndSegmentId: ");
                NearEndSegmentId.ToString(__sb);
            }
            if(__isset.FarEndSegmentId)
            {
                __sb.Append(", FarEndSegmentId: ");
                FarEndSegmentId.ToString(__sb);
            }
            __sb.Append(", IsCurrentlyAllowed: ");
            IsCurrentlyAllowed.ToString(__sb);
            __sb.Append(", LaneCount: ");
            LaneCount.ToString(__sb);
            if(__isset.IsAllowedButIncomplete)
            {
                __sb.Append(", IsAllowedButIncomplete: ");
                IsAllowedButIncomplete.ToString(__sb);
            }
            if((MappingErrors != null) && __isset.MappingErrors)
            {
                __sb.Append(", MappingErrors: ");
                MappingErrors.ToString(__sb);
            }
            if(__isset.assignedCourseId)
            {
                __sb.Append(", AssignedCourseId: ");
                AssignedCourseId.ToString(__sb);
            }
            __sb.Append(')');
            return __sb.ToString();
        }

        /// <summary>
        /// One flag per optional field. The names follow the wire names, so assignedCourseId is
        /// lowercase while its property is AssignedCourseId.
        /// </summary>
        public struct Isset
        {
            public bool NearEndSegmentId;
            public bool FarEndSegmentId;
            public bool IsAllowedButIncomplete;
            public bool MappingErrors;
            public bool assignedCourseId;
        }
    }

    /// <summary>
    /// thrift serializable version of SegmentInfo.cs
    /// </summary>
    public class ThriftSerialSegment : TBase, TUnionBase
    {
        /// <summary>
        /// Only the optional list has a backing field, so its setter can raise
        /// __isset.allowedStopAddresses; fields 1 to 3 are required on read.
        /// </summary>
        private List<int> _allowedStopAddresses;

        /// <summary>
        /// Single presence flag for field 4, tested by WriteAsync, DeepCopy, Equals, GetHashCode
        /// and ToString.
        /// </summary>
        public Isset __isset;

        public List<int> AllowedStopAddresses
        {
            get
            {
                return _allowedStopAddresses;
            }
            // Setting null also raises the flag; WriteAsync, DeepCopy, GetHashCode and ToString
            // then still omit the list because they also check for null.
            set
            {
                __isset.allowedStopAddresses = true;
                _allowedStopAddresses = value;
            }
        }

        public int Id { get; set; }

        public bool IsBulkhead { get; set; }

        public string SegmentName { get; set; }

        public ThriftSerialSegment()
        {
        }

        /// <summary>
        /// Sets the three fields ReadAsync requires; AllowedStopAddresses stays unflagged and is
        /// not written.
        /// </summary>
        public ThriftSerialSegment(int id, string SegmentName, bool isBulkhead) : this()
        {
            Id = id;
            this.SegmentName = SegmentName;
            IsBulkhead = isBulkhead;
        }

        public async Task ReadAsync(TProtocol iprot, System.Threading.CancellationToken cancellationToken)
        {
            // Depth counter limits nesting; the finally below restores it even when reading
            // throws.
            iprot.IncrementRecursionDepth();
            try
            {
                bool isset_id = false;
                bool isset_SegmentName = false;
                bool isset_isBulkhead = false;
                TField field1;
                await iprot.ReadStructBeginAsync(cancellationToken);
                while (true)
                {
                    field1 = await iprot.ReadFieldBeginAsync(cancellationToken);
                    if (field1.Type == TType.Stop)
                    {
                        break;
                    }
                    // Wire fields are 1 Id (I32), 2 SegmentName (String), 3 isBulkhead (Bool) and
                    // 4 allowedStopAddresses (List). Other IDs, and known IDs with a different
                    // wire type, are skipped.
                    switch (field1.ID)
                    {
                        case 1:
                            if (field1.Type == TType.I32)
                            {
                                Id = await iprot.ReadI32Async(cancellationToken);
                                isset_id = true;
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 2:
                            if (field1.Type == TType.String)
                            {
                                SegmentName = await iprot.ReadStringAsync(cancellationToken);
                                isset_SegmentName = true;
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 3:
                            if (field1.Type == TType.Bool)
                            {
                                IsBulkhead = await iprot.ReadBoolAsync(cancellationToken);
                                isset_isBulkhead = true;
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        case 4:
                            if (field1.Type == TType.List)
                            {
                                {
                                    // The count from the header presizes the list. A count of 0
                                    // gives an empty list that still counts as present, because it
                                    // is assigned through the property.
                                    var _list99 = await iprot.ReadListBeginAsync(cancellationToken);
                                    AllowedStopAddresses = new List<int>(_list99.Count);
                                    for (int _i100 = 0; _i100 < _list99.Count; ++_i100)
                                    {
                                        int _elem101;
                                        _elem101 = await iprot.ReadI32Async(cancellationToken);
                                        AllowedStopAddresses.Add(_elem101);
                                    }
                                    await iprot.ReadListEndAsync(cancellationToken);
                                }
                            }
                            else
                            {
                                await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            }
                            break;
                        default: 
                            await TProtocolUtil.SkipAsync(iprot, field1.Type, cancellationToken);
                            break;
                    }

                    await iprot.ReadFieldEndAsync(cancellationToken);
                }

                await iprot.ReadStructEndAsync(cancellationToken);
                // Missing required fields are reported only after the struct end. Example: a
                // segment with fields 1 and 2 but no 3 passes the first two checks and throws
                // INVALID_DATA at the third.
                if (!isset_id)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_SegmentName)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_isBulkhead)
                {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }

        public async Task WriteAsync(TProtocol oprot, System.Threading.CancellationToken cancellationToken)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new TStruct("ThriftSerialSegment");
                await oprot.WriteStructBeginAsync(struc, cancellationToken);
                // The TField is reused for every field, so Name, Type and ID are all reassigned
                // before each begin call.
                var field = new TField();
                field.Name = "id";
                field.Type = TType.I32;
                field.ID = 1;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteI32Async(Id, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                // SegmentName has no flag; only non-null values are written.
                if (SegmentName != null)
                {
                    field.Name = "SegmentName";
                    field.Type = TType.String;
                    field.ID = 2;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    await oprot.WriteStringAsync(SegmentName, cancellationToken);
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                // IsBulkhead has no presence flag and is always written, false included.
                field.Name = "isBulkhead";
                field.Type = TType.Bool;
                field.ID = 3;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await oprot.WriteBoolAsync(IsBulkhead, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
                // Written only when the setter has run and the list is non-null; an empty list
                // produces a header with count 0 and no elements.
                if (AllowedStopAddresses != null && __isset.allowedStopAddresses)
                {
                    field.Name = "allowedStopAddresses";
                    field.Type = TType.List;
                    field.ID = 4;
                    await oprot.WriteFieldBeginAsync(field, cancellationToken);
                    {
                        await oprot.WriteListBeginAsync(new TList(TType.I32, AllowedStopAddresses.Count), cancellationToken);
                        foreach (int _iter102 in AllowedStopAddresses)
                        {
                            await oprot.WriteI32Async(_iter102, cancellationToken);
                        }
                        await oprot.WriteListEndAsync(cancellationToken);
                    }
                    await oprot.WriteFieldEndAsync(cancellationToken);
                }
                // The stop marker ends ReadAsync's field loop on the receiving side.
                await oprot.WriteFieldStopAsync(cancellationToken);
                await oprot.WriteStructEndAsync(cancellationToken);
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Copies the required values directly and passes the list to
        /// Gen7CommonExtensions.DeepCopy. The flag copy below keeps a set-but-null list reported as
        /// present in the copy.
        /// </summary>
        public ThriftSerialSegment DeepCopy()
        {
            var tmp109 = new ThriftSerialSegment();
            tmp109.Id = this.Id;
            if((SegmentName != null))
            {
                tmp109.SegmentName = this.SegmentName;
            }
            tmp109.IsBulkhead = this.IsBulkhead;
            if((AllowedStopAddresses != null) && __isset.allowedStopAddresses)
            {
                tmp109.AllowedStopAddresses = Gen7CommonExtensions.DeepCopy(this.AllowedStopAddresses);
            }
            tmp109.__isset.allowedStopAddresses = this.__isset.allowedStopAddresses;
            return tmp109;
        }

        /// <summary>
        /// Id, SegmentName and IsBulkhead always take part. The list is compared via
        /// TCollections.Equals only when both flags are set, and two unflagged lists count as equal
        /// whatever they hold.
        /// </summary>
        public override bool Equals(object that)
        {
            if (!(that is ThriftSerialSegment other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return global::System.Object.Equals(Id, other.Id)
                && global::System.Object.Equals(SegmentName, other.SegmentName)
                && global::System.Object.Equals(IsBulkhead, other.IsBulkhead)
                && __isset.allowedStopAddresses == other.__isset.allowedStopAddresses && ((!__isset.allowedStopAddresses) || (global::Thrift.Collections.TCollections.Equals(AllowedStopAddresses, other.AllowedStopAddresses)));
        }

        /// <summary>
        /// Example: Id 2, a null SegmentName, IsBulkhead false and no list give 157 * 397 + 2 =
        /// 62331, then 62331 * 397 + 0 = 24745407, since false hashes to 0.
        /// </summary>
        public override int GetHashCode() {
            int hashcode = 157;
            unchecked {
                hashcode = (hashcode * 397) + Id.GetHashCode();
                if((SegmentName != null))
                {
                    hashcode = (hashcode * 397) + SegmentName.GetHashCode();
                }
                hashcode = (hashcode * 397) + IsBulkhead.GetHashCode();
                if((AllowedStopAddresses != null) && __isset.allowedStopAddresses)
                {
                    hashcode = (hashcode * 397) + TCollections.GetHashCode(AllowedStopAddresses);
                }
            }
            return hashcode;
        }

        /// <summary>
        /// Same skip rules as WriteAsync: a null SegmentName and an unflagged or null list are
        /// omitted.
        /// </summary>
        public override string ToString()
        {
            var __sb = new global::System.Text.StringBuilder("ThriftSerialSegment(");
            __sb.Append(", Id: ");
            Id.ToString(__sb);
            if((SegmentName != null))
            {
                __sb.Append(", SegmentName: ");
                SegmentName.ToString(__sb);
            }
            __sb.Append(", IsBulkhead: ");
            IsBulkhead.ToString(__sb);
            if((AllowedStopAddresses != null) && __isset.allowedStopAddresses)
            {
                __sb.Append(", AllowedStopAddresses: ");
                AllowedStopAddresses.ToString(__sb);
            }
            __sb.Append(')');
            return __sb.ToString();
        }

        /// <summary>
        /// Holds the single presence flag for the optional list; its name follows the wire name
        /// allowedStopAddresses.
        /// </summary>
        public struct Isset
        {
            public bool allowedStopAddresses;
        }
    }
}
