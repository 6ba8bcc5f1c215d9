/*
 * Defines the argument and result structures for the RequestReset, SetFalseStart, SetLaneOnOff and
 * SetLaneDq calls, each serialized through an Apache Thrift protocol. Argument classes carry small
 * numeric identifiers and one boolean. Result classes carry either nothing or an optional
 * ThriftErrorException. Each field pairs a backing value with a flag in a nested Isset struct:
 * property setters raise the flag, and ReadAsync raises it only for fields that arrive with the
 * expected wire type. The write, copy, equality, hash and text methods consult those flags, so an
 * unset field is not sent, copied, compared or printed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Processor;
using Thrift.Transport.Client;
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.CommonData;
using LanviTia.ReportingData;
using LanviTia.Gen7.Swimming.SharedData;

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer
  {
    public partial class InternalStructs
    {
      public partial class RequestResetResult : TBase, TUnionBase
      {
        /// <summary>
        /// Records whether E holds a value; the copy, equality, hash and text methods below check
        /// this flag before reading E.
        /// </summary>
        public struct Isset
        {
          /// <summary>
          /// Stays false until E is assigned, so a result without an error contributes nothing to
          /// the copy, hash or text output.
          /// </summary>
          public bool e;
        }

        /// <summary>
        /// Builds an independent copy: E is cloned through its own DeepCopy and cast back, so later
        /// changes to the copy's error leave this instance untouched.
        /// </summary>
        public RequestResetResult DeepCopy()
        {
          var tmp213 = new RequestResetResult();
          if((E != null) && __isset.e)
          {
            tmp213.E = (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException)this.E.DeepCopy();
          }
          // Copied on its own because the E assignment above is skipped when E is null; a flag
          // raised over a null E therefore carries over as set-but-null.
          tmp213.__isset.e = this.__isset.e;
          return tmp213;
        }

        /// <summary>
        /// Two results are equal when both have E unset, or both have it set and their E values are
        /// equal by Object.Equals. A null or differently typed argument fails the pattern test and
        /// gives false.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is RequestResetResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.e == other.__isset.e) && ((!__isset.e) || (System.Object.Equals(E, other.E))));
        }

        public override int GetHashCode() {
          // Seed value; each set field is folded in as hash * 397 + fieldHash. With E unset or
          // null the result stays 157, the same as every other empty result.
          int hashcode = 157;
          // Lets the multiply-add wrap around on overflow instead of throwing, even when the
          // project is built with overflow checking.
          unchecked {
            if((E != null) && __isset.e)
            {
              hashcode = (hashcode * 397) + E.GetHashCode();
            }
          }
          return hashcode;
        }

        public override string ToString()
        {
          var __sb = new System.Text.StringBuilder("RequestReset_result(");
          // Decides whether a comma is needed. The post-increment reads 0 for the first printed
          // field, so no separator appears before it.
          int tmp214 = 0;
          if((E != null) && __isset.e)
          {
            if(0 < tmp214++) { __sb.Append(", "); }
            __sb.Append("E: ");
            // Passes the shared builder to E's ToString so the error's text is appended into the
            // same string.
            E.ToString(__sb);
          }
          // With no error present the whole output is just RequestReset_result().
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      /// <summary>
      /// Arguments for the false-start call. CourseId is sent as a byte with ID 1, RaceId as a
      /// 32-bit integer with ID 2, and FalseStart as a boolean with ID 3.
      /// </summary>
      public class SetFalseStartArgs : TBase, TUnionBase
      {
        /// <summary>
        /// Backing values. Their defaults (0 and false) cannot be told apart from real values,
        /// which is why every reader checks __isset first.
        /// </summary>
        private sbyte _courseId;
        private bool _falseStart;
        private int _raceId;

        /// <summary>
        /// Public and mutable, so a caller can lower a flag directly to drop a field from the next
        /// write without changing its stored value.
        /// </summary>
        public Isset __isset;
        /// <summary>
        /// Flags are listed in wire ID order, not in the alphabetical order of the properties.
        /// </summary>
        public struct Isset
        {
          public bool courseId;
          public bool raceId;
          public bool falseStart;
        }

        public SetFalseStartArgs()
        {
        }

        public sbyte CourseId
        {
          get
          {
            return _courseId;
          }
          // Assigning any value, including 0, marks CourseId as present, so it will be written,
          // copied and compared.
          set
          {
            __isset.courseId = true;
            this._courseId = value;
          }
        }

        public bool FalseStart
        {
          get
          {
            return _falseStart;
          }
          set
          {
            __isset.falseStart = true;
            this._falseStart = value;
          }
        }

        public int RaceId
        {
          get
          {
            return _raceId;
          }
          set
          {
            __isset.raceId = true;
            this._raceId = value;
          }
        }

        /// <summary>
        /// Fills this instance from the protocol. It reads field headers until the Stop marker,
        /// dispatches on field ID and assigns through the properties, so each accepted field raises
        /// its flag. Fields missing from the input stay unset, and a field that appears twice ends
        /// with its last value.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          // Counts this nesting level so the protocol can refuse input nested beyond its limit.
          // The matching decrement sits in finally, so a failed read still releases the level.
          iprot.IncrementRecursionDepth();
          try
          {
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
              // The Stop marker ends the struct. Without this check the loop would keep reading
              // past the struct into whatever follows.
              if (field.Type == TType.Stop) 
              { 
                break;
              }

              switch (field.ID)
              {
                case 1:
                  // The value is accepted only when the wire type matches. A course id sent with
                  // any other type is skipped whole and CourseId stays unset.
                  if (field.Type == TType.Byte) {
                    sbyte tmp319 = await iprot.ReadByteAsync(cancellationToken);
                    CourseId = tmp319;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  // RaceId must arrive as a 32-bit integer. Any other width is skipped rather than
                  // converted.
                  if (field.Type == TType.I32) {
                    int tmp320 = await iprot.ReadI32Async(cancellationToken);
                    RaceId = tmp320;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == TType.Bool) {
                    bool tmp321 = await iprot.ReadBoolAsync(cancellationToken);
                    FalseStart = tmp321;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                // Unknown field IDs are read and discarded, so input that carries extra fields
                // still parses.
                default: 
                  await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              // Closes the field before the next header is read, keeping the protocol's position
              // in step.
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
        /// Writes the struct header, each set field in ID order, then the Stop marker and the
        /// struct end. An instance with no flags raised produces only the header, Stop and end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp322 = new TStruct("SetFalseStart_args");
            await oprot.WriteStructBeginAsync(tmp322, cancellationToken);
            // A single TField is reused for all three fields. Each field is fully written before
            // its name, type and ID are overwritten for the next.
            var tmp323 = new TField();
            if (__isset.courseId)
            {
              tmp323.Name = "courseId";
              tmp323.Type = TType.Byte;
              tmp323.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp323, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.raceId)
            {
              tmp323.Name = "raceId";
              tmp323.Type = TType.I32;
              tmp323.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp323, cancellationToken);
              await oprot.WriteI32Async(RaceId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.falseStart)
            {
              tmp323.Name = "falseStart";
              tmp323.Type = TType.Bool;
              tmp323.ID = 3;
              await oprot.WriteFieldBeginAsync(tmp323, cancellationToken);
              await oprot.WriteBoolAsync(FalseStart, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // The Stop marker is what a reader's loop waits for. Without it the reader would run
            // on into the following bytes.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// All three members are value types, so assigning them is a full copy. Set fields are
        /// copied through the setters, which raise the copy's flags.
        /// </summary>
        public SetFalseStartArgs DeepCopy()
        {
          var tmp324 = new SetFalseStartArgs();
          if (__isset.courseId)
          {
            tmp324.CourseId = this.CourseId;
          }
          // Mirrors the source flag directly, which also covers the unset case where the setter
          // above was not called.
          tmp324.__isset.courseId = this.__isset.courseId;
          if (__isset.raceId)
          {
            tmp324.RaceId = this.RaceId;
          }
          tmp324.__isset.raceId = this.__isset.raceId;
          if (__isset.falseStart)
          {
            tmp324.FalseStart = this.FalseStart;
          }
          tmp324.__isset.falseStart = this.__isset.falseStart;
          return tmp324;
        }

        /// <summary>
        /// Fields are compared in pairs. Their flags must match, and values are compared only where
        /// both are set. For example, an instance with CourseId set to 0 is not equal to one where
        /// CourseId was never set.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetFalseStartArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.raceId == other.__isset.raceId) && ((!__isset.raceId) || (System.Object.Equals(RaceId, other.RaceId))))
            && ((__isset.falseStart == other.__isset.falseStart) && ((!__isset.falseStart) || (System.Object.Equals(FalseStart, other.FalseStart))));
        }

        /// <summary>
        /// Only set fields contribute, matching Equals, so equal instances produce equal hashes.
        /// Example: with only RaceId = 5 set, the hash is 157 * 397 + 5 = 62334, because an int
        /// hashes to itself.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.courseId)
            {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if (__isset.raceId)
            {
              hashcode = (hashcode * 397) + RaceId.GetHashCode();
            }
            if (__isset.falseStart)
            {
              hashcode = (hashcode * 397) + FalseStart.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Lists only set fields. An instance with only RaceId = 5 set prints
        /// SetFalseStart_args(RaceId: 5).
        /// </summary>
        public override string ToString()
        {
          var __sb = new System.Text.StringBuilder("SetFalseStart_args(");
          // Separator counter. With CourseId and RaceId both set, the comma appears only before
          // RaceId.
          int tmp325 = 0;
          if (__isset.courseId)
          {
            if(0 < tmp325++) { __sb.Append(", "); }
            __sb.Append("CourseId: ");
            CourseId.ToString(__sb);
          }
          if (__isset.raceId)
          {
            if(0 < tmp325++) { __sb.Append(", "); }
            __sb.Append("RaceId: ");
            RaceId.ToString(__sb);
          }
          if (__isset.falseStart)
          {
            if(0 < tmp325++) { __sb.Append(", "); }
            __sb.Append("FalseStart: ");
            FalseStart.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      /// <summary>
      /// Reply for the false-start call, with no fields. Reading discards any fields that arrive,
      /// writing emits only the header and Stop, and all instances compare equal with hash 157.
      /// </summary>
      public class SetFalseStartResult : TBase, TUnionBase
      {
        public SetFalseStartResult()
        {
        }

        /// <summary>
        /// Brackets the read with the recursion counter, as the argument classes do, even though
        /// this struct holds no nested data.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) 
              { 
                break;
              }

              switch (field.ID)
              {
                // There are no known IDs, so every incoming field is skipped and any content is
                // accepted and dropped.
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

        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp327 = new TStruct("SetFalseStart_result");
            await oprot.WriteStructBeginAsync(tmp327, cancellationToken);
            // Only the Stop marker is written, which a reader treats as an empty struct.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// With no state to carry, a fresh instance is already a complete copy.
        /// </summary>
        public SetFalseStartResult DeepCopy()
        {
          var tmp328 = new SetFalseStartResult();
          return tmp328;
        }

        /// <summary>
        /// Any two instances of this type are equal; only a null or a differently typed argument
        /// gives false.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetFalseStartResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// With no fields to fold in, the hash is always the seed 157.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        /// <summary>
        /// Always yields SetFalseStart_result().
        /// </summary>
        public override string ToString()
        {
          var __sb = new System.Text.StringBuilder("SetFalseStart_result(");
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      /// <summary>
      /// Arguments for switching a lane. CourseId and LaneNumber are both sent as bytes with IDs 1
      /// and 2, and IsOn as a boolean with ID 3.
      /// </summary>
      public class SetLaneOnOffArgs : TBase, TUnionBase
      {
        private sbyte _courseId;
        private bool _isOn;
        /// <summary>
        /// Stored as sbyte, so a lane number on the wire is limited to -128 through 127.
        /// </summary>
        private sbyte _laneNumber;

        /// <summary>
        /// Public flag container. Lowering a flag here hides the field from write, copy, equality,
        /// hash and text output without clearing its value.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
          public bool courseId;
          public bool laneNumber;
          public bool isOn;
        }

        public SetLaneOnOffArgs()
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
            this._courseId = value;
          }
        }

        public bool IsOn
        {
          get
          {
            return _isOn;
          }
          set
          {
            __isset.isOn = true;
            this._isOn = value;
          }
        }

        public sbyte LaneNumber
        {
          get
          {
            return _laneNumber;
          }
          // Any assignment, including 0, marks LaneNumber as present.
          set
          {
            __isset.laneNumber = true;
            this._laneNumber = value;
          }
        }

        /// <summary>
        /// Same read loop as SetFalseStartArgs. Fields 1 and 2 both expect byte values, and field 3
        /// expects a boolean.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) 
              { 
                break;
              }

              switch (field.ID)
              {
                case 1:
                  if (field.Type == TType.Byte) {
                    sbyte tmp290 = await iprot.ReadByteAsync(cancellationToken);
                    CourseId = tmp290;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  // LaneNumber must arrive as a byte like the course id. A wider integer type is
                  // skipped, not narrowed.
                  if (field.Type == TType.Byte) {
                    sbyte tmp291 = await iprot.ReadByteAsync(cancellationToken);
                    LaneNumber = tmp291;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == TType.Bool) {
                    bool tmp292 = await iprot.ReadBoolAsync(cancellationToken);
                    IsOn = tmp292;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                // Unknown IDs are skipped, so a peer that sends additional fields does not cause a
                // failure.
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
        /// Emits the header, the set fields in ID order 1 to 3, then Stop and the struct end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp293 = new TStruct("SetLaneOnOff_args");
            await oprot.WriteStructBeginAsync(tmp293, cancellationToken);
            // A single TField is reused across all fields. Each one is written completely before
            // being repurposed.
            var tmp294 = new TField();
            if (__isset.courseId)
            {
              tmp294.Name = "courseId";
              tmp294.Type = TType.Byte;
              tmp294.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp294, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.laneNumber)
            {
              tmp294.Name = "laneNumber";
              tmp294.Type = TType.Byte;
              tmp294.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp294, cancellationToken);
              await oprot.WriteByteAsync(LaneNumber, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.isOn)
            {
              tmp294.Name = "isOn";
              tmp294.Type = TType.Bool;
              tmp294.ID = 3;
              await oprot.WriteFieldBeginAsync(tmp294, cancellationToken);
              await oprot.WriteBoolAsync(IsOn, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // Terminates the field list so the receiving loop can stop.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Copies set values through the setters and then mirrors each flag, so the copy is set
        /// exactly where the source is.
        /// </summary>
        public SetLaneOnOffArgs DeepCopy()
        {
          var tmp295 = new SetLaneOnOffArgs();
          if (__isset.courseId)
          {
            tmp295.CourseId = this.CourseId;
          }
          tmp295.__isset.courseId = this.__isset.courseId;
          if (__isset.laneNumber)
          {
            tmp295.LaneNumber = this.LaneNumber;
          }
          tmp295.__isset.laneNumber = this.__isset.laneNumber;
          if (__isset.isOn)
          {
            tmp295.IsOn = this.IsOn;
          }
          tmp295.__isset.isOn = this.__isset.isOn;
          return tmp295;
        }

        /// <summary>
        /// Fields are compared in pairs: flags must agree, and values matter only where set. Two
        /// instances with only LaneNumber = 3 set are equal even if one has IsOn stored but flagged
        /// unset.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetLaneOnOffArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.laneNumber == other.__isset.laneNumber) && ((!__isset.laneNumber) || (System.Object.Equals(LaneNumber, other.LaneNumber))))
            && ((__isset.isOn == other.__isset.isOn) && ((!__isset.isOn) || (System.Object.Equals(IsOn, other.IsOn))));
        }

        /// <summary>
        /// Only set fields contribute. With only IsOn = true set, the hash is 157 * 397 + 1 =
        /// 62330, because true hashes to 1.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.courseId)
            {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if (__isset.laneNumber)
            {
              hashcode = (hashcode * 397) + LaneNumber.GetHashCode();
            }
            if (__isset.isOn)
            {
              hashcode = (hashcode * 397) + IsOn.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints set fields in ID order; with CourseId = 1 and LaneNumber = 4 set it gives
        /// SetLaneOnOff_args(CourseId: 1, LaneNumber: 4).
        /// </summary>
        public override string ToString()
        {
          var __sb = new System.Text.StringBuilder("SetLaneOnOff_args(");
          // Counts printed fields so that ", " goes only between entries.
          int tmp296 = 0;
          if (__isset.courseId)
          {
            if(0 < tmp296++) { __sb.Append(", "); }
            __sb.Append("CourseId: ");
            CourseId.ToString(__sb);
          }
          if (__isset.laneNumber)
          {
            if(0 < tmp296++) { __sb.Append(", "); }
            __sb.Append("LaneNumber: ");
            LaneNumber.ToString(__sb);
          }
          if (__isset.isOn)
          {
            if(0 < tmp296++) { __sb.Append(", "); }
            __sb.Append("IsOn: ");
            IsOn.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      /// <summary>
      /// Reply for the lane on/off call. It holds an optional ThriftErrorException as field 1,
      /// carried as a nested struct.
      /// </summary>
      public class SetLaneOnOffResult : TBase, TUnionBase
      {
        /// <summary>
        /// Backing store for the error. It is null until set or read from the wire.
        /// </summary>
        private LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException _e;

        public Isset __isset;
        public struct Isset
        {
          public bool e;
        }

        public SetLaneOnOffResult()
        {
        }

        /// <summary>
        /// Assigning E, even to null, raises the flag. WriteAsync still omits the field in that
        /// case because it also requires a non-null value.
        /// </summary>
        public LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException E
        {
          get
          {
            return _e;
          }
          set
          {
            __isset.e = true;
            this._e = value;
          }
        }

        /// <summary>
        /// Reads field 1 as a nested struct and skips everything else, so E remains unset when the
        /// input has no error field.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) 
              { 
                break;
              }

              switch (field.ID)
              {
                case 1:
                  // A fresh exception object is assigned, which raises the flag, and is then
                  // filled from the nested struct. The flag is therefore already set while the
                  // inner read runs.
                  if (field.Type == TType.Struct) {
                    E = new LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException();
                    await E.ReadAsync(iprot, cancellationToken);
                  } else { 
                    // A field 1 with a non-struct type is skipped, and E keeps whatever it held
                    // before.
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
        /// Writes the header, the error field when present, then Stop and the struct end. A result
        /// without an error is written as an empty struct.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp297 = new TStruct("SetLaneOnOff_result");
            await oprot.WriteStructBeginAsync(tmp297, cancellationToken);
            var tmp298 = new TField();
            // Both conditions are required, so a flag raised over a null E does not produce a
            // field header with no body.
            if (this.__isset.e && (this.E != null))
            {
              tmp298.Name = "E";
              tmp298.Type = TType.Struct;
              tmp298.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp298, cancellationToken);
              // The nested struct writes itself through the same protocol, adding its own
              // recursion level on top of this one.
              await E.WriteAsync(oprot, cancellationToken);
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
        /// Clones the error through its own DeepCopy, so the copy does not share the exception
        /// object with this instance.
        /// </summary>
        public SetLaneOnOffResult DeepCopy()
        {
          var tmp299 = new SetLaneOnOffResult();
          if((E != null) && __isset.e)
          {
            tmp299.E = (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException)this.E.DeepCopy();
          }
          // Mirrors the flag even when E is null, so a set-but-null state carries over to the
          // copy.
          tmp299.__isset.e = this.__isset.e;
          return tmp299;
        }

        /// <summary>
        /// Flags must match. When both are set, E values are compared with Object.Equals, which
        /// gives true for two nulls and otherwise defers to the exception's own Equals.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetLaneOnOffResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.e == other.__isset.e) && ((!__isset.e) || (System.Object.Equals(E, other.E))));
        }

        /// <summary>
        /// Hashes only a set, non-null E. A result without an error hashes to 157.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if((E != null) && __isset.e)
            {
              hashcode = (hashcode * 397) + E.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints E only when it is set and non-null. Otherwise the output is
        /// SetLaneOnOff_result().
        /// </summary>
        public override string ToString()
        {
          var __sb = new System.Text.StringBuilder("SetLaneOnOff_result(");
          int tmp300 = 0;
          if((E != null) && __isset.e)
          {
            if(0 < tmp300++) { __sb.Append(", "); }
            __sb.Append("E: ");
            E.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      /// <summary>
      /// Arguments for the SetLaneDq call. They use the same layout as SetLaneOnOffArgs, with IsDq
      /// in place of IsOn as field 3.
      /// </summary>
      public class SetLaneDqArgs : TBase, TUnionBase
      {
        /// <summary>
        /// Backing values. Their defaults are valid wire values, so presence is tracked only
        /// through __isset.
        /// </summary>
        private sbyte _courseId;
        private bool _isDq;
        private sbyte _laneNumber;

        public Isset __isset;
        public struct Isset
        {
          public bool courseId;
          public bool laneNumber;
          public bool isDq;
        }

        public SetLaneDqArgs()
        {
        }

        public sbyte CourseId
        {
          get
          {
            return _courseId;
          }
          // Any assignment, including 0, marks CourseId as present for writing and comparison.
          set
          {
            __isset.courseId = true;
            this._courseId = value;
          }
        }

        public bool IsDq
        {
          get
          {
            return _isDq;
          }
          set
          {
            __isset.isDq = true;
            this._isDq = value;
          }
        }

        public sbyte LaneNumber
        {
          get
          {
            return _laneNumber;
          }
          set
          {
            __isset.laneNumber = true;
            this._laneNumber = value;
          }
        }

        /// <summary>
        /// Reads fields until Stop. IDs 1 and 2 accept only bytes, ID 3 accepts only a boolean, and
        /// anything else is skipped.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              TField field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) 
              { 
                break;
              }

              switch (field.ID)
              {
                case 1:
                  if (field.Type == TType.Byte) {
                    sbyte tmp303 = await iprot.ReadByteAsync(cancellationToken);
                    CourseId = tmp303;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  // A lane number sent with any type other than byte is skipped, leaving
                  // LaneNumber unset.
                  if (field.Type == TType.Byte) {
                    sbyte tmp304 = await iprot.ReadByteAsync(cancellationToken);
                    LaneNumber = tmp304;
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  // IsDq is taken only from a boolean field. Other types are consumed without
                  // effect.
                  if (field.Type == TType.Bool) {
                    bool tmp305 = await iprot.ReadBoolAsync(cancellationToken);
                    IsDq = tmp305;
                  } else { 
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
        /// Writes only the set fields, in ID order, followed by Stop and the struct end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp306 = new TStruct("SetLaneDq_args");
            await oprot.WriteStructBeginAsync(tmp306, cancellationToken);
            // A single field descriptor is reused; each field is written fully before its name,
            // type and ID change.
            var tmp307 = new TField();
            if (__isset.courseId)
            {
              tmp307.Name = "courseId";
              tmp307.Type = TType.Byte;
              tmp307.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp307, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.laneNumber)
            {
              tmp307.Name = "laneNumber";
              tmp307.Type = TType.Byte;
              tmp307.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp307, cancellationToken);
              await oprot.WriteByteAsync(LaneNumber, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.isDq)
            {
              tmp307.Name = "isDq";
              tmp307.Type = TType.Bool;
              tmp307.ID = 3;
              await oprot.WriteFieldBeginAsync(tmp307, cancellationToken);
              await oprot.WriteBoolAsync(IsDq, cancellationToken);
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
        /// Value members are copied through the setters, then each flag is mirrored so unset fields
        /// stay unset in the copy.
        /// </summary>
        public SetLaneDqArgs DeepCopy()
        {
          var tmp308 = new SetLaneDqArgs();
          if (__isset.courseId)
          {
            tmp308.CourseId = this.CourseId;
          }
          tmp308.__isset.courseId = this.__isset.courseId;
          if (__isset.laneNumber)
          {
            tmp308.LaneNumber = this.LaneNumber;
          }
          tmp308.__isset.laneNumber = this.__isset.laneNumber;
          if (__isset.isDq)
          {
            tmp308.IsDq = this.IsDq;
          }
          tmp308.__isset.isDq = this.__isset.isDq;
          return tmp308;
        }

        /// <summary>
        /// Flags must agree field by field, and values are compared only where set. Setting IsDq to
        /// false is therefore not equal to leaving it unset.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetLaneDqArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.laneNumber == other.__isset.laneNumber) && ((!__isset.laneNumber) || (System.Object.Equals(LaneNumber, other.LaneNumber))))
            && ((__isset.isDq == other.__isset.isDq) && ((!__isset.isDq) || (System.Object.Equals(IsDq, other.IsDq))));
        }

        /// <summary>
        /// Only set fields enter the hash, keeping it consistent with Equals. With only CourseId
        /// set, the hash depends only on CourseId.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.courseId)
            {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if (__isset.laneNumber)
            {
              hashcode = (hashcode * 397) + LaneNumber.GetHashCode();
            }
            if (__isset.isDq)
            {
              hashcode = (hashcode * 397) + IsDq.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Example output with CourseId = 1 and LaneNumber = 4 set: SetLaneDq_args(CourseId: 1,
        /// LaneNumber: 4).
        /// </summary>
        public override string ToString()
        {
          var __sb = new System.Text.StringBuilder("SetLaneDq_args(");
          int tmp309 = 0;
          if (__isset.courseId)
          {
            if(0 < tmp309++) { __sb.Append(", "); }
            __sb.Append("CourseId: ");
            CourseId.ToString(__sb);
          }
          if (__isset.laneNumber)
          {
            if(0 < tmp309++) { __sb.Append(", "); }
            __sb.Append("LaneNumber: ");
            LaneNumber.ToString(__sb);
          }
          if (__isset.isDq)
          {
            if(0 < tmp309++) { __sb.Append(", "); }
            __sb.Append("IsDq: ");
            IsDq.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class SetLaneDqResult : TBase, TUnionBase
      {
        /// <summary>
        /// Backing store for the optional error, laid out the same way as in SetLaneOnOffResult.
        /// </summary>
        private LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException _e;

        /// <summary>
        /// Flag container; as a default struct it starts with every flag false.
        /// </summary>
        public Isset __isset;

        /// <summary>
        /// Leaves the error unset, so a new result describes no error until one is assigned.
        /// </summary>
        public SetLaneDqResult()
        {
        }
      }
    }
  }
}
