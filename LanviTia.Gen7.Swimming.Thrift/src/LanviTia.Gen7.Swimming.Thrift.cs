/*
 * Server-side dispatch handlers for a Thrift service, run after the message header has been read.
 * Each handler reads its argument struct from iprot, calls the matching method on the
 * implementation held in _iAsync, and writes either a Reply or an Exception message to oprot,
 * tagged with the caller's seqid so the client can match it to its request. Every handler keeps
 * the same order: read args, end the incoming message, call, begin the outgoing message, write,
 * end it, flush. Transport failures propagate out; any other exception is logged through _logger,
 * or to standard error when _logger is null, and is sent to the client as an InternalError
 * TApplicationException. Three handlers also catch Types.ThriftErrorException and return it inside
 * the result struct as a declared error.
 */
using System;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer {
    public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
    {
      /// <summary>
      /// Handles a call that takes no parameters. The argument struct is still read so the request
      /// body is consumed from iprot, and the reply carries whatever GetCurrentRaceUpdatesAsync
      /// returns in result.Success.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetCurrentRaceUpdates_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetCurrentRaceUpdatesArgs();
        // Reading the args struct consumes the request body even though no field of it is used.
        // Skipping this read would leave those bytes ahead of the next message on the input
        // stream.
        await args.ReadAsync(iprot, cancellationToken);
        // Closes the incoming message before anything is written to oprot, so input and output
        // framing stay separate.
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetCurrentRaceUpdatesResult();
        try
        {
          // The implementation is awaited before WriteMessageBeginAsync. If it throws, no Reply
          // header has been written yet, so the catch below can start a clean Exception message
          // instead.
          result.Success = await _iAsync.GetCurrentRaceUpdatesAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentRaceUpdates", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          // Transport failures are rethrown without writing a response, because the connection
          // they would be written to is the thing that failed. The message end and flush at the
          // bottom are skipped on this path as well.
          throw;
        }
        catch (Exception ex)
        {
          // The text joins the runtime type name of this processor with the exception's own
          // message. The full exception object goes to the logger, so the stack trace is kept
          // there.
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          // The client receives only this fixed text with type InternalError, not ex.Message. The
          // detail stays in the server-side log written just above.
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          // The same method name and seqid are used as a normal reply, but with type Exception.
          // This tells the client the call failed rather than produced a value.
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentRaceUpdates", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // This runs on both the success path and the handled-error path. It closes whichever
        // message, Reply or Exception, was begun above.
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushing sends the buffered reply bytes to the client. Without it, the response could
        // sit in the transport's buffer while the client keeps waiting.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Follows the same read, call, reply sequence with no parameters. Whatever
      /// GetCurrentSerialConfigFileAsync returns is written as the Success field of the result
      /// struct.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetCurrentSerialConfigFile_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetCurrentSerialConfigFileArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetCurrentSerialConfigFileResult();
        try
        {
          // Any exception from the implementation, other than a transport error, is turned into an
          // InternalError. This method has no declared error field in its result.
          result.Success = await _iAsync.GetCurrentSerialConfigFileAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSerialConfigFile", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSerialConfigFile", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Same shape as the other parameterless handlers, forwarding only the cancellation token to
      /// GetCurrentSessionRawLogsAsync.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetCurrentSessionRawLogs_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetCurrentSessionRawLogsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetCurrentSessionRawLogsResult();
        try
        {
          // If this call throws, result.Success is never assigned. Nothing from result is written
          // in that case, because the catch writes a TApplicationException instead.
          result.Success = await _iAsync.GetCurrentSessionRawLogsAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSessionRawLogs", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSessionRawLogs", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Unlike the handlers above, this one has a declared error. A Types.ThriftErrorException
      /// from the implementation reaches the client as a normal Reply with the error in field E,
      /// while any other exception still becomes an InternalError.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetCurrentSwimEvent_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        // The args struct supplies CourseId, which is the only value forwarded to the
        // implementation.
        var args = new InternalStructs.GetCurrentSwimEventArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetCurrentSwimEventResult();
        try
        {
          try
          {
            // CourseId is passed through unchecked. Any validation of its range happens in the
            // implementation, which can report a problem by throwing Types.ThriftErrorException.
            result.Success = await _iAsync.GetCurrentSwimEventAsync(args.CourseId, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // The declared error is stored in result.E instead of propagating, and Success keeps
            // its default. Control falls through to the Reply below, so the outer catch only sees
            // other exception types.
            result.E = e;
          }
          // The Reply header is written after the inner try. By that point the result holds either
          // the returned value or the declared error, and both are sent the same way.
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimEvent", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimEvent", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Forwards three values from the args struct and uses the same declared-error handling as
      /// GetCurrentSwimEvent. A Types.ThriftErrorException becomes result.E inside a Reply.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetCurrentSwimHeat_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetCurrentSwimHeatArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetCurrentSwimHeatResult();
        try
        {
          try
          {
            // Arguments are passed in the order CourseId, IncludeLanes, IncludeSplits. The two
            // flags are taken exactly as read from the wire, with no defaulting or checking in
            // this handler.
            result.Success = await _iAsync.GetCurrentSwimHeatAsync(args.CourseId, args.IncludeLanes, args.IncludeSplits, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // Catching here keeps a declared error from reaching the outer catch. Without this
            // catch, the error would be logged and replaced by a generic InternalError.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimHeat", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimHeat", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Takes CourseId and follows the declared-error pattern. It is the third handler here to
      /// return Types.ThriftErrorException inside its result instead of as an application
      /// exception.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetCurrentSwimHeatStatus_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetCurrentSwimHeatStatusArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetCurrentSwimHeatStatusResult();
        try
        {
          try
          {
            // Only CourseId and the cancellation token reach the implementation. The returned
            // status object is written as Success.
            result.Success = await _iAsync.GetCurrentSwimHeatStatusAsync(args.CourseId, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // After this assignment, execution continues to the Reply header. Success is left
            // unset, so the client sees the error field instead of a value.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimHeatStatus", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimHeatStatus", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Looks up data for one session by SessionId. It has no declared error type, so every
      /// non-transport failure reaches the client as InternalError.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetEventsSequenceForSession_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetEventsSequenceForSessionArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetEventsSequenceForSessionResult();
        try
        {
          // SessionId is read from the args struct and forwarded unchanged. Handling of an unknown
          // id is left entirely to GetEventsSequenceForSessionAsync.
          result.Success = await _iAsync.GetEventsSequenceForSessionAsync(args.SessionId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetEventsSequenceForSession", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetEventsSequenceForSession", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// A parameterless handler whose reply is the value returned by GetFactoryDefaultsAsync. An
      /// empty args struct is still read to consume the request body.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetFactoryDefaults_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetFactoryDefaultsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetFactoryDefaultsResult();
        try
        {
          // The awaited value is assigned before any output is produced, so a failure here leaves
          // oprot untouched until the catch writes the Exception message.
          result.Success = await _iAsync.GetFactoryDefaultsAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetFactoryDefaults", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetFactoryDefaults", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// A parameterless handler that relays GetFirmwareUpdateStatusAsync's result. Each request
      /// produces exactly one Reply or one Exception message, followed by a flush.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetFirmwareUpdateStatus_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetFirmwareUpdateStatusArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetFirmwareUpdateStatusResult();
        try
        {
          // The cancellation token is passed on, so cancelling the request can stop the
          // implementation's work as well as the protocol reads and writes around it.
          result.Success = await _iAsync.GetFirmwareUpdateStatusAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetFirmwareUpdateStatus", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetFirmwareUpdateStatus", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// A parameterless handler returning GetHardwareVersionsAsync's value as Success. Errors
      /// follow the generic logging and InternalError path.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetHardwareVersions_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetHardwareVersionsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetHardwareVersionsResult();
        try
        {
          // Only the cancellation token is forwarded. The argument struct read above carries no
          // values used here.
          result.Success = await _iAsync.GetHardwareVersionsAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHardwareVersions", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHardwareVersions", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Resolves a heat from three keys taken from the args struct and replies with the value
      /// GetHeatIdAsync returns.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetHeatId_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetHeatIdArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetHeatIdResult();
        try
        {
          // Arguments are forwarded in the order SessionId, EventNumber, HeatNumber. A lookup that
          // throws, for example because no heat matches, reaches the client only as the generic
          // InternalError, since this method catches no declared error.
          result.Success = await _iAsync.GetHeatIdAsync(args.SessionId, args.EventNumber, args.HeatNumber, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHeatId", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHeatId", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Resolves a heat by session and race number instead of by event and heat number. Otherwise
      /// it follows the same read, call, reply sequence.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetHeatIdByRaceNumber_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetHeatIdByRaceNumberArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetHeatIdByRaceNumberResult();
        try
        {
          // SessionId and RaceNumber are passed unchanged. Whatever GetHeatIdByRaceNumberAsync
          // returns is written as the reply's Success field.
          result.Success = await _iAsync.GetHeatIdByRaceNumberAsync(args.SessionId, args.RaceNumber, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHeatIdByRaceNumber", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHeatIdByRaceNumber", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Lists heats for one event, identified by EventId from the args struct. It is the last
      /// handler here and follows the same sequence as the rest.
      /// </summary>
      public async global::System.Threading.Tasks.Task GetHeatsForEvent_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, global::System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetHeatsForEventArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetHeatsForEventResult();
        try
        {
          // EventId is the only argument forwarded. An empty or missing result is whatever the
          // implementation returns, written as Success without any checks in this handler.
          result.Success = await _iAsync.GetHeatsForEventAsync(args.EventId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHeatsForEvent", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if (_logger != null)
            _logger.LogError(ex, errorMessage);
          else
            global::System.Console.Error.WriteLine(errorMessage);
          var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");

          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetHeatsForEvent", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          // The Exception body is written immediately after its header. The shared end-message and
          // flush steps below then complete it, just as they would a Reply.
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // The flush is the final step of every non-transport path in this handler. After it
        // returns, the client can read the complete response for this seqid.
        await oprot.Transport.FlushAsync(cancellationToken);
      }
    }
  }
}
