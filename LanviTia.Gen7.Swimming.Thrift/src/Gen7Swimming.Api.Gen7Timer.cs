/*
 * Dispatches incoming Gen7Timer Thrift calls on the server side: each method handles one named
 * call by reading that call's argument struct from the input protocol, passing its fields to the
 * matching method on _iAsync, and writing a response with the same sequence id to the output
 * protocol. Every method follows the same order: read arguments, finish reading the message,
 * invoke, begin a reply or exception message, write it, end it and flush. Transport failures are
 * rethrown to the caller. Any other failure is logged and turned into a generic InternalError
 * exception message. Seven of the fourteen methods also catch ThriftErrorException and return it
 * inside an ordinary reply as the result's E field.
 */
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
using LanviTia.Gen7.Swimming.Thrift.Types;


namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer {
    public partial class AsyncProcessor : ITAsyncProcessor
    {
      /// <summary>
      /// Handles a SaveSessionSettings request. seqid comes from the incoming message header and is
      /// echoed in whichever message is written back, so the client can pair the response with its
      /// request.
      /// </summary>
      public async Task SaveSessionSettings_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        // Arguments are read outside the try block, so a malformed or truncated request throws
        // straight to the caller and no reply is written for it.
        var args = new InternalStructs.SaveSessionSettingsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        // The request message must be fully consumed before anything is written, so that iprot is
        // left at the start of the next request on the same connection.
        await iprot.ReadMessageEndAsync(cancellationToken);
        // The result struct is created before the call, so the reply path only has to fill Success
        // before writing it.
        var result = new InternalStructs.SaveSessionSettingsResult();
        try
        {
          // Success holds the handler's return value. This call has no declared exception, so a
          // ThriftErrorException thrown here is not special-cased and ends up in the general catch
          // below.
          result.Success = await _iAsync.SaveSessionSettingsAsync(args.CourseId, args.Session, cancellationToken);
          // The Reply message is begun only after the handler returns, so a handler failure never
          // leaves a half-started Reply on the output protocol.
          await oprot.WriteMessageBeginAsync(new TMessage("SaveSessionSettings", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // Transport errors are rethrown without writing anything, because the connection they
          // came from cannot be counted on to carry a response; the message end and flush below
          // are skipped as well.
          throw;
        }
        catch (Exception ex)
        {
          // The log text holds the processor's full type name and the exception message; none of
          // this detail is sent to the client.
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          // With no logger set, the same text goes to standard error so that the failure is still
          // recorded somewhere.
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          // Every unexpected failure maps to the same InternalError type and fixed message,
          // whatever was thrown, so the client cannot tell one internal failure from another.
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          // Written as an Exception-type message with the original seqid, which the client reads
          // as a failed call rather than a result.
          await oprot.WriteMessageBeginAsync(new TMessage("SaveSessionSettings", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        // Runs after both the Reply path and the Exception path and closes whichever message was
        // begun.
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushing sends out the buffered response; until it runs, the client may still be waiting
        // on bytes held in the transport buffer.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SaveSettings. It returns a value like SaveSessionSettings, but has a declared
      /// ThriftErrorException that is reported inside a normal reply instead of as an internal
      /// error.
      /// </summary>
      public async Task SaveSettings_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SaveSettingsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SaveSettingsResult();
        try
        {
          // The inner try separates the service's declared error from unexpected ones. If
          // SaveSettingsAsync throws ThriftErrorException, Success stays unset and the error
          // travels in E instead.
          try
          {
            result.Success = await _iAsync.SaveSettingsAsync(args.Settings, cancellationToken);
          }
          catch (ThriftErrorException e1)
          {
            // Storing the exception in E and still writing a Reply lets the client rethrow it as
            // the declared error type. Any other exception type skips this catch and reaches the
            // outer one.
            result.E = e1;
          }
          // Reached both when the handler succeeds and when it threw ThriftErrorException, so the
          // reply carries either Success or E.
          await oprot.WriteMessageBeginAsync(new TMessage("SaveSettings", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // Only errors other than ThriftErrorException and transport failures arrive here,
          // including a failure while writing the reply itself, since that write is inside the
          // outer try.
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SaveSettings", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles ScanTimerHardware, whose handler takes no parameters. The argument struct is still
      /// read so that the message body is consumed before the reply.
      /// </summary>
      public async Task ScanTimerHardware_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ScanTimerHardwareArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        // No field of this result is ever set, so a successful reply only tells the client that
        // the call returned without error.
        var result = new InternalStructs.ScanTimerHardwareResult();
        try
        {
          // Awaited to completion before any reply is begun, so the client's call does not return
          // until ScanTimerHardwareAsync has finished.
          await _iAsync.ScanTimerHardwareAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("ScanTimerHardware", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("ScanTimerHardware", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SendStartList, passing the course id, event number, heat number and start list to
      /// the handler. There is no declared error, so any failure in the handler becomes an
      /// InternalError response.
      /// </summary>
      public async Task SendStartList_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SendStartListArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SendStartListResult();
        try
        {
          // Arguments are passed on as read; nothing here checks their ranges or whether StartList
          // is null, so any such rules belong to the handler.
          await _iAsync.SendStartListAsync(args.CourseId, args.EventNumber, args.HeatNumber, args.StartList, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SendStartList", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SendStartList", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetAdminPassword by passing NewPassword to the handler unchanged. The reply
      /// carries no value on success.
      /// </summary>
      public async Task SetAdminPassword_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetAdminPasswordArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetAdminPasswordResult();
        try
        {
          await _iAsync.SetAdminPasswordAsync(args.NewPassword, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetAdminPassword", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // The arguments, including the new password, are not added to this log text; only the
          // exception and its message are logged.
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetAdminPassword", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetBackstrokeStartReaction by forwarding a course id and an Enabled flag. The
      /// reply is empty on success, and a handler failure becomes InternalError.
      /// </summary>
      public async Task SetBackstrokeStartReaction_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetBackstrokeStartReactionArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetBackstrokeStartReactionResult();
        try
        {
          await _iAsync.SetBackstrokeStartReactionAsync(args.CourseId, args.Enabled, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackstrokeStartReaction", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackstrokeStartReaction", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetBackupATime. The flow matches SaveSettings but without a return value: on
      /// success the reply is an empty result, and on ThriftErrorException the reply carries it in
      /// E.
      /// </summary>
      public async Task SetBackupATime_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetBackupATimeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetBackupATimeResult();
        try
        {
          try
          {
            // Course id, lane number and time go to the handler as read, with no checks here on
            // the lane or the time value.
            await _iAsync.SetBackupATimeAsync(args.CourseId, args.LaneNumber, args.Time, cancellationToken);
          }
          catch (ThriftErrorException e)
          {
            // Catching ThriftErrorException here keeps an error raised by the handler as a
            // declared error the client can handle, rather than a generic InternalError.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackupATime", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackupATime", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetBackupBTime with the same structure as SetBackupATime. Only the argument and
      /// result types, the message name and the handler method differ.
      /// </summary>
      public async Task SetBackupBTime_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetBackupBTimeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetBackupBTimeResult();
        try
        {
          try
          {
            await _iAsync.SetBackupBTimeAsync(args.CourseId, args.LaneNumber, args.Time, cancellationToken);
          }
          catch (ThriftErrorException e)
          {
            result.E = e;
          }
          // The message name written here matches the request name, so the response is labelled as
          // this call's, alongside the echoed seqid.
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackupBTime", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackupBTime", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetBackupCTime, the third of the three backup-time calls. Each one forwards
      /// course, lane and time to its own handler method and returns a declared error in E.
      /// </summary>
      public async Task SetBackupCTime_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetBackupCTimeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetBackupCTimeResult();
        try
        {
          try
          {
            await _iAsync.SetBackupCTimeAsync(args.CourseId, args.LaneNumber, args.Time, cancellationToken);
          }
          catch (ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackupCTime", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetBackupCTime", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetCurrentEventHeatById by forwarding CourseId, EventId and HeatNumber. A
      /// ThriftErrorException from the handler is returned in E inside a normal reply.
      /// </summary>
      public async Task SetCurrentEventHeatById_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetCurrentEventHeatByIdArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetCurrentEventHeatByIdResult();
        try
        {
          try
          {
            // The event is given here by EventId. SetCurrentNewEventHeat below passes an
            // EventNumber instead, even though both share the same course and heat arguments.
            await _iAsync.SetCurrentEventHeatByIdAsync(args.CourseId, args.EventId, args.HeatNumber, cancellationToken);
          }
          catch (ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentEventHeatById", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentEventHeatById", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetCurrentNewEventHeat. It differs from SetCurrentEventHeatById only in passing
      /// EventNumber rather than EventId; the error handling is the same.
      /// </summary>
      public async Task SetCurrentNewEventHeat_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetCurrentNewEventHeatArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetCurrentNewEventHeatResult();
        try
        {
          try
          {
            await _iAsync.SetCurrentNewEventHeatAsync(args.CourseId, args.EventNumber, args.HeatNumber, cancellationToken);
          }
          catch (ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentNewEventHeat", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentNewEventHeat", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetCurrentSession by forwarding the course id and session id. Declared errors come
      /// back in E within a normal reply.
      /// </summary>
      public async Task SetCurrentSession_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetCurrentSessionArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetCurrentSessionResult();
        try
        {
          try
          {
            await _iAsync.SetCurrentSessionAsync(args.CourseId, args.SessionId, cancellationToken);
          }
          catch (ThriftErrorException e)
          {
            // When this catch runs, the reply still goes out as TMessageType.Reply, not Exception;
            // the client tells failure from success by E being set.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentSession", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentSession", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetCurrentSettingsAsDefaults. Unlike SaveSettings, which takes the same kind of
      /// Settings argument, it has no inner ThriftErrorException catch, so that exception type is
      /// answered here with a generic InternalError.
      /// </summary>
      public async Task SetCurrentSettingsAsDefaults_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetCurrentSettingsAsDefaultsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetCurrentSettingsAsDefaultsResult();
        try
        {
          // Only the Settings value read from the request is passed; the result written afterwards
          // holds nothing, since no return value is kept.
          await _iAsync.SetCurrentSettingsAsDefaultsAsync(args.Settings, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentSettingsAsDefaults", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetCurrentSettingsAsDefaults", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetDiscardBackup, forwarding the course id and lane number with three separate
      /// flags, one each for A, B and C. It has no declared error, so handler failures become
      /// InternalError.
      /// </summary>
      public async Task SetDiscardBackup_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetDiscardBackupArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetDiscardBackupResult();
        try
        {
          // All three flags go to the handler in one call, so it receives the A, B and C choices
          // together rather than one call per flag.
          await _iAsync.SetDiscardBackupAsync(args.CourseId, args.LaneNumber, args.ShouldDiscardA, args.ShouldDiscardB, args.ShouldDiscardC, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetDiscardBackup", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          var tex = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetDiscardBackup", TMessageType.Exception, seqid), cancellationToken);
          await tex.WriteAsync(oprot, cancellationToken);
        }

        // As in every method here, the message end and flush run on both the Reply path and the
        // Exception path, but not after a rethrown transport error.
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

    }
  }
}
