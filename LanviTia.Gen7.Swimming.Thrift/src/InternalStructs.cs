/*
 * Defines the Thrift argument and result structures for several remote timer and scoreboard calls,
 * and how each one is read from and written to a TProtocol. Each argument class keeps its values
 * in private fields behind properties whose setters also raise a flag in a public Isset struct.
 * ReadAsync fills fields by ID and wire type, WriteAsync sends only flagged fields, and the copy,
 * equality, hash and text methods consult those flags. The result classes carry no fields: reading
 * discards everything up to the Stop marker, and writing sends only that marker. Each read and
 * write wraps its work in a recursion-depth increment and decrement inside try/finally.
 */
#pragma warning disable 8073

#pragma warning disable IDE0079
#pragma warning disable IDE1006
#pragma warning disable IDE0044
#pragma warning disable IDE0059

using LanviTia.Gen7.Swimming.Thrift.Types;
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Polly;

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer
  {
    public partial class InternalStructs
    {
      #region "TestBeeper Function Structs"

      /// <summary>
      /// Parameters to TestBeeper
      /// </summary>
      public partial class TestBeeperArgs : TBase
      {
        /// <summary>
        /// Presence flag for the NewVolume value; ToString below prints that value only when
        /// newVolume is true.
        /// </summary>
        public struct Isset
        {
          public bool newVolume;
        }
        public override string ToString()
        {
          var __sb__ = new StringBuilder("TestBeeper_args(");
          // Counts the fields printed so far; the post-increment test puts ", " before every field
          // except the first. With newVolume false the text is just "TestBeeper_args()".
          int tmp36 = 0;
          if (__isset.newVolume)
          {
            if(0 < tmp36++) { __sb__.Append(", "); }
            __sb__.Append("NewVolume: ");
            // Appends NewVolume's text into the same builder rather than building a separate
            // string.
            NewVolume.ToString(__sb__);
          }
          __sb__.Append(')');
          return __sb__.ToString();
        }

      }

      /// <summary>
      /// Results from TestBeeper
      /// </summary>
      public partial class TestBeeperResult : TBase
      {

        /// <summary>
        /// The result has no fields, so every incoming field is skipped until the Stop marker,
        /// whatever its ID or type; ReadStructEndAsync then leaves the protocol positioned after
        /// this struct.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          // Raises the protocol's nesting depth for this struct; the finally block lowers it again
          // even if a read throws or the token is cancelled, so the count stays balanced for later
          // structs on the same protocol.
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              // SkipAsync consumes the whole value of the given type, nested containers included,
              // so the next ReadFieldBeginAsync starts at a field header.
              await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Writes an empty struct: begin, the Stop marker, end. The reader's loop ends only at
        /// Stop, so the marker is needed even with no fields.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("TestBeeper_result");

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
        /// With no fields to copy, a fresh instance is already a complete copy.
        /// </summary>
        public TestBeeperResult DeepCopy()
        {
          var tmp42 = new TestBeeperResult();
          return tmp42;
        }

        public override bool Equals(object that)
        {
          // Null or another type gives false; any two instances of this type are equal because
          // there is no state that could differ.
          if (!(that is TestBeeperResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        public override int GetHashCode() {
          // Every instance hashes to 157, which agrees with Equals treating all instances as
          // equal.
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        public override string ToString()
        {
          // The text is always "TestBeeper_result()".
          var __sb__ = new StringBuilder("TestBeeper_result(");
          __sb__.Append(')');
          return __sb__.ToString();
        }
      }

      #endregion


      #region "SetScoreboardSelfTestMode Function Structs"

      /// <summary>
      /// Parameters to SetScoreboardSelfTestMode
      /// </summary>
      public partial class SetScoreboardSelfTestModeArgs : TBase
      {
        /// <summary>
        /// Both hold their defaults of 0 and false until assigned; those defaults are not sent
        /// because the matching presence flag stays false.
        /// </summary>
        private sbyte _courseId;
        private bool _selfTestOn;

        public sbyte CourseId
        {
          get
          {
            return _courseId;
          }
          set
          {
            // Assigning through the setter marks the field present, which is what makes WriteAsync
            // send it and Equals, GetHashCode and ToString consider it; writing _courseId directly
            // would leave the flag false.
            __isset.courseId = true;
            this._courseId = value;
          }
        }

        public bool SelfTestOn
        {
          get
          {
            return _selfTestOn;
          }
          set
          {
            __isset.selfTestOn = true;
            this._selfTestOn = value;
          }
        }


        /// <summary>
        /// One flag per field. The struct is public and mutable, so clearing a flag drops that
        /// field from the next write and from equality without touching the stored value.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
          public bool courseId;
          public bool selfTestOn;
        }

        /// <summary>
        /// Fills fields keyed by ID: 1 is CourseId as a Byte, 2 is SelfTestOn as a Bool. Values go
        /// through the properties, so each field read also raises its flag; a field absent from the
        /// input keeps its earlier value and flag.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              switch (__tf__.ID)
              {
                case 1:
                  // A known ID with an unexpected wire type is skipped rather than misread,
                  // leaving CourseId and its flag as they were.
                  if (__tf__.Type == TType.Byte) {
                    CourseId = await iprot.ReadByteAsync(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                case 2:
                  if (__tf__.Type == TType.Bool) {
                    SelfTestOn = await iprot.ReadBoolAsync(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                // Unknown IDs are skipped, so input that carries extra fields still parses to the
                // end of the struct.
                default:
                  await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Emits the flagged fields in ID order, then Stop. With only SelfTestOn set, the output is
        /// field 2 followed by Stop, and a reader of it sees CourseId as absent.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetScoreboardSelfTestMode_args");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            // One TField serves both fields; Name, Type and ID are all overwritten before each
            // WriteFieldBeginAsync, so nothing carries over from the previous field.
            var tmp51 = new TField();
            if (__isset.courseId)
            {
              tmp51.Name = "courseId";
              tmp51.Type = TType.Byte;
              tmp51.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp51, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.selfTestOn)
            {
              tmp51.Name = "selfTestOn";
              tmp51.Type = TType.Bool;
              tmp51.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp51, cancellationToken);
              await oprot.WriteBoolAsync(SelfTestOn, cancellationToken);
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
        /// Values are copied through the setters, which raise the copy's flags; each flag is then
        /// copied explicitly so the copy's presence state matches the source, including fields that
        /// are unset.
        /// </summary>
        public SetScoreboardSelfTestModeArgs DeepCopy()
        {
          var tmp52 = new SetScoreboardSelfTestModeArgs();
          if(__isset.courseId) {
            tmp52.CourseId = this.CourseId;
          }
          tmp52.__isset.courseId = this.__isset.courseId;
          if(__isset.selfTestOn) {
            tmp52.SelfTestOn = this.SelfTestOn;
          }
          tmp52.__isset.selfTestOn = this.__isset.selfTestOn;
          return tmp52;
        }

        public override bool Equals(object that)
        {
          if (!(that is SetScoreboardSelfTestModeArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Each field must have the same presence on both sides and, where present, an equal
          // value. Values of unset fields are ignored, so two instances with CourseId unset agree
          // on that field whatever their backing fields hold.
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (global::System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.selfTestOn == other.__isset.selfTestOn) && ((!__isset.selfTestOn) || (global::System.Object.Equals(SelfTestOn, other.SelfTestOn))));
        }

        public override int GetHashCode() {
          // Starts at 157 and, for each set field in order, multiplies by 397 and adds that
          // field's hash, skipping unset fields as Equals does. With nothing set the result stays
          // 157. unchecked lets the products wrap instead of throwing under checked arithmetic.
          int hashcode = 157;
          unchecked {
            if(__isset.courseId) {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if(__isset.selfTestOn) {
              hashcode = (hashcode * 397) + SelfTestOn.GetHashCode();
            }
          }
          return hashcode;
        }

        public override string ToString()
        {
          var __sb__ = new StringBuilder("SetScoreboardSelfTestMode_args(");
          // Counter for the separator: the first printed field gets no leading ", ", later ones
          // do. With neither flag set the text is "SetScoreboardSelfTestMode_args()".
          int tmp53 = 0;
          if (__isset.courseId)
          {
            if(0 < tmp53++) { __sb__.Append(", "); }
            __sb__.Append("CourseId: ");
            CourseId.ToString(__sb__);
          }
          if (__isset.selfTestOn)
          {
            if(0 < tmp53++) { __sb__.Append(", "); }
            __sb__.Append("SelfTestOn: ");
            SelfTestOn.ToString(__sb__);
          }
          __sb__.Append(')');
          return __sb__.ToString();
        }

      }

      /// <summary>
      /// Results from SetScoreboardSelfTestMode
      /// </summary>
      public partial class SetScoreboardSelfTestModeResult : TBase
      {

        /// <summary>
        /// Discards every field up to Stop, so a reply that carries fields this side does not know
        /// is still read through to the end of its struct.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Writes only begin, Stop and end; the depth counter is restored in finally even if a
        /// write fails.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetScoreboardSelfTestMode_result");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        public SetScoreboardSelfTestModeResult DeepCopy()
        {
          // An empty instance is the whole copy, as there is no state.
          var tmp58 = new SetScoreboardSelfTestModeResult();
          return tmp58;
        }

        public override bool Equals(object that)
        {
          if (!(that is SetScoreboardSelfTestModeResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Reached for any distinct instance of this type; with no fields, all instances count as
          // equal.
          return true;
        }

        public override int GetHashCode() {
          // Constant 157 for every instance, consistent with Equals.
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        public override string ToString()
        {
          // The text is always "SetScoreboardSelfTestMode_result()".
          var __sb__ = new StringBuilder("SetScoreboardSelfTestMode_result(");
          __sb__.Append(')');
          return __sb__.ToString();
        }
      }

      #endregion


      #region "SetWirelessScoreboardRssiMode Function Structs"

      /// <summary>
      /// Parameters to SetWirelessScoreboardRssiMode
      /// </summary>
      public partial class SetWirelessScoreboardRssiModeArgs : TBase
      {
        /// <summary>
        /// Stays false until assigned; while the presence flag is false this value is never written
        /// or compared.
        /// </summary>
        private bool _turnOn;

        public bool TurnOn
        {
          get
          {
            return _turnOn;
          }
          set
          {
            // Raising the flag here is what makes WriteAsync send TurnOn; even an explicit false
            // is sent once assigned.
            __isset.turnOn = true;
            this._turnOn = value;
          }
        }


        /// <summary>
        /// A single flag, public so a caller can clear it to leave TurnOn out of the next write.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
          public bool turnOn;
        }

        /// <summary>
        /// Field 1 of wire type Bool sets TurnOn through the property, raising its flag; any other
        /// ID or type is skipped and leaves TurnOn unchanged.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              switch (__tf__.ID)
              {
                case 1:
                  if (__tf__.Type == TType.Bool) {
                    TurnOn = await iprot.ReadBoolAsync(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                default:
                  await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Sends field 1 only when its flag is set, then Stop; an unset TurnOn produces a struct
        /// holding only Stop.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetWirelessScoreboardRssiMode_args");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            // Its Name, Type and ID are all set before use, so a default-constructed TField is
            // enough.
            var tmp64 = new TField();
            if (__isset.turnOn)
            {
              tmp64.Name = "turnOn";
              tmp64.Type = TType.Bool;
              tmp64.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp64, cancellationToken);
              await oprot.WriteBoolAsync(TurnOn, cancellationToken);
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
        /// The flag is copied after the value, so an unset source yields a copy that is also unset
        /// rather than one carrying false as a sent value.
        /// </summary>
        public SetWirelessScoreboardRssiModeArgs DeepCopy()
        {
          var tmp65 = new SetWirelessScoreboardRssiModeArgs();
          if(__isset.turnOn) {
            tmp65.TurnOn = this.TurnOn;
          }
          tmp65.__isset.turnOn = this.__isset.turnOn;
          return tmp65;
        }

        public override bool Equals(object that)
        {
          if (!(that is SetWirelessScoreboardRssiModeArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Equal when both have TurnOn unset, or both have it set to the same value; set-false
          // and unset are not equal.
          return ((__isset.turnOn == other.__isset.turnOn) && ((!__isset.turnOn) || (global::System.Object.Equals(TurnOn, other.TurnOn))));
        }

        public override int GetHashCode() {
          // TurnOn set to true gives 157 * 397 = 62329 plus true's hash of 1, so 62330; set to
          // false gives 62329; unset leaves 157, so the three states hash apart.
          int hashcode = 157;
          unchecked {
            if(__isset.turnOn) {
              hashcode = (hashcode * 397) + TurnOn.GetHashCode();
            }
          }
          return hashcode;
        }

        public override string ToString()
        {
          var __sb__ = new StringBuilder("SetWirelessScoreboardRssiMode_args(");
          // With TurnOn unset nothing is printed between the parentheses; with it set the single
          // entry gets no leading separator.
          int tmp66 = 0;
          if (__isset.turnOn)
          {
            if(0 < tmp66++) { __sb__.Append(", "); }
            __sb__.Append("TurnOn: ");
            TurnOn.ToString(__sb__);
          }
          __sb__.Append(')');
          return __sb__.ToString();
        }

      }

      /// <summary>
      /// Results from SetWirelessScoreboardRssiMode
      /// </summary>
      public partial class SetWirelessScoreboardRssiModeResult : TBase
      {

        /// <summary>
        /// Any field in the reply is skipped up to Stop, leaving the protocol after the struct for
        /// the next message part.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Begin, Stop, end, with the nesting depth lowered again in finally.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetWirelessScoreboardRssiMode_result");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        public SetWirelessScoreboardRssiModeResult DeepCopy()
        {
          // With no fields, a new instance is a complete copy.
          var tmp71 = new SetWirelessScoreboardRssiModeResult();
          return tmp71;
        }

        public override bool Equals(object that)
        {
          if (!(that is SetWirelessScoreboardRssiModeResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Any instance of this type equals any other, as none holds state.
          return true;
        }

        public override int GetHashCode() {
          // Every instance hashes to 157, matching Equals.
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        public override string ToString()
        {
          // The text is always "SetWirelessScoreboardRssiMode_result()".
          var __sb__ = new StringBuilder("SetWirelessScoreboardRssiMode_result(");
          __sb__.Append(')');
          return __sb__.ToString();
        }
      }

      #endregion


      #region "SetScoreboardDisplayMode Function Structs"

      /// <summary>
      /// Parameters to SetScoreboardDisplayMode
      /// </summary>
      public partial class SetScoreboardDisplayModeArgs : TBase
      {
        private sbyte _courseId;
        /// <summary>
        /// Holds the enum's default until assigned; it is sent only once the state flag is raised.
        /// </summary>
        private ThriftScoreboardState _state;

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

        public ThriftScoreboardState State
        {
          get
          {
            return _state;
          }
          set
          {
            // Raising the flag here is what makes WriteAsync send State and Equals and GetHashCode
            // compare it.
            __isset.state = true;
            this._state = value;
          }
        }


        /// <summary>
        /// One flag per field; clearing one removes that field from the next write without altering
        /// the stored value.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
          public bool courseId;
          public bool state;
        }

        /// <summary>
        /// Field 1 must arrive as Byte and field 2 as I32; a mismatch or an unknown ID is skipped,
        /// leaving that field and its flag unchanged.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              switch (__tf__.ID)
              {
                case 1:
                  if (__tf__.Type == TType.Byte) {
                    CourseId = await iprot.ReadByteAsync(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                case 2:
                  if (__tf__.Type == TType.I32) {
                    // The i32 is cast straight to ThriftScoreboardState; C# enum casts do not
                    // check the value, so an integer with no named member is stored as is.
                    State = (ThriftScoreboardState)await iprot.ReadI32Async(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                default:
                  await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Emits CourseId then State when flagged, then Stop; the one TField is refilled before
        /// each field.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetScoreboardDisplayMode_args");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var tmp77 = new TField();
            if (__isset.courseId)
            {
              tmp77.Name = "courseId";
              tmp77.Type = TType.Byte;
              tmp77.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp77, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.state)
            {
              tmp77.Name = "state";
              tmp77.Type = TType.I32;
              tmp77.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp77, cancellationToken);
              // Sent as its underlying i32, the same conversion ReadAsync reverses, so any stored
              // value goes out and comes back unchanged.
              await oprot.WriteI32Async((int)State, cancellationToken);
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

        public SetScoreboardDisplayModeArgs DeepCopy()
        {
          // Values go through the setters, then each flag is copied, so the copy's presence state
          // matches the source for both fields.
          var tmp78 = new SetScoreboardDisplayModeArgs();
          if(__isset.courseId) {
            tmp78.CourseId = this.CourseId;
          }
          tmp78.__isset.courseId = this.__isset.courseId;
          if(__isset.state) {
            tmp78.State = this.State;
          }
          tmp78.__isset.state = this.__isset.state;
          return tmp78;
        }

        public override bool Equals(object that)
        {
          if (!(that is SetScoreboardDisplayModeArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Each field needs matching presence and, where set, an equal value; State is compared
          // as an enum value, so equal integers compare equal.
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (global::System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.state == other.__isset.state) && ((!__isset.state) || (global::System.Object.Equals(State, other.State))));
        }

        public override int GetHashCode() {
          // Both fields set means 157 is multiplied by 397 twice, with CourseId's hash added after
          // the first multiply and State's after the second; an unset field is skipped along with
          // its multiply.
          int hashcode = 157;
          unchecked {
            if(__isset.courseId) {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if(__isset.state) {
              hashcode = (hashcode * 397) + State.GetHashCode();
            }
          }
          return hashcode;
        }

        public override string ToString()
        {
          var __sb__ = new StringBuilder("SetScoreboardDisplayMode_args(");
          // Places ", " only between printed fields; with only State set the text holds "State: "
          // and its value with no leading comma.
          int tmp79 = 0;
          if (__isset.courseId)
          {
            if(0 < tmp79++) { __sb__.Append(", "); }
            __sb__.Append("CourseId: ");
            CourseId.ToString(__sb__);
          }
          if (__isset.state)
          {
            if(0 < tmp79++) { __sb__.Append(", "); }
            __sb__.Append("State: ");
            State.ToString(__sb__);
          }
          __sb__.Append(')');
          return __sb__.ToString();
        }

      }

      /// <summary>
      /// Results from SetScoreboardDisplayMode
      /// </summary>
      public partial class SetScoreboardDisplayModeResult : TBase
      {

        /// <summary>
        /// Discards all fields to Stop, so extra fields in the reply do not break reading.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Writes begin, Stop and end only; the depth counter is restored in finally.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetScoreboardDisplayMode_result");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        public SetScoreboardDisplayModeResult DeepCopy()
        {
          // No state, so a new instance is the full copy.
          var tmp84 = new SetScoreboardDisplayModeResult();
          return tmp84;
        }

        public override bool Equals(object that)
        {
          if (!(that is SetScoreboardDisplayModeResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Every instance of this type counts as equal to every other.
          return true;
        }

        public override int GetHashCode() {
          // Constant 157, consistent with Equals.
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        public override string ToString()
        {
          // The text is always "SetScoreboardDisplayMode_result()".
          var __sb__ = new StringBuilder("SetScoreboardDisplayMode_result(");
          __sb__.Append(')');
          return __sb__.ToString();
        }
      }

      #endregion


      #region "SetEventHeatHomeGuestSwapState Function Structs"

      /// <summary>
      /// Parameters to SetEventHeatHomeGuestSwapState
      /// </summary>
      public partial class SetEventHeatHomeGuestSwapStateArgs : TBase
      {
        /// <summary>
        /// Defaults to 0 and the enum's default until assigned; unset values are not written.
        /// </summary>
        private sbyte _courseId;
        private ThriftEventHeatHomeGuestSwapState _swapState;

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

        public ThriftEventHeatHomeGuestSwapState SwapState
        {
          get
          {
            return _swapState;
          }
          set
          {
            // Assigning through the setter raises swapState, which is what makes WriteAsync send
            // field 2.
            __isset.swapState = true;
            this._swapState = value;
          }
        }


        /// <summary>
        /// One flag per field; public, so a caller can clear one to leave that field out of the
        /// next write.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
          public bool courseId;
          public bool swapState;
        }

        /// <summary>
        /// Field 1 must be a Byte and field 2 an I32; mismatched types and unknown IDs are skipped,
        /// so those fields keep their earlier values and flags.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            TField __tf__;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              __tf__ = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (__tf__.Type == TType.Stop) { break; }
              switch (__tf__.ID)
              {
                case 1:
                  if (__tf__.Type == TType.Byte) {
                    CourseId = await iprot.ReadByteAsync(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                case 2:
                  if (__tf__.Type == TType.I32) {
                    // The enum cast accepts any i32, including values with no named member.
                    SwapState = (ThriftEventHeatHomeGuestSwapState)await iprot.ReadI32Async(cancellationToken); }
                  else {
                    await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken); }
                  break;
                default:
                  await TProtocolUtil.SkipAsync(iprot, __tf__.Type, cancellationToken);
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
        /// Sends the flagged fields in ID order, then Stop; with neither flag set only the Stop
        /// marker is written between begin and end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new TStruct("SetEventHeatHomeGuestSwapState_args");

            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var tmp90 = new TField();
            if (__isset.courseId)
            {
              tmp90.Name = "courseId";
              tmp90.Type = TType.Byte;
              tmp90.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp90, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.swapState)
            {
              tmp90.Name = "swapState";
              tmp90.Type = TType.I32;
              tmp90.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp90, cancellationToken);
              // Written as the enum's underlying i32, matching the I32 read and cast in ReadAsync.
              await oprot.WriteI32Async((int)SwapState, cancellationToken);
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
      }

      #endregion
    }
  }
}
