/*
 * Serves the Gen7Timer Thrift service on the server side. ProcessAsync reads each incoming message
 * header and looks up a handler in processMap_ by method name. Each handler decodes its argument
 * struct, calls the matching method on _iAsync, and writes a reply carrying the request's sequence
 * id. Every handler follows the same order: read the args, close the input message, call the
 * service, write either a Reply or an Exception message, then end the message and flush. A
 * ThriftErrorException goes back inside the result struct as a normal reply; any other failure is
 * logged and answered with a generic InternalError, while transport failures are rethrown.
 */
using System;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Thrift {
  public partial class Gen7Timer {
    public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
    {
      /// <summary>
      /// Handles one request message per call. It returns true when the exchange finished and the
      /// protocol can be read again, and false when an IOException broke the stream. Other
      /// exceptions are not caught here and propagate to the caller. The cancellationToken is
      /// passed to every read, write, flush and handler call.
      /// </summary>
      public async System.Threading.Tasks.Task<bool> ProcessAsync(global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        try
        {
          // The header carries the method name used for the lookup, the message type, and the
          // SeqID that every reply echoes back so the client can pair it with its request.
          var msg = await iprot.ReadMessageBeginAsync(cancellationToken);
          ProcessFunction fn;
          // When the map has no entry for msg.Name, TryGetValue leaves fn null instead of
          // throwing, which selects the unknown-method branch below.
          processMap_.TryGetValue(msg.Name, out fn);

          if (fn == null)
          {
            // An unknown method's arguments cannot be decoded into a typed struct, so they are
            // skipped as a generic struct. Without this skip and ReadMessageEndAsync, the unread
            // bytes would be taken as the start of the next message.
            await global::Thrift.Protocol.Utilities.TProtocolUtil.SkipAsync(iprot, global::Thrift.Protocol.Entities.TType.Struct, cancellationToken);
            await iprot.ReadMessageEndAsync(cancellationToken);
            // The client gets an UnknownMethod application exception that names the method. For
            // example, a call named Foo yields "Invalid method name: 'Foo'".
            var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            // The exception reply reuses the request's name and SeqID, with message type
            // Exception.
            await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage(msg.Name, global::Thrift.Protocol.Entities.TMessageType.Exception, msg.SeqID), cancellationToken);
            await x.WriteAsync(oprot, cancellationToken);
            await oprot.WriteMessageEndAsync(cancellationToken);
            // This branch needs its own flush because it returns before any handler runs, and
            // handlers do their own flushing.
            await oprot.Transport.FlushAsync(cancellationToken);
            // Returning true keeps the connection in use. An unknown method is a request error
            // answered to the client, not a broken stream.
            return true;
          }

          // The handler reads the rest of the message and writes and flushes its own reply, so
          // nothing more happens here after it returns.
          await fn(msg.SeqID, iprot, oprot, cancellationToken);

        }
        catch (System.IO.IOException)
        {
          // An IOException from reading, from the handler or from writing is reported as false
          // instead of being thrown.
          return false;
        }
        return true;
      }

      /// <summary>
      /// Handles ActivateCourse, a call with no return value and no separately caught error. The
      /// reply body is an empty ActivateCourseResult, and any failure of the service call becomes
      /// an InternalError exception message.
      /// </summary>
      public async System.Threading.Tasks.Task ActivateCourse_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ActivateCourseArgs();
        // Arguments are read and the input message is closed before the service runs. This way a
        // slow or failing service call never leaves request bytes unread on iprot.
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        // The result struct is created outside the try so it can be written in the reply; in this
        // handler no field of it is set.
        var result = new InternalStructs.ActivateCourseResult();
        try
        {
          // The service is awaited with the same cancellationToken that governs the reads and
          // writes.
          await _iAsync.ActivateCourseAsync(args.CourseId, cancellationToken);
          // The Reply header is written only after the service call returns, so a failure inside
          // the service never leaves a Reply header already begun.
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ActivateCourse", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          // Transport failures are passed up unchanged rather than answered, since writing any
          // reply would need the same transport.
          throw;
        }
        catch (Exception ex)
        {
          // For an instance of AsyncProcessor itself, GetType().FullName gives
          // LanviTia.Gen7.Swimming.Thrift.Gen7Timer+AsyncProcessor. The text therefore names the
          // processor and the exception message, but not the method that failed.
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          // When a logger is set, it receives the full exception object along with the message.
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            // Standard error is the fallback when no logger was supplied. Only the message text is
            // written there, without the exception's stack trace.
            Console.Error.WriteLine(errorMessage);
          }
          // The client receives only type InternalError and the fixed " Internal error." text; the
          // exception details stay on the server side.
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ActivateCourse", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // Both the Reply path and the Exception path end here: the message begun in either branch
        // is ended, and the transport is flushed so the bytes reach the client.
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles ActivateLaneMapping, which takes CourseId and CourseToUseId and returns a value.
      /// This handler catches no ThriftErrorException separately, so every service exception, of
      /// any type, is logged and answered with InternalError.
      /// </summary>
      public async System.Threading.Tasks.Task ActivateLaneMapping_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ActivateLaneMappingArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.ActivateLaneMappingResult();
        try
        {
          // The service's return value goes into result.Success, which result.WriteAsync then
          // serializes as the reply body.
          result.Success = await _iAsync.ActivateLaneMappingAsync(args.CourseId, args.CourseToUseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ActivateLaneMapping", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // The only difference from the logging in ActivateCourse is the type of call that
          // failed; the message text is built the same way.
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ActivateLaneMapping", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles AddAthlete with a declared error. A ThriftErrorException from the service is
      /// stored in result.E and sent as an ordinary Reply, so the client sees a typed error instead
      /// of InternalError.
      /// </summary>
      public async System.Threading.Tasks.Task AddAthlete_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AddAthleteArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AddAthleteResult();
        try
        {
          // The inner try catches only ThriftErrorException. Any other exception skips the reply
          // write and falls through to the outer catch.
          try
          {
            result.Success = await _iAsync.AddAthleteAsync(args.Athlete, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            // result.Success is never assigned in this case, because the exception came before the
            // assignment; E is filled instead. Catching the error here also keeps it off the
            // logging path, so expected service errors are not written to the log or to standard
            // error.
            result.E = e_;
          }
          // This Reply header is written on both the success path and the declared-error path.
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddAthlete", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          // Reached only for exceptions other than ThriftErrorException and TTransportException.
          // That includes a non-transport failure inside result.WriteAsync itself.
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddAthlete", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles AddRecordTime with a single RecordTime argument. Like AddAthlete, it splits a
      /// declared ThriftErrorException, sent back in result.E, from any other exception, which is
      /// answered with InternalError.
      /// </summary>
      public async System.Threading.Tasks.Task AddRecordTime_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AddRecordTimeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AddRecordTimeResult();
        try
        {
          try
          {
            // Example: if the service throws ThriftErrorException, the client gets a Reply message
            // named AddRecordTime with E set. If it throws an InvalidOperationException, the
            // client gets an Exception message of type InternalError, and the error is logged.
            result.Success = await _iAsync.AddRecordTimeAsync(args.RecordTime, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddRecordTime", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddRecordTime", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles AddSession. It passes args.Session to the service, returns the service's value in
      /// result.Success, and returns a declared error in result.E.
      /// </summary>
      public async System.Threading.Tasks.Task AddSession_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AddSessionArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AddSessionResult();
        try
        {
          try
          {
            // args.Session is passed on exactly as decoded; this handler does no checking of its
            // own.
            result.Success = await _iAsync.AddSessionAsync(args.Session, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddSession", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddSession", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles AddSwimEvent with the same structure as AddSession, passing args.SwimEvent to the
      /// service.
      /// </summary>
      public async System.Threading.Tasks.Task AddSwimEvent_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AddSwimEventArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AddSwimEventResult();
        try
        {
          try
          {
            result.Success = await _iAsync.AddSwimEventAsync(args.SwimEvent, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            // A declared error replaces the success value in the reply and is not logged.
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddSwimEvent", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddSwimEvent", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles AddSwimMeet. Unlike the other Add handlers, it catches no ThriftErrorException, so
      /// every service failure is logged and returned as InternalError, and result.E is never set
      /// here.
      /// </summary>
      public async System.Threading.Tasks.Task AddSwimMeet_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AddSwimMeetArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AddSwimMeetResult();
        try
        {
          // args.Meet is the only argument, and the service's return value becomes result.Success.
          result.Success = await _iAsync.AddSwimMeetAsync(args.Meet, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddSwimMeet", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // For AddSwimMeet, a ThriftErrorException also lands here, so expected and unexpected
          // service errors alike are logged and sent as InternalError.
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddSwimMeet", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles AddTeam with the declared-error pattern. args.Team goes to the service, a return
      /// value fills result.Success, and a ThriftErrorException fills result.E.
      /// </summary>
      public async System.Threading.Tasks.Task AddTeam_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AddTeamArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AddTeamResult();
        try
        {
          try
          {
            result.Success = await _iAsync.AddTeamAsync(args.Team, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddTeam", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("AddTeam", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles Authenticate. It passes ClientId, Token and ClientVersion to the service in that
      /// order and returns the service's value in result.Success; a ThriftErrorException becomes
      /// result.E in a normal Reply.
      /// </summary>
      public async System.Threading.Tasks.Task Authenticate_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.AuthenticateArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.AuthenticateResult();
        try
        {
          try
          {
            // A ThriftErrorException thrown here is returned to the client without being logged.
            // Only other exceptions reach the logging branch, where ex.Message is written out.
            result.Success = await _iAsync.AuthenticateAsync(args.ClientId, args.Token, args.ClientVersion, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("Authenticate", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          // A transport failure, whether from writing the reply or from the service, propagates to
          // the caller.
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("Authenticate", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles ChangeCurrentRaceDistance, a call with no return value but with a declared error.
      /// On success the reply body is an empty result; on a ThriftErrorException it carries only E.
      /// </summary>
      public async System.Threading.Tasks.Task ChangeCurrentRaceDistance_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ChangeCurrentRaceDistanceArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.ChangeCurrentRaceDistanceResult();
        try
        {
          try
          {
            // args.CourseId and args.Distance are passed as decoded, with no range check in this
            // handler.
            await _iAsync.ChangeCurrentRaceDistanceAsync(args.CourseId, args.Distance, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ChangeCurrentRaceDistance", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ChangeCurrentRaceDistance", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles ChangeCurrentRaceOptiosn, sending CourseId and RaceOptions to the service. Like
      /// ChangeCurrentRaceDistance, it returns no value but reports a ThriftErrorException through
      /// result.E.
      /// </summary>
      public async System.Threading.Tasks.Task ChangeCurrentRaceOptiosn_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ChangeCurrentRaceOptiosnArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.ChangeCurrentRaceOptiosnResult();
        try
        {
          try
          {
            await _iAsync.ChangeCurrentRaceOptiosnAsync(args.CourseId, args.RaceOptions, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e_)
          {
            result.E = e_;
          }
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ChangeCurrentRaceOptiosn", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // Reached for any exception that is neither the declared ThriftErrorException nor a
          // TTransportException.
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ChangeCurrentRaceOptiosn", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles ClearAdcLaneDevice, passing CourseId, EventEnd, LaneNumber and Type to the
      /// service. It has no return value and no separately caught error, so any failure is answered
      /// with InternalError.
      /// </summary>
      public async System.Threading.Tasks.Task ClearAdcLaneDevice_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ClearAdcLaneDeviceArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.ClearAdcLaneDeviceResult();
        try
        {
          await _iAsync.ClearAdcLaneDeviceAsync(args.CourseId, args.EventEnd, args.LaneNumber, args.Type, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ClearAdcLaneDevice", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          // The empty result is written only after the service call finishes, so a Reply here
          // tells the client the call ran without throwing.
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ClearAdcLaneDevice", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles ClearLanes for a single CourseId, with the same shape as ActivateCourse: no return
      /// value and no separately caught error.
      /// </summary>
      public async System.Threading.Tasks.Task ClearLanes_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
      {
        var args = new InternalStructs.ClearLanesArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.ClearLanesResult();
        try
        {
          // The service's completion is the only outcome reported; the empty ClearLanesResult
          // carries no data back.
          await _iAsync.ClearLanesAsync(args.CourseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ClearLanes", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (global::Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }
          global::Thrift.TApplicationException x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("ClearLanes", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // As in every handler in this class, the shared end and flush run last, after either the
        // empty Reply or the InternalError exception has been written.
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }
    }
  }
}
