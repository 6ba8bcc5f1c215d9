/*
 * Holds the request and reply messages for four remote calls: PostByLane, SetTeamScores,
 * ShowDefsOnScoreboard and TestBeeper. Each argument type keeps its values in private fields and
 * marks each assigned value in a public Isset flag struct; the property setters raise these flags.
 * WriteAsync sends only flagged fields; ReadAsync raises a flag for each field it accepts.
 * DeepCopy, Equals, GetHashCode and ToString all look at the flags first, so an unflagged value
 * counts as absent whatever its stored content. The Result types carry no fields: they write an
 * empty struct and skip anything they read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Thrift.Protocol;

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer
  {
    #region Internal Structs

    public partial class InternalStructs
    {
      #region Args, Results

      public partial class PostByLaneArgs : TBase, TUnionBase
      {
        /// <summary>
        /// One flag per field, set to true by the matching property setter. Every shown member of
        /// this class tests these flags before touching a value, so a field whose flag is false is
        /// treated as missing even if its stored value is non-default.
        /// </summary>
        public struct Isset
        {
          public bool courseId;
          public bool raceId;
        }

        /// <summary>
        /// Copies a value only when its flag is set, then copies the flag itself. The copy's flags
        /// therefore always match the source's, including the unflagged case, where the copy keeps
        /// the type's default value.
        /// </summary>
        public PostByLaneArgs DeepCopy()
        {
          var tmp13 = new PostByLaneArgs();
          if(__isset.courseId)
            tmp13.CourseId = CourseId;
          tmp13.__isset.courseId = this.__isset.courseId;
          if(__isset.raceId)
            tmp13.RaceId = RaceId;
          tmp13.__isset.raceId = this.__isset.raceId;
          return tmp13;
        }

        /// <summary>
        /// Instances of another type or null give false. The same reference gives true at once,
        /// without any field checks.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is PostByLaneArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          // For each field, both flags must agree; values are compared only when the flag is set.
          // Two instances that both leave courseId unflagged are equal on that field even if their
          // stored values differ.
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (global::System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.raceId == other.__isset.raceId) && ((!__isset.raceId) || (global::System.Object.Equals(RaceId, other.RaceId))));
        }

        /// <summary>
        /// Only flagged fields are mixed in, which keeps the hash consistent with Equals. With
        /// nothing flagged the result is 157. With one flagged field of hash h it is 157 * 397 + h
        /// = 62329 + h. Overflow wraps silently inside the unchecked block.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if(__isset.courseId)
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            if(__isset.raceId)
              hashcode = (hashcode * 397) + RaceId.GetHashCode();
          }
          return hashcode;
        }

        /// <summary>
        /// Lists only flagged fields, in declaration order, between "PostByLane_args(" and ")".
        /// With no field flagged the text is "PostByLane_args()".
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("PostByLane_args(");
          // Counts the fields already written, so that a separator goes before every field except
          // the first.
          int tmp14 = 0;
          if(__isset.courseId)
          {
            // The first field sees 0 < 0, which is false, so no separator is written, and the
            // counter moves to 1. Any later field sees 0 < 1 and writes ", " before its name.
            if(0 < tmp14++) { __sb.Append(", "); }
            __sb.Append("CourseId: ");
            // Appends the value's text directly into the shared builder rather than building a
            // separate string.
            CourseId.ToString(__sb);
          }
          if(__isset.raceId)
          {
            if(0 < tmp14++) { __sb.Append(", "); }
            __sb.Append("RaceId: ");
            RaceId.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class PostByLaneResult : TBase, TUnionBase
      {

        /// <summary>
        /// Nothing to initialise, because the reply carries no values.
        /// </summary>
        public PostByLaneResult()
        {
        }

        /// <summary>
        /// Consumes one struct from the protocol and keeps nothing from it. Every field before the
        /// Stop marker is skipped by its wire type, so the stream ends up positioned just after
        /// this struct.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          // Raises the protocol's nesting counter. The decrement sits in the finally block, so the
          // counter stays balanced even when a read throws or is cancelled.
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
              // This switch has no cases for specific IDs, so every field ID falls to the skip
              // branch.
              switch (field.ID)
              {
                default: 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  break;
              }

              // Runs after each field, including skipped ones, so that field boundaries stay
              // paired for protocols that track them.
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
        /// Writes an empty struct: the struct header, the Stop marker, then the struct end. A
        /// reader on the other side sees zero fields.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)        {
          oprot.IncrementRecursionDepth();
          try
          {
            // This name is passed to WriteStructBeginAsync, and the protocol decides whether it is
            // written to the wire.
            var struc = new global::Thrift.Protocol.Entities.TStruct("PostByLane_result");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);

            // The Stop marker is what ends the reader's while loop. Without it, the reader would
            // treat the following bytes as another field header.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// A new empty instance is a full copy, because there is no state to carry over.
        /// </summary>
        public PostByLaneResult DeepCopy()
        {
          var other15 = new PostByLaneResult();
          return other15;
        }

        /// <summary>
        /// Any two instances of this type compare equal, because there are no fields to differ.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is PostByLaneResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// Always 157, matching the rule that all instances are equal.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        /// <summary>
        /// Always yields "PostByLane_result()".
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("PostByLane_result(");
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class SetTeamScoresArgs : TBase, TUnionBase
      {
        /// <summary>
        /// Backing fields for the five properties. Each value is meaningful only while its flag in
        /// __isset is true.
        /// </summary>
        private sbyte _courseId;
        private double _score1;
        private double _score2;
        private double _score3;
        private double _score4;

        /// <summary>
        /// A public struct field, so flags can be read or changed directly. Raising a flag by hand
        /// without assigning a value makes WriteAsync send the backing field's default, such as 0
        /// for a score.
        /// </summary>
        public Isset __isset;
        /// <summary>
        /// Flags are listed with the scores first and courseId last, the same order in which
        /// WriteAsync, DeepCopy, Equals, GetHashCode and ToString handle the fields.
        /// </summary>
        public struct Isset
        {
          public bool score1;
          public bool score2;
          public bool score3;
          public bool score4;
          public bool courseId;
        }

        public SetTeamScoresArgs()
        {
        }

        /// <summary>
        /// A signed byte, so the range is -128 to 127. This matches the Thrift Byte wire type read
        /// by ReadByteAsync. Assigning any value, including 0, raises the flag.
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
            this._courseId = value;
          }
        }

        /// <summary>
        /// Score1 through Score4 follow one pattern: the getter returns the backing double, and the
        /// setter stores the value and raises its flag. NaN and infinities are stored like any
        /// other double.
        /// </summary>
        public double Score1
        {
          get
          {
            return _score1;
          }
          set
          {
            __isset.score1 = true;
            this._score1 = value;
          }
        }

        public double Score2
        {
          get
          {
            return _score2;
          }
          set
          {
            __isset.score2 = true;
            this._score2 = value;
          }
        }

        public double Score3
        {
          get
          {
            return _score3;
          }
          set
          {
            __isset.score3 = true;
            this._score3 = value;
          }
        }

        public double Score4
        {
          get
          {
            return _score4;
          }
          set
          {
            __isset.score4 = true;
            this._score4 = value;
          }
        }

        /// <summary>
        /// Reads fields until Stop. IDs 1–4 are taken as doubles and ID 5 as a signed byte. Flags
        /// that were already set are never cleared here, so reading into a used instance keeps
        /// earlier values for fields the stream leaves out.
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

              // Each case checks the wire type before reading. A field whose ID is known but whose
              // type is wrong is skipped whole, so its value and flag are left as they were.
              switch (field.ID)
              {
                // Wire ID 1 carries score1, and the Double type check guards the read.
                case 1:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Double)
                  {
                    Score1 = await iprot.ReadDoubleAsync(cancellationToken);
                  }
                  else
                  {
                    // Skipping by the declared wire type consumes exactly that field's bytes and
                    // keeps the stream aligned for the next field header.
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                case 2:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Double)
                  {
                    Score2 = await iprot.ReadDoubleAsync(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                case 3:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Double)
                  {
                    Score3 = await iprot.ReadDoubleAsync(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                case 4:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Double)
                  {
                    Score4 = await iprot.ReadDoubleAsync(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                // courseId is declared first in the class but travels as wire ID 5. A sender that
                // writes it under ID 1 would have it rejected by the Double check and skipped.
                case 5:
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Byte)
                  {
                    CourseId = await iprot.ReadByteAsync(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                // IDs outside 1–5 are skipped, so a sender with extra fields can still be read.
                default: 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  break;
              }

              // Closes each field, accepted or skipped, before the next header is read.
              await iprot.ReadFieldEndAsync(cancellationToken);
            }

            await iprot.ReadStructEndAsync(cancellationToken);
          }
          finally
          {
            // Paired with the increment at the top of ReadAsync, so nesting depth is restored on
            // every exit path.
            iprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// Writes the struct header, then each flagged field in ascending ID order (1–4 for the
        /// scores, 5 for courseId), then Stop and the struct end. Unflagged fields are left out
        /// entirely rather than sent as zero.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("SetTeamScores_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            // One TField instance is reused for all fields. Each block overwrites Name, Type and
            // ID before WriteFieldBeginAsync, so no value carries over from one field to the next.
            var field = new global::Thrift.Protocol.Entities.TField();
            if (__isset.score1) {
              field.Name = "score1";
              field.Type = global::Thrift.Protocol.Entities.TType.Double;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              // Each score is sent as a full double with no rounding, so the reader's
              // ReadDoubleAsync gets back the same value.
              await oprot.WriteDoubleAsync(Score1, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.score2) {
              field.Name = "score2";
              field.Type = global::Thrift.Protocol.Entities.TType.Double;
              field.ID = 2;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteDoubleAsync(Score2, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.score3) {
              field.Name = "score3";
              field.Type = global::Thrift.Protocol.Entities.TType.Double;
              field.ID = 3;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteDoubleAsync(Score3, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            if (__isset.score4) {
              field.Name = "score4";
              field.Type = global::Thrift.Protocol.Entities.TType.Double;
              field.ID = 4;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteDoubleAsync(Score4, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // courseId is sent last under ID 5 with the Byte type, matching case 5 in ReadAsync.
            if (__isset.courseId) {
              field.Name = "courseId";
              field.Type = global::Thrift.Protocol.Entities.TType.Byte;
              field.ID = 5;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // The Stop marker ends the field list. ReadAsync relies on it to leave its loop.
            await oprot.WriteFieldStopAsync(cancellationToken);
            await oprot.WriteStructEndAsync(cancellationToken);
          }
          finally
          {
            oprot.DecrementRecursionDepth();
          }
        }

        /// <summary>
        /// All five fields are value types, so the copy shares no storage with the source. Each
        /// flag is copied even when false, so unset fields stay unset.
        /// </summary>
        public SetTeamScoresArgs DeepCopy()
        {
          var tmp16 = new SetTeamScoresArgs();
          if(__isset.score1)
            tmp16.Score1 = Score1;
          tmp16.__isset.score1 = this.__isset.score1;
          if(__isset.score2)
            tmp16.Score2 = Score2;
          tmp16.__isset.score2 = this.__isset.score2;
          if(__isset.score3)
            tmp16.Score3 = Score3;
          tmp16.__isset.score3 = this.__isset.score3;
          if(__isset.score4)
            tmp16.Score4 = Score4;
          tmp16.__isset.score4 = this.__isset.score4;
          if(__isset.courseId)
            tmp16.CourseId = CourseId;
          tmp16.__isset.courseId = this.__isset.courseId;
          return tmp16;
        }

        /// <summary>
        /// Equal when every field has matching flags and, where flagged, equal values. The doubles
        /// are compared through Object.Equals, which uses Double.Equals: NaN equals NaN, and 0.0
        /// equals -0.0.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetTeamScoresArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.score1 == other.__isset.score1) && ((!__isset.score1) || (global::System.Object.Equals(Score1, other.Score1))))
            && ((__isset.score2 == other.__isset.score2) && ((!__isset.score2) || (global::System.Object.Equals(Score2, other.Score2))))
            && ((__isset.score3 == other.__isset.score3) && ((!__isset.score3) || (global::System.Object.Equals(Score3, other.Score3))))
            && ((__isset.score4 == other.__isset.score4) && ((!__isset.score4) || (global::System.Object.Equals(Score4, other.Score4))))
            && ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (global::System.Object.Equals(CourseId, other.CourseId))));
        }

        /// <summary>
        /// Folds in the flagged fields in a fixed order, so the same set of values always gives the
        /// same hash. Example: with only score1 (hash h1) and courseId (hash hc) flagged, the
        /// result is (62329 + h1) * 397 + hc, wrapping on overflow.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if(__isset.score1)
              hashcode = (hashcode * 397) + Score1.GetHashCode();
            if(__isset.score2)
              hashcode = (hashcode * 397) + Score2.GetHashCode();
            if(__isset.score3)
              hashcode = (hashcode * 397) + Score3.GetHashCode();
            if(__isset.score4)
              hashcode = (hashcode * 397) + Score4.GetHashCode();
            if(__isset.courseId)
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
          }
          return hashcode;
        }

        /// <summary>
        /// Lists flagged fields as "Name: value" pairs joined by ", ". With score2 and courseId
        /// flagged, the text has the form "SetTeamScores_args(Score2: …, CourseId: …)".
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("SetTeamScores_args(");
          // Separator counter: no comma before the first field written, and one before each field
          // after it.
          int tmp17 = 0;
          if(__isset.score1)
          {
            if(0 < tmp17++) { __sb.Append(", "); }
            __sb.Append("Score1: ");
            Score1.ToString(__sb);
          }
          if(__isset.score2)
          {
            if(0 < tmp17++) { __sb.Append(", "); }
            __sb.Append("Score2: ");
            Score2.ToString(__sb);
          }
          if(__isset.score3)
          {
            if(0 < tmp17++) { __sb.Append(", "); }
            __sb.Append("Score3: ");
            Score3.ToString(__sb);
          }
          if(__isset.score4)
          {
            if(0 < tmp17++) { __sb.Append(", "); }
            __sb.Append("Score4: ");
            Score4.ToString(__sb);
          }
          if(__isset.courseId)
          {
            if(0 < tmp17++) { __sb.Append(", "); }
            __sb.Append("CourseId: ");
            CourseId.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class SetTeamScoresResult : TBase, TUnionBase
      {

        /// <summary>
        /// The reply has no fields, so the constructor sets nothing.
        /// </summary>
        public SetTeamScoresResult()
        {
        }

        /// <summary>
        /// Reads and discards one struct. Any field sent before Stop is skipped by its wire type,
        /// so unknown content cannot break alignment.
        /// </summary>
        public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, global::System.Threading.CancellationToken cancellationToken)
        {
          // The counter is raised here and lowered in the finally block, so an exception cannot
          // leave it raised.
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
                default: 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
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
        /// Emits only the struct frame and the Stop marker, which is the whole encoding of a
        /// field-less reply.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("SetTeamScores_result");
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
        /// Returns a new empty instance, because there is nothing to copy.
        /// </summary>
        public SetTeamScoresResult DeepCopy()
        {
          var other18 = new SetTeamScoresResult();
          return other18;
        }

        /// <summary>
        /// Any non-null SetTeamScoresResult equals any other.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is SetTeamScoresResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// The constant 157 matches the rule that all instances are equal.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        /// <summary>
        /// Always "SetTeamScores_result()".
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("SetTeamScores_result(");
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class ShowDefsOnScoreboardArgs : TBase, TUnionBase
      {
        /// <summary>
        /// _courseId is valid only when flagged. _mappings holds whatever list reference was
        /// assigned, and may be null even while flagged.
        /// </summary>
        private sbyte _courseId;
        private List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> _mappings;

        /// <summary>
        /// Flags for courseId and mappings. These gate writing, copying, comparison, hashing and
        /// text output.
        /// </summary>
        public Isset __isset;
        public struct Isset
        {
          public bool courseId;
          public bool mappings;
        }

        public ShowDefsOnScoreboardArgs()
        {
        }

        /// <summary>
        /// Same signed-byte rule as the other course fields: -128 to 127, and assignment raises the
        /// flag.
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
            this._courseId = value;
          }
        }

        /// <summary>
        /// The setter stores the caller's list reference itself, so later changes to that list show
        /// through this property. Assigning null still raises the flag.
        /// </summary>
        public List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> Mappings
        {
          get
          {
            return _mappings;
          }
          set
          {
            __isset.mappings = true;
            this._mappings = value;
          }
        }

        /// <summary>
        /// ID 1 is read as a signed byte and ID 2 as a list of mapping structs. Wrong types and
        /// unknown IDs are skipped.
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
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Byte)
                  {
                    CourseId = await iprot.ReadByteAsync(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                case 2:
                  // Only a List-typed field 2 is decoded. Any other type under ID 2 is skipped
                  // whole.
                  if (field.Type == global::Thrift.Protocol.Entities.TType.List)
                  {
                    {
                      // The list header supplies the element count that drives the loop below.
                      var _list19 = await iprot.ReadListBeginAsync(cancellationToken);
                      // Replaces any earlier list with a new one sized to the count and raises the
                      // flag. An empty list on the wire still gives a flagged, non-null, empty
                      // list.
                      Mappings = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping>(_list19.Count);
                      for(int _i20 = 0; _i20 < _list19.Count; ++_i20)
                      {
                        // Each of the Count elements is built new and filled by its own ReadAsync,
                        // which nests one level deeper in the protocol's recursion counter.
                        LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping _elem21 = new LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping();
                        await _elem21.ReadAsync(iprot, cancellationToken);
                        Mappings.Add(_elem21);
                      }
                      // Closes the list before the field end is read in the enclosing loop.
                      await iprot.ReadListEndAsync(cancellationToken);
                    }
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                default: 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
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
        /// Writes courseId as ID 1 when flagged and the mappings list as ID 2 when flagged and
        /// non-null, then Stop and the struct end.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("ShowDefsOnScoreboard_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var field = new global::Thrift.Protocol.Entities.TField();
            if (__isset.courseId) {
              field.Name = "courseId";
              field.Type = global::Thrift.Protocol.Entities.TType.Byte;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteByteAsync(CourseId, cancellationToken);
              await oprot.WriteFieldEndAsync(cancellationToken);
            }
            // Both conditions are needed: a flagged null list is left out of the output entirely
            // instead of being written as an empty list.
            if (Mappings != null && __isset.mappings) {
              field.Name = "mappings";
              field.Type = global::Thrift.Protocol.Entities.TType.List;
              field.ID = 2;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              {
                // The list header states the element type as Struct and the count from
                // Mappings.Count, and exactly that many elements follow. The reader uses this
                // count to know how many structs to read.
                await oprot.WriteListBeginAsync(new global::Thrift.Protocol.Entities.TList(global::Thrift.Protocol.Entities.TType.Struct, Mappings.Count), cancellationToken);
                foreach (LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping _iter22 in Mappings)
                {
                  // Each mapping writes itself in full, including its own struct begin, fields and
                  // Stop.
                  await _iter22.WriteAsync(oprot, cancellationToken);
                }
                await oprot.WriteListEndAsync(cancellationToken);
              }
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
        /// courseId is copied as a value. The list goes through Gen7TimerExtensions.DeepCopy only
        /// when it is flagged and non-null. Since the flag is copied anyway, a flagged null source
        /// gives a flagged null copy.
        /// </summary>
        public ShowDefsOnScoreboardArgs DeepCopy()
        {
          var tmp23 = new ShowDefsOnScoreboardArgs();
          if(__isset.courseId)
            tmp23.CourseId = CourseId;
          tmp23.__isset.courseId = this.__isset.courseId;
          if((Mappings != null) && __isset.mappings)
          {
            tmp23.Mappings = Gen7TimerExtensions.DeepCopy(Mappings);
          }
          tmp23.__isset.mappings = this.__isset.mappings;
          return tmp23;
        }

        /// <summary>
        /// courseId must match as in the other types. When both mapping flags are set, the lists
        /// are compared with TCollections.Equals rather than by reference.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is ShowDefsOnScoreboardArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.courseId == other.__isset.courseId) && ((!__isset.courseId) || (global::System.Object.Equals(CourseId, other.CourseId))))
            && ((__isset.mappings == other.__isset.mappings) && ((!__isset.mappings) || (global::Thrift.Collections.TCollections.Equals(Mappings, other.Mappings))));
        }

        /// <summary>
        /// The list's hash comes from TCollections.GetHashCode and is mixed in only when the list
        /// is flagged and non-null. A flagged null list therefore adds nothing, and the hash equals
        /// the one for courseId alone.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if(__isset.courseId)
              hashcode = (hashcode * 397) + CourseId.GetHashCode();
            if((Mappings != null) && __isset.mappings)
            {
              hashcode = (hashcode * 397) + global::Thrift.Collections.TCollections.GetHashCode(Mappings);
            }
          }
          return hashcode;
        }

        /// <summary>
        /// Writes "ShowDefsOnScoreboard_args(" followed by the flagged fields. Mappings appears
        /// only when it is also non-null.
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("ShowDefsOnScoreboard_args(");
          int tmp25 = 0;
          if(__isset.courseId)
          {
            if(0 < tmp25++) { __sb.Append(", "); }
            __sb.Append("CourseId: ");
            CourseId.ToString(__sb);
          }
          if((Mappings != null) && __isset.mappings)
          {
            if(0 < tmp25++) { __sb.Append(", "); }
            __sb.Append("Mappings: ");
            // Appends the list's text into the same builder, so a long list grows a single string
            // rather than many.
            Mappings.ToString(__sb);
          }
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class ShowDefsOnScoreboardResult : TBase, TUnionBase
      {

        /// <summary>
        /// No fields, so no initialisation is needed.
        /// </summary>
        public ShowDefsOnScoreboardResult()
        {
        }

        /// <summary>
        /// Reads one struct and discards every field in it. The struct boundaries are still
        /// consumed, so the caller's next read starts at the right place.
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
                default: 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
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
        /// Writes an empty struct made of the header, Stop and the struct end.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("ShowDefsOnScoreboard_result");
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
        /// A new instance is a complete copy of a field-less reply.
        /// </summary>
        public ShowDefsOnScoreboardResult DeepCopy()
        {
          var other26 = new ShowDefsOnScoreboardResult();
          return other26;
        }

        /// <summary>
        /// All instances of this type compare equal.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is ShowDefsOnScoreboardResult other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return true;
        }

        /// <summary>
        /// The constant 157 keeps equal instances hashing alike.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
          }
          return hashcode;
        }

        /// <summary>
        /// Always "ShowDefsOnScoreboard_result()".
        /// </summary>
        public override string ToString()
        {
          var __sb = new global::System.Text.StringBuilder("ShowDefsOnScoreboard_result(");
          __sb.Append(')');
          return __sb.ToString();
        }
      }


      public partial class TestBeeperArgs : TBase, TUnionBase
      {
        /// <summary>
        /// A signed byte holding the value for the single field. It is meaningful only while its
        /// flag is set.
        /// </summary>
        private sbyte _newVolume;

        /// <summary>
        /// A public flag struct. newVolume is its flag, raised by the NewVolume setter and by a
        /// successful read of field 1.
        /// </summary>
        public Isset __isset;

        public TestBeeperArgs()
        {
        }

        /// <summary>
        /// Range -128 to 127, matching the Thrift Byte wire type. Any assignment, including 0,
        /// marks the field as present.
        /// </summary>
        public sbyte NewVolume
        {
          get
          {
            return _newVolume;
          }
          set
          {
            __isset.newVolume = true;
            this._newVolume = value;
          }
        }

        /// <summary>
        /// Accepts only ID 1 with the Byte type. Everything else, including a wrongly typed ID 1,
        /// is skipped, and the earlier value is kept.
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
                  if (field.Type == global::Thrift.Protocol.Entities.TType.Byte)
                  {
                    NewVolume = await iprot.ReadByteAsync(cancellationToken);
                  }
                  else
                  {
                    await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
                  }
                  break;
                default: 
                await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, field.Type,cancellationToken);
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
        /// Sends newVolume as field 1 only when flagged. An unflagged instance is written as an
        /// empty struct containing just the Stop marker.
        /// </summary>
        public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)        {
          oprot.IncrementRecursionDepth();
          try
          {
            var struc = new global::Thrift.Protocol.Entities.TStruct("TestBeeper_args");
            await oprot.WriteStructBeginAsync(struc, cancellationToken);
            var field = new global::Thrift.Protocol.Entities.TField();
            if (__isset.newVolume) {
              field.Name = "newVolume";
              field.Type = global::Thrift.Protocol.Entities.TType.Byte;
              field.ID = 1;
              await oprot.WriteFieldBeginAsync(field, cancellationToken);
              await oprot.WriteByteAsync(NewVolume, cancellationToken);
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
        /// Copies the byte when flagged and always copies the flag, so the copy reports presence
        /// exactly as the source does.
        /// </summary>
        public TestBeeperArgs DeepCopy()
        {
          var tmp27 = new TestBeeperArgs();
          if(__isset.newVolume)
            tmp27.NewVolume = NewVolume;
          tmp27.__isset.newVolume = this.__isset.newVolume;
          return tmp27;
        }

        /// <summary>
        /// Equal when both flags agree and, if set, both volumes match. When neither is flagged,
        /// stored values are ignored.
        /// </summary>
        public override bool Equals(object that)
        {
          if (!(that is TestBeeperArgs other)) return false;
          if (ReferenceEquals(this, other)) return true;
          return ((__isset.newVolume == other.__isset.newVolume) && ((!__isset.newVolume) || (global::System.Object.Equals(NewVolume, other.NewVolume))));
        }

        /// <summary>
        /// With the flag clear the result is 157. With the flag set and the value hashing to h, it
        /// is 62329 + h.
        /// </summary>
        public override int GetHashCode() {
          int hashcode = 157;
          unchecked {
            if(__isset.newVolume)
              hashcode = (hashcode * 397) + NewVolume.GetHashCode();
          }
          return hashcode;
        }
      }

      #endregion
    }

    #endregion
  }
}
