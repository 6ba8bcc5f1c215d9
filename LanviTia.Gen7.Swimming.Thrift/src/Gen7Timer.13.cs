/*
 * Defines the argument and result structs exchanged over Thrift for looking up swim heats and heat
 * ids. Each Args type carries a call's parameters in fields numbered from 1, and each Result type
 * carries the return value in field 0; the swim-heat result also carries an error struct in field
 * 1. Every type records which fields were assigned in an Isset struct, and the property setters
 * raise those flags. ReadAsync fills properties from the protocol, so the flags follow what
 * actually arrived, and WriteAsync emits only flagged fields, so whether a field is set survives a
 * round trip. Equals, GetHashCode, DeepCopy and ToString consult the same flags, so an unset field
 * is ignored rather than treated as zero or null.
 */
namespace LanviTia.Gen7.Swimming.Thrift
{

  public partial class Gen7Timer
  {
    public partial class InternalStructs
    {
      public partial class GetSwimHeatResult : global::Thrift.Protocol.TBase
      {

        /// <summary>
        /// Per-field presence flags for the result; success and e decide which value WriteAsync
        /// emits, and which values Equals, GetHashCode, DeepCopy and ToString consider.
        /// </summary>
        public struct Isset
        {
          public bool success;
          public bool e;
        }

        /// <summary>
        /// Serializes the result as a Thrift struct carrying at most one field: the success struct
        /// as field 0, or otherwise the error struct as field 1, then the stop marker.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
          // Counts nesting on the protocol so deeply nested structs hit the protocol's depth
          // limit; the finally block below undoes the count even if a nested write throws.
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("GetSwimHeat_result");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);

            var field = new global::Thrift.Protocol.Entities.TField();

            // The else-if makes success take precedence. If both flags are set, only Success is
            // written. If success is flagged but Success is null, nothing is written and E is not
            // considered at all, so the struct goes out with no fields.
            if (this.__isset.success)
            {
              if (this.Success != null)
              {
                field.Name = "Success";
                field.Type = global::Thrift.Protocol.Entities.TType.Struct;
                field.ID = 0;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await this.Success.WriteAsync(oprot, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
              }
            }
            else if (this.__isset.e)
            {
              // A flagged but null error is silently omitted, so the reader sees an empty result
              // rather than a null field.
              if (this.E != null)
              {
                field.Name = "E";
                field.Type = global::Thrift.Protocol.Entities.TType.Struct;
                field.ID = 1;
                await oprot.WriteFieldBeginAsync(field, cancellationToken);
                await this.E.WriteAsync(oprot, cancellationToken);
                await oprot.WriteFieldEndAsync(cancellationToken);
              }
            }
            // The stop marker must be written even when no field was emitted, because readers loop
            // on field headers until they meet it.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            // Restores the depth counter on success and on failure, keeping later reads and writes
            // on the same protocol from inheriting a stale depth.
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Returns an independent copy whose nested structs are copied through their own DeepCopy.
        /// The flags are copied unconditionally, so a flagged but null value stays flagged and null
        /// in the copy.
        /// </summary>
        public GetSwimHeatResult DeepCopy()
        {
          var other = new GetSwimHeatResult();
          // A null or unflagged Success is not copied; the copy's Success keeps its default, and
          // the flag assignment below then mirrors the source exactly.
          if ((Success != null) && __isset.success)
          {
            other.Success = (LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat)this.Success.DeepCopy();
          }
          // Copied after the value because the Success setter, if it raises the flag, would
          // otherwise be left out of step with a source whose flag is clear.
          other.__isset.success = this.__isset.success;
          if ((E != null) && __isset.e)
          {
            other.E = (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException)this.E.DeepCopy();
          }
          other.__isset.e = this.__isset.e;
          return other;
        }

        /// <summary>
        /// Two results are equal when their flags match and every flagged value is equal; values of
        /// unflagged fields are never compared.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is GetSwimHeatResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // For each field, matching flags are required, and the value is compared only when the
          // flag is set. Object.Equals treats two nulls as equal and otherwise delegates to the
          // nested struct's Equals.
          return ((__isset.success == other.__isset.success) && ((!__isset.success) || (global::System.Object.Equals(Success, other.Success))))
            && ((__isset.e == other.__isset.e) && ((!__isset.e) || (global::System.Object.Equals(E, other.E))));
        }

        /// <summary>
        /// Combines flagged, non-null fields in declaration order, starting from 157 and
        /// multiplying by 397 before each addition. The unchecked block lets overflow wrap instead
        /// of throwing. A flagged null adds nothing, which stays consistent with Equals treating
        /// two nulls as equal.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if ((Success != null) && __isset.success)
            {
              // Order matters: folding E before Success would give a different hash for the same
              // contents.
              hashcode = (hashcode * 397) + Success.GetHashCode();
            }
            if ((E != null) && __isset.e)
            {
              hashcode = (hashcode * 397) + E.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Builds a readable form listing only flagged, non-null fields, for example
        /// GetSwimHeat_result(Success: ...) when only the success struct is present.
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("GetSwimHeat_result(");
          // Counts fields appended so far; the post-increment test below emits a comma only before
          // the second and later fields.
          int tmp161 = 0;
          if ((Success != null) && __isset.success)
          {
            // On the first field the counter is 0, so the test fails and no separator is written.
            // Once the counter has moved to 1, the next field gets a leading comma.
            if(0 < tmp161++) { __sb.Append(", "); }
            __sb.Append("Success: ");
            Success.ToString(__sb);
          }
          if ((E != null) && __isset.e)
          {
            if(0 < tmp161++) { __sb.Append(", "); }
            __sb.Append("E: ");
            E.ToString(__sb);
          }
          // The closing parenthesis is appended even when no field qualified, so an empty result
          // prints as GetSwimHeat_result().
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class GetHeatIdArgs  : global::Thrift.Protocol.TBase
      {

        /// <summary>
        /// Backing fields are written only through the properties, so a value here is never out of
        /// step with its flag; an unset field stays at 0.
        /// </summary>
        private int _eventNumber;

        private int _heatNumber;

        private int _sessionId;

        /// <summary>
        /// Raised by the property setters and copied by DeepCopy. A field whose flag is false is
        /// treated as absent by every method below, even though its backing value reads as 0.
        /// </summary>
        public Isset __isset;
        /// <summary>
        /// One flag per argument. Only the setters and DeepCopy change them; ReadAsync sets them
        /// indirectly through the setters.
        /// </summary>
        public struct Isset
        {
          public bool sessionId;
          public bool eventNumber;
          public bool heatNumber;
        }

        public GetHeatIdArgs()
        {
        }

        /// <summary>
        /// Assigning any value, including 0, marks the field present, so an explicit zero is sent
        /// while an untouched field is not.
        /// </summary>
        public int SessionId
        {
          get
          {
            return _sessionId;
          }
          set
          {
            __isset.sessionId = true;
            this._sessionId = value;
          }
        }

        public int EventNumber
        {
          get
          {
            return _eventNumber;
          }
          set
          {
            __isset.eventNumber = true;
            this._eventNumber = value;
          }
        }

        public int HeatNumber
        {
          get
          {
            return _heatNumber;
          }
          set
          {
            __isset.heatNumber = true;
            this._heatNumber = value;
          }
        }

        /// <summary>
        /// Reads field headers until the stop marker. Each known id with the expected i32 type is
        /// assigned through its property, which raises its flag. An unknown id, or a known id
        /// carrying another type, is skipped and leaves its flag clear. A repeated id overwrites
        /// the earlier value.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          // Enters one nesting level on the protocol, released in the finally block below whether
          // reading succeeds or throws.
          iprot.IncrementRecursionDepth();
          try
          {
            global::Thrift.Protocol.Entities.TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            // There is no field count in the stream, so the loop ends only on the stop marker; a
            // stream lacking one ends the loop with a protocol error rather than a partial result.
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              // The stop header carries no id or payload, so the loop must end before the id
              // switch and before ReadFieldEnd.
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop)
              {
                break;
              }

              // Field ids 1 to 3 carry sessionId, eventNumber and heatNumber. For example, a
              // stream of id 1 = 7, id 3 = 2, stop yields SessionId 7 and HeatNumber 2 with
              // eventNumber unflagged.
              switch (field.ID)
              {
                case 1:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    SessionId = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    // Skipping consumes the mismatched payload so the next header is read from the
                    // right position; reading it as i32 would misalign the stream.
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    EventNumber = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    HeatNumber = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                // Unknown ids are skipped rather than rejected, so a sender with extra fields can
                // still talk to this reader.
                default:
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  break;
              }

              // Closes every field that was begun, including skipped ones, keeping the protocol's
              // field state balanced.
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
        /// Writes only flagged arguments, each as an i32 under its id, in the order 1, 2, 3, then
        /// the stop marker. An instance with nothing set writes an empty struct.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("GetHeatId_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var field = new global::Thrift.Protocol.Entities.TField();
            // The single TField is reused; each branch overwrites its name, type and id before
            // writing the header, so nothing leaks from a previous field.
            if (__isset.sessionId)
            {
              field.Name = "sessionId";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(SessionId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.eventNumber)
            {
              field.Name = "eventNumber";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 2;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(EventNumber, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.heatNumber)
            {
              field.Name = "heatNumber";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 3;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(HeatNumber, cancellationToken);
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
        /// Copies each flagged value through its setter and then copies the flag itself. The result
        /// therefore has the same flags as the source, and unflagged fields stay 0.
        /// </summary>
        public GetHeatIdArgs DeepCopy()
        {
          var other = new GetHeatIdArgs();
          if (__isset.sessionId)
          {
            other.SessionId = this.SessionId;
          }
          // Assigning the flag after the value matters only when the source flag is false: it then
          // stays false in the copy, matching the source.
          other.__isset.sessionId = this.__isset.sessionId;
          if (__isset.eventNumber)
          {
            other.EventNumber = this.EventNumber;
          }
          other.__isset.eventNumber = this.__isset.eventNumber;
          if (__isset.heatNumber)
          {
            other.HeatNumber = this.HeatNumber;
          }
          other.__isset.heatNumber = this.__isset.heatNumber;
          return other;
        }

        /// <summary>
        /// Equality requires identical flag sets and equal values for every flagged argument; an
        /// instance with SessionId set to 0 differs from one with SessionId unset.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is GetHeatIdArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // Object.Equals on two ints boxes them and compares the values, so 5 equals 5 regardless
          // of which instance holds them.
          return ((__isset.sessionId == other.__isset.sessionId) && ((!__isset.sessionId) || (global::System.Object.Equals(SessionId, other.SessionId))))
            && ((__isset.eventNumber == other.__isset.eventNumber) && ((!__isset.eventNumber) || (global::System.Object.Equals(EventNumber, other.EventNumber))))
            && ((__isset.heatNumber == other.__isset.heatNumber) && ((!__isset.heatNumber) || (global::System.Object.Equals(HeatNumber, other.HeatNumber))));
        }

        /// <summary>
        /// Folds flagged arguments in id order. For example, with only SessionId 5 set, the result
        /// is 157 * 397 + 5 = 62334; with nothing set it stays 157.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.sessionId)
            {
              // An int's hash is its own value, so each flagged argument adds exactly its number
              // after the running total is scaled by 397.
              hashcode = (hashcode * 397) + SessionId.GetHashCode();
            }
            if (__isset.eventNumber)
            {
              hashcode = (hashcode * 397) + EventNumber.GetHashCode();
            }
            if (__isset.heatNumber)
            {
              hashcode = (hashcode * 397) + HeatNumber.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Lists flagged arguments in id order, for example GetHeatId_args(SessionId: 5,
        /// HeatNumber: 2) when EventNumber is unset.
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("GetHeatId_args(");
          // Tracks how many parts have been appended, so the comma goes only between fields, never
          // before the first.
          int tmp150 = 0;
          if (__isset.sessionId)
          {
            if(0 < tmp150++) { __sb.Append(", "); }
            __sb.Append("SessionId: ");
            SessionId.ToString(__sb);
          }
          if (__isset.eventNumber)
          {
            if(0 < tmp150++) { __sb.Append(", "); }
            __sb.Append("EventNumber: ");
            EventNumber.ToString(__sb);
          }
          if (__isset.heatNumber)
          {
            if(0 < tmp150++) { __sb.Append(", "); }
            __sb.Append("HeatNumber: ");
            HeatNumber.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class GetHeatIdResult : global::Thrift.Protocol.TBase
      {
        /// <summary>
        /// Holds the returned heat id; meaningful only while the success flag is set, and 0
        /// otherwise.
        /// </summary>
        private int _success;

        public Isset __isset;
        public struct Isset
        {
          public bool success;
        }

        public GetHeatIdResult()
        {
        }

        /// <summary>
        /// Setting any value, including 0, marks the result as carrying a return value, which
        /// WriteAsync then sends as field 0.
        /// </summary>
        public int Success
        {
          get
          {
            return _success;
          }
          set
          {
            __isset.success = true;
            this._success = value;
          }
        }

        /// <summary>
        /// Accepts only field 0 as an i32 and assigns it through Success, raising its flag. Any
        /// other id or type is skipped, so a result without a valid field 0 leaves the flag clear
        /// and Success at 0.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            global::Thrift.Protocol.Entities.TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop)
              {
                break;
              }

              switch (field.ID)
              {
                // Field 0 is the return value by Thrift convention for result structs, unlike
                // argument fields, which start at 1.
                case 0:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    Success = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                default:
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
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
        /// Emits Success as field 0 only when flagged, then the stop marker; an unflagged result
        /// serializes as an empty struct.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("GetHeatId_result");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);

            var field = new global::Thrift.Protocol.Entities.TField();

            // A flagged Success of 0 is still written, so the reader can tell a real zero from no
            // value.
            if (this.__isset.success)
            {
              field.Name = "Success";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 0;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(Success, cancellationToken);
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
        /// The copy takes the value and the flag, so an unflagged source gives an unflagged copy
        /// with Success 0.
        /// </summary>
        public GetHeatIdResult DeepCopy()
        {
          var other = new GetHeatIdResult();
          if (__isset.success)
          {
            other.Success = this.Success;
          }
          other.__isset.success = this.__isset.success;
          return other;
        }

        /// <summary>
        /// Results are equal when both lack a value, or when both have one and the values match.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is GetHeatIdResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.success == other.__isset.success) && ((!__isset.success) || (global::System.Object.Equals(Success, other.Success))));
        }

        /// <summary>
        /// With Success 7 flagged, the hash is 157 * 397 + 7 = 62336; unflagged, it is 157.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.success)
            {
              hashcode = (hashcode * 397) + Success.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints GetHeatId_result(Success: n) when flagged and GetHeatId_result() otherwise.
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("GetHeatId_result(");
          int tmp154 = 0;
          if (__isset.success)
          {
            if(0 < tmp154++) { __sb.Append(", "); }
            __sb.Append("Success: ");
            Success.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class GetHeatIdByRaceNumberArgs  : global::Thrift.Protocol.TBase
      {

        /// <summary>
        /// Set only through RaceNumber, so a nonzero value here always goes with a raised
        /// raceNumber flag.
        /// </summary>
        private int _raceNumber;

        private int _sessionId;

        public Isset __isset;
        public struct Isset
        {
          public bool sessionId;
          public bool raceNumber;
        }

        public GetHeatIdByRaceNumberArgs()
        {
        }

        public int SessionId
        {
          get
          {
            return _sessionId;
          }
          set
          {
            __isset.sessionId = true;
            this._sessionId = value;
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
            __isset.raceNumber = true;
            this._raceNumber = value;
          }
        }

        /// <summary>
        /// Reads id 1 as sessionId and id 2 as raceNumber when they arrive as i32, skips anything
        /// else, and stops at the stop marker. Only fields actually received end up flagged.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            global::Thrift.Protocol.Entities.TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop)
              {
                break;
              }

              // For example, a stream with id 2 = 4, then stop, yields RaceNumber 4 while
              // sessionId stays unflagged at 0.
              switch (field.ID)
              {
                case 1:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    SessionId = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                case 2:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    RaceNumber = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                default:
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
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
        /// Writes sessionId as field 1 and raceNumber as field 2 when flagged, in that order,
        /// followed by the stop marker.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("GetHeatIdByRaceNumber_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var field = new global::Thrift.Protocol.Entities.TField();
            if (__isset.sessionId)
            {
              field.Name = "sessionId";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(SessionId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.raceNumber)
            {
              field.Name = "raceNumber";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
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
        /// Mirrors the source's flags and copies only flagged values; the flag assignments keep an
        /// unflagged source field unflagged.
        /// </summary>
        public GetHeatIdByRaceNumberArgs DeepCopy()
        {
          var other = new GetHeatIdByRaceNumberArgs();
          if (__isset.sessionId)
          {
            other.SessionId = this.SessionId;
          }
          other.__isset.sessionId = this.__isset.sessionId;
          if (__isset.raceNumber)
          {
            other.RaceNumber = this.RaceNumber;
          }
          other.__isset.raceNumber = this.__isset.raceNumber;
          return other;
        }

        /// <summary>
        /// Both flag pairs must match, and the values are compared only for flagged fields.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is GetHeatIdByRaceNumberArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.sessionId == other.__isset.sessionId) && ((!__isset.sessionId) || (global::System.Object.Equals(SessionId, other.SessionId))))
            && ((__isset.raceNumber == other.__isset.raceNumber) && ((!__isset.raceNumber) || (global::System.Object.Equals(RaceNumber, other.RaceNumber))));
        }

        /// <summary>
        /// With SessionId 1 and RaceNumber 2 set: (157 * 397 + 1) * 397 + 2 = 62330 * 397 + 2 =
        /// 24745012.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.sessionId)
            {
              hashcode = (hashcode * 397) + SessionId.GetHashCode();
            }
            if (__isset.raceNumber)
            {
              hashcode = (hashcode * 397) + RaceNumber.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// For example, yields GetHeatIdByRaceNumber_args(SessionId: 1, RaceNumber: 2) when both
        /// are set, and GetHeatIdByRaceNumber_args() when neither is.
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("GetHeatIdByRaceNumber_args(");
          int tmp157 = 0;
          if (__isset.sessionId)
          {
            if(0 < tmp157++) { __sb.Append(", "); }
            __sb.Append("SessionId: ");
            SessionId.ToString(__sb);
          }
          if (__isset.raceNumber)
          {
            if(0 < tmp157++) { __sb.Append(", "); }
            __sb.Append("RaceNumber: ");
            RaceNumber.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class GetHeatIdByRaceNumberResult : global::Thrift.Protocol.TBase
      {
        /// <summary>
        /// Holds the heat id returned for a race number, valid only while __isset.success is true.
        /// </summary>
        private int _success;

        public Isset __isset;
        public struct Isset
        {
          public bool success;
        }

        public GetHeatIdByRaceNumberResult()
        {
        }

        public int Success
        {
          get
          {
            return _success;
          }
          set
          {
            __isset.success = true;
            this._success = value;
          }
        }

        /// <summary>
        /// Reads field 0 as the i32 return value through Success; other ids or types are skipped
        /// and leave the flag clear.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            global::Thrift.Protocol.Entities.TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop)
              {
                break;
              }

              switch (field.ID)
              {
                case 0:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    Success = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                default:
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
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
        /// Writes field 0 only when flagged, so an empty struct signals that no value was set.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("GetHeatIdByRaceNumber_result");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);

            var field = new global::Thrift.Protocol.Entities.TField();

            if (this.__isset.success)
            {
              field.Name = "Success";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 0;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(Success, cancellationToken);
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
        /// Copies the value and the flag, so the copy compares equal to the source under Equals.
        /// </summary>
        public GetHeatIdByRaceNumberResult DeepCopy()
        {
          var other = new GetHeatIdByRaceNumberResult();
          if (__isset.success)
          {
            other.Success = this.Success;
          }
          other.__isset.success = this.__isset.success;
          return other;
        }

        public override bool Equals(object that)
        {
          if (!(that is GetHeatIdByRaceNumberResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.success == other.__isset.success) && ((!__isset.success) || (global::System.Object.Equals(Success, other.Success))));
        }

        /// <summary>
        /// Seed 157, plus Success after scaling by 397 when flagged; unflagged results all hash to
        /// 157.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.success)
            {
              hashcode = (hashcode * 397) + Success.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints the flagged return value or an empty pair of parentheses.
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("GetHeatIdByRaceNumber_result(");
          int tmp154 = 0;
          if (__isset.success)
          {
            if(0 < tmp154++) { __sb.Append(", "); }
            __sb.Append("Success: ");
            Success.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class GetHeatsForEventArgs  : global::Thrift.Protocol.TBase
      {

        /// <summary>
        /// The event whose heats are requested; it goes on the wire only after EventId has been
        /// assigned.
        /// </summary>
        private int _eventId;

        public Isset __isset;
        public struct Isset
        {
          public bool eventId;
        }

        public GetHeatsForEventArgs()
        {
        }

        public int EventId
        {
          get
          {
            return _eventId;
          }
          set
          {
            __isset.eventId = true;
            this._eventId = value;
          }
        }

        /// <summary>
        /// Accepts id 1 as an i32 event id and skips everything else; EventId is flagged only if
        /// that field arrived with the right type.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          iprot.IncrementRecursionDepth();
          try
          {
            global::Thrift.Protocol.Entities.TField field;
            await iprot.ReadStructBeginAsync(cancellationToken);
            while (true)
            {
              field = await iprot.ReadFieldBeginAsync(cancellationToken);
              if (field.Type == global::Thrift.Protocol.Entities.TType.Stop)
              {
                break;
              }

              switch (field.ID)
              {
                case 1:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.I32)
                  {
                    EventId = await iprot.ReadI32Async(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
                  }
                  break;
                default:
                  await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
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
        /// Emits eventId as field 1 when flagged; an args struct whose EventId was never set goes
        /// out empty.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("GetHeatsForEvent_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var field = new global::Thrift.Protocol.Entities.TField();
            if (__isset.eventId)
            {
              field.Name = "eventId";
              field.Type = global::Thrift.Protocol.Entities.TType.I32;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteI32Async(EventId, cancellationToken);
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
        /// Copies EventId and its flag; an unflagged source yields an unflagged copy with EventId
        /// 0.
        /// </summary>
        public GetHeatsForEventArgs DeepCopy()
        {
          var other = new GetHeatsForEventArgs();
          if (__isset.eventId)
          {
            other.EventId = this.EventId;
          }
          other.__isset.eventId = this.__isset.eventId;
          return other;
        }

        public override bool Equals(object that)
        {
          if (!(that is GetHeatsForEventArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.eventId == other.__isset.eventId) && ((!__isset.eventId) || (global::System.Object.Equals(EventId, other.EventId))));
        }

        /// <summary>
        /// With EventId 3 flagged, the hash is 157 * 397 + 3 = 62332; unflagged, it is the seed
        /// 157.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if (__isset.eventId)
            {
              hashcode = (hashcode * 397) + EventId.GetHashCode();
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Prints GetHeatsForEvent_args(EventId: n) when flagged, otherwise
        /// GetHeatsForEvent_args().
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("GetHeatsForEvent_args(");
          int tmp155 = 0;
          if (__isset.eventId)
          {
            if(0 < tmp155++) { __sb.Append(", "); }
            __sb.Append("EventId: ");
            EventId.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class GetHeatsForEventResult : global::Thrift.Protocol.TBase
      {
        /// <summary>
        /// The returned list of heats; it can be null, and the list object is stored as given, so
        /// later changes through the same reference show up here.
        /// </summary>
        private System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> _success;

        public Isset __isset;
        public struct Isset
        {
          public bool success;
        }

        public GetHeatsForEventResult()
        {
        }

        /// <summary>
        /// Assigning through this property is what marks the list as present; reading it never
        /// changes the flag.
        /// </summary>
        public System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> Success
        {
          get
          {
            return _success;
          }
          set
          {
            // The flag is raised even when null is assigned, so a present-but-null list differs
            // from an unset one as far as the flag goes.
            __isset.success = true;
            this._success = value;
          }
        }
      }

    }
  }
}
