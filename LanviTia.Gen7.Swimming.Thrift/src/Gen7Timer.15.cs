/*
 * Defines the wire structs for three timer calls: one argument struct and one result struct for
 * each. The argument structs pair each value with a flag in a public Isset struct; a property
 * setter raises its flag, and reading, writing, copying, comparing, hashing and printing all check
 * those flags, so an unset field differs from a field set to its default. ReadAsync consumes
 * protocol fields until the Stop marker, keeping those whose ID and wire type match and skipping
 * the rest, while WriteAsync emits only flagged fields in ascending ID order and then Stop. The
 * result structs carry no fields: reading discards whatever arrives and writing emits an empty
 * struct. Every ReadAsync and WriteAsync here brackets its work with the protocol's
 * recursion-depth counter inside try/finally.
 */
using System.Threading;
using System;
using System.Text;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Thrift.Types;
using Thrift;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Processor;


namespace LanviTia.Gen7.Swimming.Thrift {
  // HELPER FUNCTIONS AND STRUCTURES

  public partial class Gen7Timer {
    public partial class InternalStructs {

      public partial class SetEventHeatHomeGuestSwapStateArgs : TBase, TUnionBase {
        /// <summary>
        /// One flag per field, set to true when the matching property is assigned; the flag, not
        /// the value, decides whether the field counts.
        /// </summary>
        public struct Isset {
          public bool courseId;
          public bool swapState;
        }

        /// <summary>
        /// Builds a new instance and copies each value only when its flag is set, so unset fields
        /// keep the default in the copy.
        /// </summary>
        public SetEventHeatHomeGuestSwapStateArgs DeepCopy() {
          var tmp390 = new SetEventHeatHomeGuestSwapStateArgs();
          if (__isset.courseId) {
            tmp390.CourseId = this.CourseId;
          }
          // Copying the flag after the conditional keeps the copy's flag identical to the source's
          // in both cases, not just when the setter ran.
          tmp390.__isset.courseId = this.__isset.courseId;
          if (__isset.swapState) {
            tmp390.SwapState = this.SwapState;
          }
          tmp390.__isset.swapState = this.__isset.swapState;
          return tmp390;
        }

        /// <summary>
        /// Two instances match only if each field has the same flag on both sides and, where set,
        /// the same value; values behind a cleared flag are ignored.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SetEventHeatHomeGuestSwapStateArgs;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          // Each clause is true either when both flags are false or when both are true and the
          // values are equal, so an unset CourseId never equals a CourseId set to 0.
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.swapState == other.__isset.swapState) && ((!__isset.swapState) || (System.Object.Equals(SwapState, other.SwapState))));
        }

        /// <summary>
        /// Folds only the set fields into the hash, in field order, so instances that Equals treats
        /// as equal hash alike.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          // Overflow is allowed to wrap rather than throw while the running value is multiplied.
          unchecked {
            if (__isset.courseId) {
              // With only CourseId set to 5: 157 * 397 + 5 = 62329 + 5 = 62334.
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if (__isset.swapState) {
              hashcode = (hashcode * 397) + SwapState.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints the struct name followed by the set fields only; with just CourseId set to 5 the
        /// text reads SetEventHeatHomeGuestSwapState_args(CourseId: 5).
        /// </summary>
        public override string ToString() {
          var tmp391 = new StringBuilder("SetEventHeatHomeGuestSwapState_args(");
          // Counts the fields printed so far, so the separator goes before every field except the
          // first.
          int tmp392 = 0;
          if (__isset.courseId) {
            // The post-increment compares the old count: 0 for the first printed field, so no
            // comma, then 1 or more for later ones.
            if (0 < tmp392++) { tmp391.Append(", "); }
            tmp391.Append("CourseId: ");
            // This overload writes the value into the same builder instead of returning a separate
            // string.
            CourseId.ToString(tmp391);
          }
          if (__isset.swapState) {
            if (0 < tmp392++) { tmp391.Append(", "); }
            tmp391.Append("SwapState: ");
            SwapState.ToString(tmp391);
          }
          tmp391.Append(')');
          return tmp391.ToString();
        }
      }


      public partial class SetEventHeatHomeGuestSwapStateResult : TBase, TUnionBase {
        /// <summary>
        /// The result carries no fields, so a new instance has nothing to initialise.
        /// </summary>
        public SetEventHeatHomeGuestSwapStateResult() {
        }

        /// <summary>
        /// Consumes a whole result struct from the protocol; since no field IDs are known here,
        /// every field that arrives is skipped and the instance stays unchanged.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          // Raises the protocol's nesting count, which the protocol checks against its depth
          // limit; the finally block lowers it again.
          iprot.IncrementRecursionDepth();
          try
          {
            TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            // The loop ends only on the Stop field, so the reader stays aligned with the stream
            // for whatever follows the struct.
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) { 
                break;
              }
              switch (field.ID)
              {
                // Skipping by the declared wire type consumes the field's whole value, including
                // nested structs or lists, so unknown fields from newer peers do no harm.
                default: 
                  await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              // Must follow every field, read or skipped, to keep the protocol's begin/end pairing
              // balanced.
              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            await iprot.ReadStructEndAsync(cancellationToken);
          }
          finally
          {
            // Runs on success, exception or cancellation, so a failed read never leaves the depth
            // count raised.
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Writes an empty struct: the header, the Stop marker at once, then the end, which is
        /// exactly what ReadAsync expects to consume.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp393 = new TStruct("SetEventHeatHomeGuestSwapState_result");
            await oprot.WriteStructBeginAsync(tmp393, cancellationToken);
            // Without this marker a reader would go on taking whatever bytes follow as further
            // fields.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            // Lowers the count raised above even if a write throws or is cancelled.
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// With no fields to copy, a fresh instance is a full copy.
        /// </summary>
        public SetEventHeatHomeGuestSwapStateResult DeepCopy() {
          var tmp394 = new SetEventHeatHomeGuestSwapStateResult();
          return tmp394;
        }

        /// <summary>
        /// Any two instances of this type are equal, since there is no state to compare; only null
        /// or another type gives false.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SetEventHeatHomeGuestSwapStateResult;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// Returns the constant 157 for every instance, which matches Equals treating all instances
        /// as equal.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        /// <summary>
        /// Always yields SetEventHeatHomeGuestSwapState_result() because there are no fields to
        /// list.
        /// </summary>
        public override string ToString() {
          var tmp395 = new StringBuilder("SetEventHeatHomeGuestSwapState_result(");
          tmp395.Append(')');
          return tmp395.ToString();
        }
      }


      public partial class SimulatorInjectEventArgs : TBase, TUnionBase {
        /// <summary>
        /// One flag per field, raised by the matching property setter; WriteAsync, DeepCopy,
        /// Equals, GetHashCode and ToString all consult these flags.
        /// </summary>
        public struct Isset {
          public bool lane;
          public bool eventEnd;
          public bool eventType;
          public bool isClosed;
          public bool time;
          public bool courseId;
        }
        /// <summary>
        /// Public, so callers can clear a flag to drop a field from the wire without changing its
        /// stored value.
        /// </summary>
        public Isset __isset;

        /// <summary>
        /// Backing values; they are only meaningful while the matching flag is set.
        /// </summary>
        private int _lane;
        private ThriftTimingEventEnd _eventEnd;
        private ThriftTimingEventType _eventType;
        private bool _isClosed;
        private long _time;
        private int _courseId;

        /// <summary>
        /// All flags start false, so a new instance writes an empty struct until properties are
        /// assigned.
        /// </summary>
        public SimulatorInjectEventArgs() {
        }

        /// <summary>
        /// Assigning Lane, even to 0, marks it as present; reading it never changes the flag.
        /// </summary>
        public int Lane {
          get {
            return _lane;
          }
          set {
            __isset.lane = true;
            this._lane = value;
          }
        }

        /// <summary>
        /// The setter raises the eventEnd flag; the value goes on the wire as an I32.
        /// </summary>
        public ThriftTimingEventEnd EventEnd {
          get {
            return _eventEnd;
          }
          set {
            __isset.eventEnd = true;
            this._eventEnd = value;
          }
        }

        public ThriftTimingEventType EventType {
          get {
            return _eventType;
          }
          set {
            __isset.eventType = true;
            this._eventType = value;
          }
        }

        public bool IsClosed {
          get {
            return _isClosed;
          }
          set {
            __isset.isClosed = true;
            this._isClosed = value;
          }
        }

        /// <summary>
        /// Time travels as a 64-bit integer, field ID 5.
        /// </summary>
        public long Time {
          get {
            return _time;
          }
          set {
            __isset.time = true;
            this._time = value;
          }
        }

        public int CourseId {
          get {
            return _courseId;
          }
          set {
            __isset.courseId = true;
            this._courseId = value;
          }
        }


        /// <summary>
        /// Fills this instance from the protocol by field ID: 1 Lane (I32), 2 EventEnd (I32), 3
        /// EventType (I32), 4 IsClosed (Bool), 5 Time (I64), 6 CourseId (I32). Assigning through
        /// the properties raises the flags; fields absent from the stream keep whatever value and
        /// flag this instance already had, so reading into a used instance can mix old and new
        /// values.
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
              // Each field header supplies the ID and wire type that pick the branch below.
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) { 
                break;
              }
              switch (field.ID)
              {
                case 1:
                  // A known ID with the wrong wire type is skipped rather than read, so the field
                  // stays unset instead of corrupting the stream position.
                  if (field.Type == TType.I32) {
                    // If the same ID arrives twice, the later value overwrites the earlier one.
                    Lane = await iprot.ReadI32Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  if (field.Type == TType.I32) {
                    // The I32 read off the wire is cast directly to the property type.
                    EventEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == TType.I32) {
                    EventType = (ThriftTimingEventType)await iprot.ReadI32Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 4:
                  if (field.Type == TType.Bool) {
                    IsClosed = await iprot.ReadBoolAsync(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 5:
                  if (field.Type == TType.I64) {
                    Time = await iprot.ReadI64Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 6:
                  if (field.Type == TType.I32) {
                    CourseId = await iprot.ReadI32Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                // IDs outside 1 to 6 are skipped whole, keeping the reader aligned.
                default: 
                  await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              // Closes every field, known or skipped, to keep begin/end calls paired.
              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            await iprot.ReadStructEndAsync(cancellationToken);
          }
          finally
          {
            // Always lowers the depth count raised at the start, even when a read fails.
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Writes the struct header, then each set field in ID order 1 to 6, then Stop and the end;
        /// unset fields are left out entirely, so a peer sees them as absent rather than zero.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp396 = new TStruct("SimulatorInjectEvent_args");
            await oprot.WriteStructBeginAsync(tmp396, cancellationToken);
            // One field header object is reused for every field; each branch overwrites its name,
            // type and ID before writing.
            var tmp397 = new TField();
            if (__isset.lane) {
              tmp397.Name = "lane";
              tmp397.Type = TType.I32;
              tmp397.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp397, cancellationToken);
              await oprot.WriteI32Async(Lane, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.eventEnd) {
              tmp397.Name = "eventEnd";
              tmp397.Type = TType.I32;
              tmp397.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp397, cancellationToken);
              // The property is written as its int value, matching the I32 read in ReadAsync.
              await oprot.WriteI32Async((int)EventEnd, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.eventType) {
              tmp397.Name = "eventType";
              tmp397.Type = TType.I32;
              tmp397.ID = 3;
              await oprot.WriteFieldBeginAsync(tmp397, cancellationToken);
              await oprot.WriteI32Async((int)EventType, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.isClosed) {
              tmp397.Name = "isClosed";
              tmp397.Type = TType.Bool;
              tmp397.ID = 4;
              await oprot.WriteFieldBeginAsync(tmp397, cancellationToken);
              await oprot.WriteBoolAsync(IsClosed, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.time) {
              tmp397.Name = "time";
              tmp397.Type = TType.I64;
              tmp397.ID = 5;
              await oprot.WriteFieldBeginAsync(tmp397, cancellationToken);
              await oprot.WriteI64Async(Time, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.courseId) {
              tmp397.Name = "courseId";
              tmp397.Type = TType.I32;
              tmp397.ID = 6;
              await oprot.WriteFieldBeginAsync(tmp397, cancellationToken);
              await oprot.WriteI32Async(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // Terminates the field list; ReadAsync's loop depends on this marker to stop.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            // Keeps the depth count balanced even if a write throws or is cancelled.
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Copies each set value through its setter, then copies the flag, so the copy has the same
        /// set fields and the same values for them.
        /// </summary>
        public SimulatorInjectEventArgs DeepCopy() {
          var tmp398 = new SimulatorInjectEventArgs();
          if (__isset.lane) {
            tmp398.Lane = this.Lane;
          }
          tmp398.__isset.lane = this.__isset.lane;
          if (__isset.eventEnd) {
            tmp398.EventEnd = this.EventEnd;
          }
          tmp398.__isset.eventEnd = this.__isset.eventEnd;
          if (__isset.eventType) {
            tmp398.EventType = this.EventType;
          }
          tmp398.__isset.eventType = this.__isset.eventType;
          if (__isset.isClosed) {
            tmp398.IsClosed = this.IsClosed;
          }
          tmp398.__isset.isClosed = this.__isset.isClosed;
          if (__isset.time) {
            tmp398.Time = this.Time;
          }
          tmp398.__isset.time = this.__isset.time;
          if (__isset.courseId) {
            tmp398.CourseId = this.CourseId;
          }
          tmp398.__isset.courseId = this.__isset.courseId;
          return tmp398;
        }

        /// <summary>
        /// Matches the SetEventHeatHomeGuestSwapState args rule: per field, flags must agree and
        /// set values must be equal, while stale values behind cleared flags are ignored.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SimulatorInjectEventArgs;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          // System.Object.Equals compares the boxed values, which for these value types means
          // comparing the values themselves.
          return ((__isset.lane == other.__isset.lane) && ((!__isset.lane) || (System.Object.Equals(Lane, other.Lane))))
            && ((__isset.eventEnd == other.__isset.eventEnd) && ((!__isset.eventEnd) || (System.Object.Equals(EventEnd, other.EventEnd))))
            && ((__isset.eventType == other.__isset.eventType) && ((!__isset.eventType) || (System.Object.Equals(EventType, other.EventType))))
            && ((__isset.isClosed == other.__isset.isClosed) && ((!__isset.isClosed) || (System.Object.Equals(IsClosed, other.IsClosed))))
            && ((__isset.time == other.__isset.time) && ((!__isset.time) || (System.Object.Equals(Time, other.Time))))
            && ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))));
        }

        /// <summary>
        /// Uses the same 157 seed and 397 multiplier; with Lane 3 and CourseId 2 set, 157 * 397 + 3
        /// = 62332, then 62332 * 397 + 2 = 24745806.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          // Large products wrap around instead of throwing an overflow exception.
          unchecked {
            if (__isset.lane) {
              hashcode = (hashcode * 397) + Lane.GetHashCode();
            }
            if (__isset.eventEnd) {
              hashcode = (hashcode * 397) + EventEnd.GetHashCode();
            }
            if (__isset.eventType) {
              hashcode = (hashcode * 397) + EventType.GetHashCode();
            }
            if (__isset.isClosed) {
              hashcode = (hashcode * 397) + IsClosed.GetHashCode();
            }
            if (__isset.time) {
              hashcode = (hashcode * 397) + Time.GetHashCode();
            }
            if (__isset.courseId) {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Lists set fields only, comma-separated; with only Lane 3 and IsClosed true the text
        /// would read SimulatorInjectEvent_args(Lane: 3, IsClosed: True).
        /// </summary>
        public override string ToString() {
          var tmp399 = new StringBuilder("SimulatorInjectEvent_args(");
          // Count of printed fields; only the first field skips the separator.
          int tmp400 = 0;
          if (__isset.lane) {
            if (0 < tmp400++) { tmp399.Append(", "); }
            tmp399.Append("Lane: ");
            Lane.ToString(tmp399);
          }
          if (__isset.eventEnd) {
            if (0 < tmp400++) { tmp399.Append(", "); }
            tmp399.Append("EventEnd: ");
            EventEnd.ToString(tmp399);
          }
          if (__isset.eventType) {
            if (0 < tmp400++) { tmp399.Append(", "); }
            tmp399.Append("EventType: ");
            EventType.ToString(tmp399);
          }
          if (__isset.isClosed) {
            if (0 < tmp400++) { tmp399.Append(", "); }
            tmp399.Append("IsClosed: ");
            IsClosed.ToString(tmp399);
          }
          if (__isset.time) {
            if (0 < tmp400++) { tmp399.Append(", "); }
            tmp399.Append("Time: ");
            Time.ToString(tmp399);
          }
          if (__isset.courseId) {
            if (0 < tmp400++) { tmp399.Append(", "); }
            tmp399.Append("CourseId: ");
            CourseId.ToString(tmp399);
          }
          tmp399.Append(')');
          return tmp399.ToString();
        }
      }


      public partial class SimulatorInjectEventResult : TBase, TUnionBase {
        /// <summary>
        /// No fields, so construction has nothing to set.
        /// </summary>
        public SimulatorInjectEventResult() {
        }

        /// <summary>
        /// Reads and discards a whole result struct, skipping each field until Stop.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          // Paired with the decrement in finally so nesting stays counted correctly.
          iprot.IncrementRecursionDepth();
          try
          {
            TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) { 
                break;
              }
              switch (field.ID)
              {
                default: 
                  // Every field is unknown here, so each is consumed by type and dropped.
                  await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            // Closes the struct so the protocol is positioned after it for the next message part.
            await iprot.ReadStructEndAsync(cancellationToken);
          }
          finally
          {
            // Runs on every exit path, including exceptions from the reads.
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Emits an empty struct: header, Stop, end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            // The struct name is passed to the protocol with the header.
            var tmp401 = new TStruct("SimulatorInjectEvent_result");
            await oprot.WriteStructBeginAsync(tmp401, cancellationToken);
            // Stop is written at once because there are no fields.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            // Always undoes the increment above.
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// A new empty instance is a full copy.
        /// </summary>
        public SimulatorInjectEventResult DeepCopy() {
          var tmp402 = new SimulatorInjectEventResult();
          return tmp402;
        }

        /// <summary>
        /// All instances of this type are equal; only null or another type fails.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SimulatorInjectEventResult;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// Constant 157 for every instance, consistent with Equals.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        /// <summary>
        /// Always returns SimulatorInjectEvent_result().
        /// </summary>
        public override string ToString() {
          var tmp403 = new StringBuilder("SimulatorInjectEvent_result(");
          tmp403.Append(')');
          return tmp403.ToString();
        }
      }


      public partial class SimulatorInjectStartArgs : TBase, TUnionBase {
        /// <summary>
        /// Flags for the four fields; each is raised by its property setter.
        /// </summary>
        public struct Isset {
          public bool eventEnd;
          public bool isClosed;
          public bool time;
          public bool courseId;
        }
        /// <summary>
        /// Public so callers can inspect or clear which fields will be written.
        /// </summary>
        public Isset __isset;

        /// <summary>
        /// Stored values, read only when the matching flag is set.
        /// </summary>
        private ThriftTimingEventEnd _eventEnd;
        private bool _isClosed;
        private long _time;
        private int _courseId;

        /// <summary>
        /// Starts with every flag false, so nothing is written until properties are assigned.
        /// </summary>
        public SimulatorInjectStartArgs() {
        }

        /// <summary>
        /// Assigning EventEnd raises its flag even when the value equals the default.
        /// </summary>
        public ThriftTimingEventEnd EventEnd {
          get {
            return _eventEnd;
          }
          set {
            __isset.eventEnd = true;
            this._eventEnd = value;
          }
        }

        public bool IsClosed {
          get {
            return _isClosed;
          }
          set {
            __isset.isClosed = true;
            this._isClosed = value;
          }
        }

        public long Time {
          get {
            return _time;
          }
          set {
            __isset.time = true;
            this._time = value;
          }
        }

        /// <summary>
        /// CourseId is field 4 here, while SimulatorInjectEventArgs uses ID 6 for its CourseId; IDs
        /// are per struct and must match the peer's layout.
        /// </summary>
        public int CourseId {
          get {
            return _courseId;
          }
          set {
            __isset.courseId = true;
            this._courseId = value;
          }
        }


        /// <summary>
        /// Reads fields by ID until Stop: 1 EventEnd (I32), 2 IsClosed (Bool), 3 Time (I64), 4
        /// CourseId (I32); other IDs or mismatched types are skipped, and absent fields keep their
        /// previous value and flag.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          // Depth is lowered again in the finally block.
          iprot.IncrementRecursionDepth();
          try
          {
            TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) { 
                break;
              }
              switch (field.ID)
              {
                case 1:
                  if (field.Type == TType.I32) {
                    // The I32 from the wire is cast straight to the property type; the setter
                    // raises the flag.
                    EventEnd = (ThriftTimingEventEnd)await iprot.ReadI32Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  // IsClosed is accepted only as a Bool; any other wire type for ID 2 is skipped.
                  if (field.Type == TType.Bool) {
                    IsClosed = await iprot.ReadBoolAsync(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == TType.I64) {
                    Time = await iprot.ReadI64Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 4:
                  if (field.Type == TType.I32) {
                    CourseId = await iprot.ReadI32Async(cancellationToken);
                  } else { 
                    await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                default: 
                  // Unknown IDs are consumed by wire type so later fields still line up.
                  await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              // Ends each field, read or skipped, to keep protocol calls paired.
              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            await iprot.ReadStructEndAsync(cancellationToken);
          }
          finally
          {
            // Keeps the depth count balanced on every exit.
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Writes only flagged fields, in ID order 1 to 4, then Stop and the struct end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp404 = new TStruct("SimulatorInjectStart_args");
            await oprot.WriteStructBeginAsync(tmp404, cancellationToken);
            // Single header object, overwritten with name, type and ID before each field.
            var tmp405 = new TField();
            if (__isset.eventEnd) {
              tmp405.Name = "eventEnd";
              tmp405.Type = TType.I32;
              tmp405.ID = 1;
              await oprot.WriteFieldBeginAsync(tmp405, cancellationToken);
              // Sent as its int value, matching the I32 read back in ReadAsync.
              await oprot.WriteI32Async((int)EventEnd, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.isClosed) {
              tmp405.Name = "isClosed";
              tmp405.Type = TType.Bool;
              tmp405.ID = 2;
              await oprot.WriteFieldBeginAsync(tmp405, cancellationToken);
              await oprot.WriteBoolAsync(IsClosed, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.time) {
              tmp405.Name = "time";
              tmp405.Type = TType.I64;
              tmp405.ID = 3;
              await oprot.WriteFieldBeginAsync(tmp405, cancellationToken);
              await oprot.WriteI64Async(Time, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.courseId) {
              tmp405.Name = "courseId";
              tmp405.Type = TType.I32;
              tmp405.ID = 4;
              await oprot.WriteFieldBeginAsync(tmp405, cancellationToken);
              await oprot.WriteI32Async(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // The Stop marker ends the field list for the reader's loop.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            // Runs even if a write is cancelled or fails.
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Copies set values through the setters and then the flags, so set and unset fields carry
        /// over exactly.
        /// </summary>
        public SimulatorInjectStartArgs DeepCopy() {
          var tmp406 = new SimulatorInjectStartArgs();
          if (__isset.eventEnd) {
            tmp406.EventEnd = this.EventEnd;
          }
          tmp406.__isset.eventEnd = this.__isset.eventEnd;
          if (__isset.isClosed) {
            tmp406.IsClosed = this.IsClosed;
          }
          tmp406.__isset.isClosed = this.__isset.isClosed;
          if (__isset.time) {
            tmp406.Time = this.Time;
          }
          tmp406.__isset.time = this.__isset.time;
          if (__isset.courseId) {
            tmp406.CourseId = this.CourseId;
          }
          tmp406.__isset.courseId = this.__isset.courseId;
          return tmp406;
        }

        /// <summary>
        /// Per field, flags must agree and set values must match; unset fields compare equal
        /// whatever they hold.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SimulatorInjectStartArgs;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.eventEnd == other.__isset.eventEnd) && ((!__isset.eventEnd) || (System.Object.Equals(EventEnd, other.EventEnd))))
            && ((__isset.isClosed == other.__isset.isClosed) && ((!__isset.isClosed) || (System.Object.Equals(IsClosed, other.IsClosed))))
            && ((__isset.time == other.__isset.time) && ((!__isset.time) || (System.Object.Equals(Time, other.Time))))
            && ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (System.Object.Equals(CourseId, other.CourseId))));
        }

        /// <summary>
        /// With only Time set to 10: 157 * 397 + 10.GetHashCode(), and a long of 10 hashes to 10,
        /// giving 62339.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.eventEnd) {
              hashcode = (hashcode * 397) + EventEnd.GetHashCode();
            }
            if (__isset.isClosed) {
              hashcode = (hashcode * 397) + IsClosed.GetHashCode();
            }
            if (__isset.time) {
              hashcode = (hashcode * 397) + Time.GetHashCode();
            }
            if (__isset.courseId) {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints set fields only, separated by ", "; with nothing set the text is
        /// SimulatorInjectStart_args().
        /// </summary>
        public override string ToString() {
          var tmp407 = new StringBuilder("SimulatorInjectStart_args(");
          // The first printed field sees 0 and skips the comma; later ones add it.
          int tmp408 = 0;
          if (__isset.eventEnd) {
            if (0 < tmp408++) { tmp407.Append(", "); }
            tmp407.Append("EventEnd: ");
            EventEnd.ToString(tmp407);
          }
          if (__isset.isClosed) {
            if (0 < tmp408++) { tmp407.Append(", "); }
            tmp407.Append("IsClosed: ");
            IsClosed.ToString(tmp407);
          }
          if (__isset.time) {
            if (0 < tmp408++) { tmp407.Append(", "); }
            tmp407.Append("Time: ");
            Time.ToString(tmp407);
          }
          if (__isset.courseId) {
            if (0 < tmp408++) { tmp407.Append(", "); }
            tmp407.Append("CourseId: ");
            CourseId.ToString(tmp407);
          }
          tmp407.Append(')');
          return tmp407.ToString();
        }
      }


      public partial class SimulatorInjectStartResult : TBase, TUnionBase {
        /// <summary>
        /// No fields, so the constructor is empty.
        /// </summary>
        public SimulatorInjectStartResult() {
        }

        /// <summary>
        /// Consumes a result struct by skipping every field up to Stop.
        /// </summary>
        public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
        {
          // Balanced by the decrement in finally.
          iprot.IncrementRecursionDepth();
          try
          {
            TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == TType.Stop) { 
                break;
              }
              switch (field.ID)
              {
                default: 
                  // No IDs are known, so each field is skipped by its wire type.
                  await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            // Finishes the struct so the stream is positioned after it.
            await iprot.ReadStructEndAsync(cancellationToken);
          }
          finally
          {
            // Lowers the depth count even when reading throws.
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Writes an empty struct: header, Stop marker, end.
        /// </summary>
        public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var tmp409 = new TStruct("SimulatorInjectStart_result");
            await oprot.WriteStructBeginAsync(tmp409, cancellationToken);
            // Stop follows the header directly since there are no fields to write.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            // Undoes the increment on every exit path.
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// With no state, a fresh instance is a complete copy.
        /// </summary>
        public SimulatorInjectStartResult DeepCopy() {
          var tmp410 = new SimulatorInjectStartResult();
          return tmp410;
        }
      }

    }
  }
}
