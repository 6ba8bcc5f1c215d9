/*
 * Reads, writes, copies, compares and prints the argument and result structs of a Thrift call,
 * where the arguments are a signed byte and two booleans. The argument struct reads fields by
 * numeric ID from a protocol and writes only fields whose Isset flag is true. Copying, equality,
 * hashing and printing consult the same flags, so unset fields never count. The result struct has
 * no fields: it skips whatever it reads and writes an empty struct.
 */
using Thrift.Protocol;

namespace LanviTia.Gen7.Swimming.Thrift {
  public partial class Gen7Timer {
    public partial class InternalStructs {
      public partial class SetRaceSettingsForTestingArgs : global::Thrift.Protocol.TBase, global::Thrift.Protocol.TUnionBase {
        public async System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, System.Threading.CancellationToken cancellationToken) {
          // Depth is raised before reading and lowered in finally, so the protocol's nesting count
          // returns to its prior value even if a read throws or is cancelled.
          iprot.IncrementRecursionDepth();
          try {
            await iprot.ReadStructBeginAsync(cancellationToken);
            global::Thrift.Protocol.Entities.TField field;
            // Each pass reads one field header until the Stop marker. Fields may arrive in any
            // order, and a field repeated in the stream overwrites the earlier value.
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop) { 
                break;
              }
              // Dispatch is by numeric ID, not name; IDs 1 to 3 must match those WriteAsync emits.
              switch (field.ID)
              {
                case 1:
                  // A matching ID with the wrong wire type, such as ID 1 sent as I32, is skipped
                  // rather than failing, leaving CourseId unchanged.
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Byte) {
                    sbyte temp19 = await iprot.ReadByteAsync(cancellationToken);
                    CourseId = temp19;
                  } else { 
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot,  field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                    bool temp20 = await iprot.ReadBoolAsync(cancellationToken);
                    NearEndStart = temp20;
                  } else { 
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot,  field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Bool) {
                    bool temp21 = await iprot.ReadBoolAsync(cancellationToken);
                    FarEndSplitsOn = temp21;
                  } else { 
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot,  field.Type, cancellationToken);
                  }
                  break;
                // Unknown IDs are consumed with SkipAsync so the stream stays aligned on the next
                // field header.
                default: 
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot,  field.Type, cancellationToken);
                  break;
              }

              // Called for every non-Stop field, skipped ones included, so begin and end calls
              // stay paired.
              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            await iprot.ReadStructEndAsync(cancellationToken);
          } finally {
            iprot.DecrementRecursionDepth();
          }
        }

        public async System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken) {
          oprot.IncrementRecursionDepth();
          try {
            var struc = new global::Thrift.Protocol.Entities.TStruct("SetRaceSettingsForTesting_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            // One TField instance is reused; each block overwrites Name, Type and ID before
            // writing its header.
            var field = new global::Thrift.Protocol.Entities.TField();
            // Only flagged fields are written. For example, with only NearEndStart assigned, the
            // output holds field 2 followed by the Stop marker.
            if (__isset.courseId) {
              field.Name = "courseId";
              field.Type = global::Thrift.Protocol.Entities.TType.Byte;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.nearEndStart) {
              field.Name = "nearEndStart";
              field.Type = global::Thrift.Protocol.Entities.TType.Bool;
              field.ID = 2;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteBoolAsync(NearEndStart, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.farEndSplitsOn) {
              field.Name = "farEndSplitsOn";
              field.Type = global::Thrift.Protocol.Entities.TType.Bool;
              field.ID = 3;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteBoolAsync(FarEndSplitsOn, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // The Stop marker ends the field list; ReadAsync's loop depends on it to exit.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          } finally {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Values are copied only for set fields, and each flag is then copied explicitly, so the
        /// copy's set state matches the source's, false flags included.
        /// </summary>
        public SetRaceSettingsForTestingArgs DeepCopy() {
          var temp22 = new SetRaceSettingsForTestingArgs();
          if ((__isset.courseId))
            temp22.CourseId = CourseId;
          temp22.__isset.courseId = __isset.courseId;
          if ((__isset.nearEndStart))
            temp22.NearEndStart = NearEndStart;
          temp22.__isset.nearEndStart = __isset.nearEndStart;
          if ((__isset.farEndSplitsOn))
            temp22.FarEndSplitsOn = FarEndSplitsOn;
          temp22.__isset.farEndSplitsOn = __isset.farEndSplitsOn;
          return temp22;
        }

        /// <summary>
        /// Two instances are equal when each field has the same set flag and, where set, the same
        /// value. Backing values of unset fields are never compared.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SetRaceSettingsForTestingArgs;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (global::System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.nearEndStart == other.__isset.nearEndStart) && ((!__isset.nearEndStart) || (global::System.Object.Equals(NearEndStart, other.NearEndStart))))
            && ((__isset.farEndSplitsOn == other.__isset.farEndSplitsOn) && ((!__isset.farEndSplitsOn) || (global::System.Object.Equals(FarEndSplitsOn, other.FarEndSplitsOn))));
        }

        /// <summary>
        /// Starts at 157, and for each set field multiplies by 397 and adds that field's hash,
        /// wrapping on overflow. With only NearEndStart set to true (hash 1), the result is
        /// 157*397+1 = 62330. Skipping unset fields keeps the hash consistent with Equals.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if((__isset.courseId))
            {
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            }
            if((__isset.nearEndStart))
            {
              hashcode = (hashcode * 397) + NearEndStart.GetHashCode();
            }
            if((__isset.farEndSplitsOn))
            {
              hashcode = (hashcode * 397) + FarEndSplitsOn.GetHashCode();
            }
          }
          return hashcode;
        }

        public override string ToString() {
          var logString = new System.Text.StringBuilder("SetRaceSettingsForTesting_args(");
          // The counter is post-incremented in each set block, so ", " precedes every printed
          // field except the first.
          int tempToStringComma0 = 0;
          if((__isset.courseId))
          {
            if(0 < tempToStringComma0++) { logString.Append(", "); }
            logString.Append("CourseId: ");
            CourseId.ToString(logString, true);
          }
          if((__isset.nearEndStart))
          {
            if(0 < tempToStringComma0++) { logString.Append(", "); }
            logString.Append("NearEndStart: ");
            NearEndStart.ToString(logString, true);
          }
          if((__isset.farEndSplitsOn))
          {
            if(0 < tempToStringComma0++) { logString.Append(", "); }
            logString.Append("FarEndSplitsOn: ");
            FarEndSplitsOn.ToString(logString, true);
          }
          logString.Append(')');
          return logString.ToString();
        }

        /// <summary>
        /// Any assignment, even false, marks the field set. The getter returns the backing value
        /// whether or not the field is set.
        /// </summary>
        public bool NearEndStart {
          get {
            return _nearEndStart;
          }
          set {
            __isset.nearEndStart = true;
            this._nearEndStart = value;
          }
        }

        public bool FarEndSplitsOn {
          get {
            return _farEndSplitsOn;
          }
          set {
            __isset.farEndSplitsOn = true;
            this._farEndSplitsOn = value;
          }
        }


        /// <summary>
        /// One flag per field records whether a value was assigned. WriteAsync, DeepCopy, Equals,
        /// GetHashCode and ToString all ignore fields whose flag is false.
        /// </summary>
        public struct Isset {
          public bool courseId;
          public bool nearEndStart;
          public bool farEndSplitsOn;
        }
      }


      /// <summary>
      /// Reply struct with no fields, so a reply carries nothing beyond its arrival.
      /// </summary>
      public class SetRaceSettingsForTestingResult : global::Thrift.Protocol.TBase, global::Thrift.Protocol.TUnionBase {

        public SetRaceSettingsForTestingResult() {
        }

        public async System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, System.Threading.CancellationToken cancellationToken) {
          iprot.IncrementRecursionDepth();
          try {
            await iprot.ReadStructBeginAsync(cancellationToken);
            global::Thrift.Protocol.Entities.TField field;
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop) { 
                break;
              }
              // Only the default case exists, so every received field is skipped and a reply
              // carrying extra fields still reads without error.
              switch (field.ID)
              {
                default: 
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot,  field.Type, cancellationToken);
                  break;
              }

              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            await iprot.ReadStructEndAsync(cancellationToken);
          } finally {
            iprot.DecrementRecursionDepth();
          }
        }

        public async System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken) {
          oprot.IncrementRecursionDepth();
          try {
            var struc = new global::Thrift.Protocol.Entities.TStruct("SetRaceSettingsForTesting_result");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);

            // Only the Stop marker is written, producing an empty struct.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          } finally {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// There is no state to copy, so a fresh instance is equivalent.
        /// </summary>
        public SetRaceSettingsForTestingResult DeepCopy() {
          var temp28 = new SetRaceSettingsForTestingResult();
          return temp28;
        }

        /// <summary>
        /// Any two instances are equal, since there are no fields; null and other types are
        /// unequal.
        /// </summary>
        public override bool Equals(object that) {
          var other = that as SetRaceSettingsForTestingResult;
          if (other == null) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// The hash is always 157, consistent with every instance being equal.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        public override string ToString() {
          var logString = new System.Text.StringBuilder("SetRaceSettingsForTesting_result(");
          logString.Append(')');
          return logString.ToString();
        }
      }
    }
  }
}
