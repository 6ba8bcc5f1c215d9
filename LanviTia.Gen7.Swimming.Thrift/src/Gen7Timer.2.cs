/*
 * Client-side calls to a timer service over Apache Thrift, each method sending one request and
 * then waiting for its reply on the client's shared input and output protocols. Every method
 * writes a Call message named after the operation with the current SeqId, serializes an args
 * struct holding its parameters, ends the message and flushes the transport, then reads the reply
 * from InputProtocol. A reply of type Exception is decoded into a TApplicationException and
 * thrown; otherwise a result struct is read and its success field is returned, or a MissingResult
 * TApplicationException is thrown when that field was not set. A reply is tied to its request only
 * by being the next message read from the shared input, so each call must finish before the next
 * one starts on the same client.
 */
namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer
  {
    public partial class Client
    {
        /// <summary>
        /// Asks for the teams of the meet given by meetId and returns the list from the reply's
        /// success field; meetId is copied into GetTeamsArgs unchanged, with no range check on this
        /// side.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftTeam>> GetTeamsAsync(int meetId, global::System.Threading.CancellationToken cancellationToken = default)
        {
          // The message name is the operation name the server dispatches on, so it must match the
          // service method exactly; SeqId is read as it stands when the call begins.
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetTeams", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetTeamsArgs();
          args.MeetId = meetId;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          // Flushing pushes the buffered request out before the method waits on the reply; without
          // it the read below could wait for an answer to a request that was never sent.
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          // Only the message type is inspected below; the reply's name and sequence id are read
          // but not compared with the request.
          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            // The end of the exception message is consumed before throwing, so the input protocol
            // is left at a message boundary for whatever call comes next.
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetTeamsResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          // The flag, not the value, decides the outcome: an empty list sent by the server is
          // returned as an empty list, while a reply whose result struct has no success field
          // falls through to the throw below.
          if (result.__isset.success)
          {
            return result.Success;
          }
          // MissingResult covers a well-formed reply that carried no success field, for example a
          // result struct sent with no fields at all.
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetTeams failed: unknown result");
        }

        /// <summary>
        /// Sends an empty argument struct and returns the long the timer reports; this method does
        /// not convert or interpret the value.
        /// </summary>
        public async global::System.Threading.Tasks.Task<long> GetTimeOfDayAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetTimeOfDay", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetTimeOfDayArgs();
          // The call body is always a struct, so an args struct with no fields is still written to
          // frame the request.
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetTimeOfDayResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          // A reported value of 0 is returned as is when the flag is set; only an unset field
          // leads to the exception.
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetTimeOfDay failed: unknown result");
        }

        /// <summary>
        /// Returns the serial number string from the reply without trimming or checking it.
        /// </summary>
        public async global::System.Threading.Tasks.Task<string> GetTimerSerialNumberAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetTimerSerialNumber", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetTimerSerialNumberArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetTimerSerialNumberResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          // An empty string with the flag set is a valid answer and is returned, not treated as
          // missing.
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetTimerSerialNumber failed: unknown result");
        }

        /// <summary>
        /// Returns the list of doubles from the reply; the number of entries and what each position
        /// means come from the server, and nothing here checks the count.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<double>> GetTimerVoltagesAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetTimerVoltages", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetTimerVoltagesArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetTimerVoltagesResult();
          // ReadAsync fills the result struct from the reply and marks success as set only when
          // that field was present in the data.
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetTimerVoltages failed: unknown result");
        }

        /// <summary>
        /// Fetches a list of ints with no arguments; the values are handed back as read, without
        /// being counted or interpreted here.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<int>> GetTimingBusIntegrityResultsAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetTimingBusIntegrityResults", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetTimingBusIntegrityResultsArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetTimingBusIntegrityResultsResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetTimingBusIntegrityResults failed: unknown result");
        }

        /// <summary>
        /// Returns the ThriftSwimmingSettings object that ReadAsync built from the reply; the
        /// caller receives that instance directly.
        /// </summary>
        public async global::System.Threading.Tasks.Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings> GetUserDefaultsAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetUserDefaults", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetUserDefaultsArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          // An Exception message carries a TApplicationException in place of a result struct, so
          // on this path the result struct is never read.
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetUserDefaultsResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetUserDefaults failed: unknown result");
        }

        /// <summary>
        /// Returns the list of ThriftVersionMismatch entries; an empty list with the flag set means
        /// the server sent a list with no entries, which is not the MissingResult case.
        /// </summary>
        public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftVersionMismatch>> GetVersionMismatchesAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetVersionMismatches", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.GetVersionMismatchesArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.GetVersionMismatchesResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetVersionMismatches failed: unknown result");
        }

        /// <summary>
        /// Sends the inDebugMode flag in HeartBeatArgs and returns the boolean from the reply.
        /// </summary>
        public async global::System.Threading.Tasks.Task<bool> HeartBeatAsync(bool inDebugMode, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("HeartBeat", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.HeartBeatArgs();
          args.InDebugMode = inDebugMode;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.HeartBeatResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          // A false reply with the flag set returns false; the exception is thrown only for a
          // reply that carried no value at all, so callers must handle the two outcomes
          // separately.
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "HeartBeat failed: unknown result");
        }

        /// <summary>
        /// Takes no arguments and returns the server's boolean answer; false is a normal answer,
        /// not an error.
        /// </summary>
        public async global::System.Threading.Tasks.Task<bool> IsLatestLogReadyAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("IsLatestLogReady", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.IsLatestLogReadyArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.IsLatestLogReadyResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "IsLatestLogReady failed: unknown result");
        }

        /// <summary>
        /// Same shape as IsLatestLogReadyAsync with a different operation name and result struct;
        /// false is returned, not thrown.
        /// </summary>
        public async global::System.Threading.Tasks.Task<bool> IsStartupDiagnosticsZipReadyAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("IsStartupDiagnosticsZipReady", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.IsStartupDiagnosticsZipReadyArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.IsStartupDiagnosticsZipReadyResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "IsStartupDiagnosticsZipReady failed: unknown result");
        }

        /// <summary>
        /// Sends the course id as an sbyte, so only values from -128 to 127 can be passed, and
        /// produces no value.
        /// </summary>
        public async global::System.Threading.Tasks.Task ManualStartAsync(sbyte courseId, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ManualStart", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.ManualStartArgs();
          args.CourseId = courseId;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          // A failure on the server still arrives here as an Exception message and is thrown, so
          // awaiting the task is how a caller learns the call failed.
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          // The result struct is still read so the whole reply is consumed and the input is left
          // at the next message; with no value to return there is no __isset check and no
          // MissingResult exception.
          var result = new InternalStructs.ManualStartResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
        }

        /// <summary>
        /// Sends a workout id together with a ThriftPaceClockWorkoutGroup and returns the int from
        /// the reply's success field.
        /// </summary>
        public async global::System.Threading.Tasks.Task<int> PCAddGroupAsync(int workoutId, LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup groupData, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCAddGroup", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCAddGroupArgs();
          args.WorkoutId = workoutId;
          // Both fields are set on the args struct before WriteAsync, which serializes them as
          // part of one request.
          args.GroupData = groupData;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCAddGroupResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCAddGroup failed: unknown result");
        }

        /// <summary>
        /// Sends a group id alone and returns the boolean reply; unlike PCDeleteGroupAsync and
        /// PCGetGroupAsync, no workout id is sent.
        /// </summary>
        public async global::System.Threading.Tasks.Task<bool> PCAdvanceSetAsync(int groupId, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCAdvanceSet", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCAdvanceSetArgs();
          args.GroupId = groupId;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCAdvanceSetResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCAdvanceSet failed: unknown result");
        }

        /// <summary>
        /// Sends a description and a workoutDate as a long and returns the int from the reply; the
        /// date is passed through unconverted, so its encoding must match what the server expects.
        /// </summary>
        public async global::System.Threading.Tasks.Task<int> PCCreateNewWorkoutAsync(string description, long workoutDate, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCCreateNewWorkout", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCCreateNewWorkoutArgs();
          args.Description = description;
          args.WorkoutDate = workoutDate;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCCreateNewWorkoutResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCCreateNewWorkout failed: unknown result");
        }

        /// <summary>
        /// Identifies a group by both workoutId and groupId and returns the server's boolean; a
        /// false reply is returned rather than thrown.
        /// </summary>
        public async global::System.Threading.Tasks.Task<bool> PCDeleteGroupAsync(int workoutId, int groupId, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCDeleteGroup", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCDeleteGroupArgs();
          args.WorkoutId = workoutId;
          args.GroupId = groupId;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCDeleteGroupResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCDeleteGroup failed: unknown result");
        }

        /// <summary>
        /// Sends only workoutId and returns the boolean reply.
        /// </summary>
        public async global::System.Threading.Tasks.Task<bool> PCDeleteWorkoutAsync(int workoutId, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCDeleteWorkout", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCDeleteWorkoutArgs();
          args.WorkoutId = workoutId;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCDeleteWorkoutResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCDeleteWorkout failed: unknown result");
        }

        /// <summary>
        /// Takes no arguments and returns the int from the reply; since the success flag decides,
        /// any int, including 0 or a negative number, is passed back as the answer.
        /// </summary>
        public async global::System.Threading.Tasks.Task<int> PCGetCurrentWorkoutIdAsync(global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCGetCurrentWorkoutId", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCGetCurrentWorkoutIdArgs();
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCGetCurrentWorkoutIdResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCGetCurrentWorkoutId failed: unknown result");
        }

        /// <summary>
        /// Fetches the ThriftPaceClockWorkoutGroup addressed by workoutId and groupId, the same
        /// pair PCDeleteGroupAsync takes, and returns the object read from the reply.
        /// </summary>
        public async global::System.Threading.Tasks.Task<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> PCGetGroupAsync(int workoutId, int groupId, global::System.Threading.CancellationToken cancellationToken = default)
        {
          await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("PCGetGroup", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
          var args = new InternalStructs.PCGetGroupArgs();
          args.WorkoutId = workoutId;
          args.GroupId = groupId;
          await args.WriteAsync(OutputProtocol, cancellationToken);
          await OutputProtocol.WriteMessageEndAsync(cancellationToken);
          await OutputProtocol.Transport.FlushAsync(cancellationToken);

          var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
          if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception)
          {
            var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
            await InputProtocol.ReadMessageEndAsync(cancellationToken);
            throw x;
          }

          var result = new InternalStructs.PCGetGroupResult();
          await result.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          // If the result struct has no success field, the call throws MissingResult below instead
          // of returning null.
          if (result.__isset.success)
          {
            return result.Success;
          }
          throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "PCGetGroup failed: unknown result");
        }
    }
  }
}
