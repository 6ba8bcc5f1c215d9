/*
 * Decodes incoming Thrift calls for fourteen Gen7Timer operations, passes their arguments to the
 * handler held in _iAsync, and encodes a reply or an exception message back to the caller. Every
 * method follows one sequence: read the argument struct and the message end from iprot, await the
 * handler, then write a Reply message carrying the result struct, or an Exception message if the
 * handler threw. The caller must already have read the message header, because these methods start
 * directly with the argument struct and receive seqid as a parameter. Three operations copy a
 * handler return value into result.Success, and the rest send a result with nothing assigned. Both
 * paths close and flush the message on oprot.
 */
#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE0007  // Use Implicit Type
#pragma warning disable IDE1006  // Naming rule violation: These words must not begin with lower case characters:... ok since this is auto-generated code

using System;
using System.Threading;
using System.Threading.Tasks;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Thrift.Processor;
using Microsoft.Extensions.Logging;
using Polly;

namespace LanviTia.Gen7.Swimming.Thrift
{
	public partial class Gen7Timer
	{

    public partial class AsyncProcessor : ITAsyncProcessor
    {
      /// <summary>
      /// Handles one SetRaceSettingsForTesting call. Every later method in this class repeats this
      /// template, so a change to error handling or message framing has to be made in each of them
      /// to keep replies consistent across operations.
      /// </summary>
      public async Task SetRaceSettingsForTesting_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetRaceSettingsForTestingArgs args = new Gen7Timer.InternalStructs.SetRaceSettingsForTestingArgs();
        // The argument read and the message end both sit outside the try block. A malformed or
        // truncated request therefore throws straight to the caller, and no reply of any kind is
        // written for it, instead of being turned into an InternalError response.
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        // The result struct exists before the handler runs. For this operation none of its fields
        // is assigned, so the Reply only tells the client that the handler finished without
        // throwing.
        Gen7Timer.InternalStructs.SetRaceSettingsForTestingResult result = new Gen7Timer.InternalStructs.SetRaceSettingsForTestingResult();
        try {
          // CourseId, NearEndStart and FarEndSplitsOn are passed positionally, so they must stay
          // in the order the handler declares. The same cancellationToken used for the protocol
          // I/O also reaches the handler.
          await _iAsync.SetRaceSettingsForTestingAsync(args.CourseId, args.NearEndStart, args.FarEndSplitsOn, cancellationToken);
          // The reply header repeats the operation name and echoes seqid so the client can pair
          // the reply with its pending request. Because it is written only after the handler
          // returns, a handler that throws never leaves a Reply header on the stream.
          await oprot.WriteMessageBeginAsync(new TMessage("SetRaceSettingsForTesting", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          // Transport failures are rethrown untouched. No exception reply is attempted on a
          // connection that has already failed, and the caller receives the original
          // TTransportException.
          throw;
        } catch (Exception ex) {
          // The text combines the runtime type of the processor, which may be a subclass, with the
          // exception message only. When a logger is present it also receives the full exception
          // object.
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            // When no logger was supplied, the failure is still recorded on standard error, but
            // only as the one-line message without the exception object.
            Console.Error.WriteLine(errorMessage);
          }
          // The client gets a fixed InternalError with a constant text instead of ex.Message, so
          // details of the handler's exception stay in the server log and are not sent over the
          // wire.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // This uses the same name and seqid as a normal reply but TMessageType.Exception. That
          // message type tells the client to decode a TApplicationException instead of the result
          // struct.
          await oprot.WriteMessageBeginAsync(new TMessage("SetRaceSettingsForTesting", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        // Both paths reach these two calls: they end whichever message was begun, Reply or
        // Exception. The flush then pushes buffered bytes through the transport so the response
        // actually leaves the server.
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Runs the same decode, dispatch and reply sequence for SetScoreboardDisplayMode, which
      /// carries two arguments, CourseId and State.
      /// </summary>
      public async Task SetScoreboardDisplayMode_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetScoreboardDisplayModeArgs args = new Gen7Timer.InternalStructs.SetScoreboardDisplayModeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        // Reading the message end closes the request frame on iprot before anything is written on
        // oprot, so the input and output streams stay in step.
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SetScoreboardDisplayModeResult result = new Gen7Timer.InternalStructs.SetScoreboardDisplayModeResult();
        try {
          // The handler returns nothing, so completing without an exception is the only outcome
          // the client can observe.
          await _iAsync.SetScoreboardDisplayModeAsync(args.CourseId, args.State, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetScoreboardDisplayMode", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetScoreboardDisplayMode", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetScoreboardSelfTestMode by passing CourseId and the SelfTestOn flag to the
      /// handler and replying with an unassigned result struct.
      /// </summary>
      public async Task SetScoreboardSelfTestMode_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetScoreboardSelfTestModeArgs args = new Gen7Timer.InternalStructs.SetScoreboardSelfTestModeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SetScoreboardSelfTestModeResult result = new Gen7Timer.InternalStructs.SetScoreboardSelfTestModeResult();
        try {
          // If the handler throws here, the catch below reports an InternalError under the
          // SetScoreboardSelfTestMode name with the same seqid as the request.
          await _iAsync.SetScoreboardSelfTestModeAsync(args.CourseId, args.SelfTestOn, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetScoreboardSelfTestMode", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetScoreboardSelfTestMode", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// SetSerialCourseConfig is the first of the three operations in this class that return a
      /// value. CourseId and CourseToUseId go to the handler, and its result travels back in
      /// result.Success.
      /// </summary>
      public async Task SetSerialCourseConfig_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetSerialCourseConfigArgs args = new Gen7Timer.InternalStructs.SetSerialCourseConfigArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SetSerialCourseConfigResult result = new Gen7Timer.InternalStructs.SetSerialCourseConfigResult();
        try {
          // Success is assigned before the reply header is written, so the value is included when
          // result is serialized. If the handler throws, Success is never set, and the Exception
          // path does not write result at all.
          result.Success =await _iAsync.SetSerialCourseConfigAsync(args.CourseId, args.CourseToUseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetSerialCourseConfig", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // The Exception message replaces the whole Reply, so on this path the client receives no
          // Success value, only the TApplicationException.
          await oprot.WriteMessageBeginAsync(new TMessage("SetSerialCourseConfig", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// SetTeamScores forwards five arguments: four scores and a course identifier.
      /// </summary>
      public async Task SetTeamScores_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetTeamScoresArgs args = new Gen7Timer.InternalStructs.SetTeamScoresArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SetTeamScoresResult result = new Gen7Timer.InternalStructs.SetTeamScoresResult();
        try {
          // The four scores come first and CourseId last. That differs from
          // SetRaceSettingsForTesting and the scoreboard calls above, where CourseId leads, so the
          // positional order must match this handler's own signature.
          await _iAsync.SetTeamScoresAsync(args.Score1, args.Score2, args.Score3, args.Score4, args.CourseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetTeamScores", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetTeamScores", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// SetTimerSerialNumber carries a single argument, SerialNumber, and no CourseId.
      /// </summary>
      public async Task SetTimerSerialNumber_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetTimerSerialNumberArgs args = new Gen7Timer.InternalStructs.SetTimerSerialNumberArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SetTimerSerialNumberResult result = new Gen7Timer.InternalStructs.SetTimerSerialNumberResult();
        try {
          // Only SerialNumber is forwarded, and the reply is written after the handler's task
          // completes.
          await _iAsync.SetTimerSerialNumberAsync(args.SerialNumber, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetTimerSerialNumber", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetTimerSerialNumber", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// SetWirelessScoreboardRssiMode carries only the TurnOn flag and no course identifier.
      /// </summary>
      public async Task SetWirelessScoreboardRssiMode_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SetWirelessScoreboardRssiModeArgs args = new Gen7Timer.InternalStructs.SetWirelessScoreboardRssiModeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SetWirelessScoreboardRssiModeResult result = new Gen7Timer.InternalStructs.SetWirelessScoreboardRssiModeResult();
        try {
          // A void handler, so the Reply carries the unassigned result struct written on the next
          // lines.
          await _iAsync.SetWirelessScoreboardRssiModeAsync(args.TurnOn, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetWirelessScoreboardRssiMode", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetWirelessScoreboardRssiMode", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// ShowDefsOnScoreboard takes CourseId and Mappings. args.ReadAsync deserializes the whole
      /// Mappings collection before the handler is called.
      /// </summary>
      public async Task ShowDefsOnScoreboard_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.ShowDefsOnScoreboardArgs args = new Gen7Timer.InternalStructs.ShowDefsOnScoreboardArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.ShowDefsOnScoreboardResult result = new Gen7Timer.InternalStructs.ShowDefsOnScoreboardResult();
        try {
          // Mappings is handed to the handler exactly as it was decoded. Nothing here checks it
          // for null or for empty content.
          await _iAsync.ShowDefsOnScoreboardAsync(args.CourseId, args.Mappings, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("ShowDefsOnScoreboard", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("ShowDefsOnScoreboard", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// ShutdownTimer passes PassKey to the handler and returns whatever the handler produces in
      /// result.Success.
      /// </summary>
      public async Task ShutdownTimer_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.ShutdownTimerArgs args = new Gen7Timer.InternalStructs.ShutdownTimerArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.ShutdownTimerResult result = new Gen7Timer.InternalStructs.ShutdownTimerResult();
        try {
          // Only the handler interprets PassKey. This method relays the returned value, or sends
          // an InternalError reply if the handler throws.
          result.Success =await _iAsync.ShutdownTimerAsync(args.PassKey, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("ShutdownTimer", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // The Exception reply here has the same shape as in every other method; only the
          // operation name and seqid differ.
          await oprot.WriteMessageBeginAsync(new TMessage("ShutdownTimer", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// SimulatorInjectEvent forwards six arguments: Lane, EventEnd, EventType, IsClosed, Time and
      /// CourseId.
      /// </summary>
      public async Task SimulatorInjectEvent_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SimulatorInjectEventArgs args = new Gen7Timer.InternalStructs.SimulatorInjectEventArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SimulatorInjectEventResult result = new Gen7Timer.InternalStructs.SimulatorInjectEventResult();
        try {
          // The six arguments go to the handler positionally in exactly this order, with CourseId
          // last.
          await _iAsync.SimulatorInjectEventAsync(args.Lane, args.EventEnd, args.EventType, args.IsClosed, args.Time, args.CourseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SimulatorInjectEvent", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SimulatorInjectEvent", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// SimulatorInjectStart takes EventEnd, IsClosed, Time and CourseId. It has no Lane or
      /// EventType, unlike SimulatorInjectEvent above.
      /// </summary>
      public async Task SimulatorInjectStart_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.SimulatorInjectStartArgs args = new Gen7Timer.InternalStructs.SimulatorInjectStartArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.SimulatorInjectStartResult result = new Gen7Timer.InternalStructs.SimulatorInjectStartResult();
        try {
          // The four arguments are forwarded positionally, with CourseId last as in
          // SimulatorInjectEvent.
          await _iAsync.SimulatorInjectStartAsync(args.EventEnd, args.IsClosed, args.Time, args.CourseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SimulatorInjectStart", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SimulatorInjectStart", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// StartAdcStreams forwards Speed, Mode and CourseId and replies with an unassigned result
      /// struct.
      /// </summary>
      public async Task StartAdcStreams_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.StartAdcStreamsArgs args = new Gen7Timer.InternalStructs.StartAdcStreamsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.StartAdcStreamsResult result = new Gen7Timer.InternalStructs.StartAdcStreamsResult();
        try {
          // The reply goes out only after the awaited handler task completes, so the client's call
          // lasts as long as that task.
          await _iAsync.StartAdcStreamsAsync(args.Speed, args.Mode, args.CourseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("StartAdcStreams", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("StartAdcStreams", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// StartFirmwareUpdate passes FirmwareUpdateInfo and FirmwareUpdatePackageFileName to the
      /// handler. It returns no value.
      /// </summary>
      public async Task StartFirmwareUpdate_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.StartFirmwareUpdateArgs args = new Gen7Timer.InternalStructs.StartFirmwareUpdateArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.StartFirmwareUpdateResult result = new Gen7Timer.InternalStructs.StartFirmwareUpdateResult();
        try {
          // The Reply is written only once this awaited call finishes. A failure surfaces to the
          // client only as the generic InternalError, not as the handler's own message.
          await _iAsync.StartFirmwareUpdateAsync(args.FirmwareUpdateInfo, args.FirmwareUpdatePackageFileName, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("StartFirmwareUpdate", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("StartFirmwareUpdate", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// StartServerUpdate is the third operation here that returns a value. It passes FileName and
      /// sends back the handler's result in result.Success.
      /// </summary>
      public async Task StartServerUpdate_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        Gen7Timer.InternalStructs.StartServerUpdateArgs args = new Gen7Timer.InternalStructs.StartServerUpdateArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        Gen7Timer.InternalStructs.StartServerUpdateResult result = new Gen7Timer.InternalStructs.StartServerUpdateResult();
        try {
          // As in the other value-returning operations, Success is set before the Reply header, so
          // the client receives it inside the serialized result.
          result.Success =await _iAsync.StartServerUpdateAsync(args.FileName, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("StartServerUpdate", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        } catch (TTransportException) {
          throw;
        } catch (Exception ex) {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null) {
            _logger.LogError(ex, errorMessage);
          } else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("StartServerUpdate", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }

        // This is the same closing pair as in every method: end the message, then flush so the
        // reply or exception reaches the client.
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }
      }

	}
}
