/*
 * Serves incoming Thrift calls on the server side of the Gen7Timer service, one method per remote
 * operation. Every method follows the same fixed path: read the argument struct from the input
 * protocol, consume the message end, await the handler in _iAsync with those arguments, then write
 * a Reply message holding the result struct. If the handler or the reply write throws anything
 * other than a TTransportException, the error is logged and an Exception message carrying a
 * generic InternalError is written instead. Each method echoes the caller's seqid in its reply
 * header, then ends the message and flushes the output transport.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Thrift.Types;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Microsoft.Extensions.Logging;
using Thrift.Processor;


#pragma warning disable IDE0079  // unnecessary suppression
#pragma warning disable IDE0017  // simplify object initialization
#pragma warning disable IDE0060  // remove unused parameter
#pragma warning disable IDE0066  // convert switch statement to expression
#pragma warning disable CS8632  // allow nullable in param description
#pragma warning disable CS1591  // missing XML doco
#pragma warning disable RCS1046  // Enum suffix
#pragma warning disable CA2243  // Attribute's string value '.' should parse correctly when version changed.
#pragma warning disable CA1822  // could be static

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer
  {
    public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
    {
      /// <summary>
      /// Handles one PCAdvanceSet call. The caller must already have read the message header,
      /// because this method starts reading the argument struct straight away; seqid is that
      /// header's sequence number and is sent back so the client can match this reply to its
      /// request.
      /// </summary>
      public async Task PCAdvanceSet_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCAdvanceSetArgs();
        // Fills args.GroupId from the wire; any fields the struct does not know are expected to be
        // skipped by the struct's own reader.
        await args.ReadAsync(iprot, cancellationToken);
        // The message end is consumed before any reply is written, so the input protocol is left
        // at the start of the next request on this connection.
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCAdvanceSetResult();
        try
        {
          // The handler's return value is stored in Success, which result.WriteAsync then
          // serialises as the reply payload.
          result.Success = await _iAsync.PCAdvanceSetAsync(args.GroupId, cancellationToken);
          // The reply header repeats the method name and seqid. A client pairs replies with calls
          // by these, so a name that differs from the request would not be matched.
          await oprot.WriteMessageBeginAsync(new TMessage("PCAdvanceSet", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // Transport failures are rethrown rather than answered, because a broken connection
          // cannot carry an error reply; the exception leaves this method before
          // WriteMessageEndAsync and FlushAsync run.
          throw;
        }
        catch (Exception ex)
        {
          // GetType() gives the runtime type, so a subclass of AsyncProcessor shows its own name
          // here. Only ex.Message goes into the text, and the full exception object goes to the
          // logger.
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            // With no logger set, the same text goes to standard error, so a handler failure is
            // never silently dropped.
            System.Console.Error.WriteLine(errorMessage);
          }
          // The client receives only this fixed InternalError text, never ex.Message, so handler
          // details stay in the server log.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // The Exception message type tells the client to decode a TApplicationException in place
          // of the result struct.
          await oprot.WriteMessageBeginAsync(new TMessage("PCAdvanceSet", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        // Both the success and the error branch reach this point, so every reply written by this
        // method is closed the same way.
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushing pushes the buffered reply out; on a buffered or framed transport the client
        // would otherwise wait for bytes that never leave the server.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCCreateNewWorkout call, with the same read, dispatch and reply order as
      /// PCAdvanceSet_ProcessAsync.
      /// </summary>
      public async Task PCCreateNewWorkout_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCCreateNewWorkoutArgs();
        // Reads Description and WorkoutDate. They are not checked here, so a missing field reaches
        // the handler with whatever default the args struct holds.
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCCreateNewWorkoutResult();
        try
        {
          // Both arguments are passed to the handler in order, and the value it returns becomes
          // the reply payload.
          result.Success = await _iAsync.PCCreateNewWorkoutAsync(args.Description, args.WorkoutDate, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCCreateNewWorkout", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // A transport error propagates to the caller of this method, and no Exception reply is
          // attempted.
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          // Any non-transport failure, including one raised while result.WriteAsync is writing,
          // produces this generic InternalError.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCCreateNewWorkout", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushes the reply so it leaves the server at the end of this call.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCDeleteGroup call. It takes both a workout id and a group id, where
      /// PCAdvanceSet takes only a group id.
      /// </summary>
      public async Task PCDeleteGroup_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCDeleteGroupArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCDeleteGroupResult();
        try
        {
          // WorkoutId and GroupId are passed in that order. Swapping them would still compile if
          // both are the same type, so the order here must match the handler's parameters.
          result.Success = await _iAsync.PCDeleteGroupAsync(args.WorkoutId, args.GroupId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCDeleteGroup", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // Rethrown so the server's connection loop, not this method, decides what to do with a
          // failed transport.
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          // The client receives the same fixed text for every failure, so the server log is the
          // only place that records what went wrong.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCDeleteGroup", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCDeleteWorkout call, keyed only by WorkoutId.
      /// </summary>
      public async Task PCDeleteWorkout_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCDeleteWorkoutArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCDeleteWorkoutResult();
        try
        {
          // The handler's result is sent back unchanged in Success; this method adds no check or
          // mapping of its own.
          result.Success = await _iAsync.PCDeleteWorkoutAsync(args.WorkoutId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCDeleteWorkout", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          // Builds the error reply that takes the place of the normal result whenever the handler
          // throws.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCDeleteWorkout", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCGetCurrentWorkoutId call. The request carries no arguments the handler uses.
      /// </summary>
      public async Task PCGetCurrentWorkoutId_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCGetCurrentWorkoutIdArgs();
        // The empty argument struct is still read, so the struct's field-stop marker is consumed
        // before the message end.
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCGetCurrentWorkoutIdResult();
        try
        {
          // The handler receives only the cancellation token.
          result.Success = await _iAsync.PCGetCurrentWorkoutIdAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetCurrentWorkoutId", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetCurrentWorkoutId", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Without this flush a buffering transport could hold the reply until a later write.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCGetGroup call, addressed by the WorkoutId and GroupId pair in the same order
      /// PCDeleteGroup uses.
      /// </summary>
      public async Task PCGetGroup_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCGetGroupArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCGetGroupResult();
        try
        {
          // The handler's return value is written to the client as the single Success field of the
          // result struct.
          result.Success = await _iAsync.PCGetGroupAsync(args.WorkoutId, args.GroupId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetGroup", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // If writing the normal reply fails after its header was sent, this second header
          // follows on the same output protocol.
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetGroup", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCGetworkout call. The message name keeps the lower-case "w" exactly as
      /// written, and the client must send that same spelling to reach this method.
      /// </summary>
      public async Task PCGetworkout_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCGetworkoutArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCGetworkoutResult();
        try
        {
          // Looks up by WorkoutId alone, and whatever the handler returns is serialised as is.
          result.Success = await _iAsync.PCGetworkoutAsync(args.WorkoutId, cancellationToken);
          // The reply name must match "PCGetworkout" exactly, including its case, for the client
          // to pair it with its request.
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetworkout", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetworkout", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCGetWorkouts call that takes a start and end date.
      /// </summary>
      public async Task PCGetWorkouts_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCGetWorkoutsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCGetWorkoutsResult();
        try
        {
          // StartDate and EndDate are passed as they were read, with no ordering or range check
          // here. A start later than the end reaches the handler unchanged.
          result.Success = await _iAsync.PCGetWorkoutsAsync(args.StartDate, args.EndDate, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetWorkouts", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // The same transport rule as the other methods applies: rethrow, and write no reply.
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCGetWorkouts", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCLoadWorkout call, which takes a workout id and a PushToServer flag.
      /// </summary>
      public async Task PCLoadWorkout_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCLoadWorkoutArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCLoadWorkoutResult();
        try
        {
          // PushToServer is passed alongside WorkoutId, and any difference between true and false
          // is decided by the handler, not here.
          result.Success = await _iAsync.PCLoadWorkoutAsync(args.WorkoutId, args.PushToServer, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCLoadWorkout", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // The error reply keeps the original seqid, so the client can match the failure to its
          // PCLoadWorkout request.
          await oprot.WriteMessageBeginAsync(new TMessage("PCLoadWorkout", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCPollGroupStatus call. It has no arguments, so a client can call it
      /// repeatedly with an empty request.
      /// </summary>
      public async Task PCPollGroupStatus_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCPollGroupStatusArgs();
        // Still reads the empty struct, keeping the input protocol in step with the message
        // framing.
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCPollGroupStatusResult();
        try
        {
          // The handler's returned status becomes the Success payload of each poll's reply.
          result.Success = await _iAsync.PCPollGroupStatusAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCPollGroupStatus", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCPollGroupStatus", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCReverseset call, keyed by GroupId, and structured the same way as
      /// PCAdvanceSet_ProcessAsync.
      /// </summary>
      public async Task PCReverseset_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCReversesetArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCReversesetResult();
        try
        {
          // The handler's return value is carried back in Success. The message name keeps the
          // lower-case "s" of "PCReverseset".
          result.Success = await _iAsync.PCReversesetAsync(args.GroupId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCReverseset", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          // Uses the same "PCReverseset" spelling as the reply header above, so the client matches
          // success and failure replies alike.
          await oprot.WriteMessageBeginAsync(new TMessage("PCReverseset", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCSetMode call, which takes a single Enabled flag.
      /// </summary>
      public async Task PCSetMode_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCSetModeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCSetModeResult();
        try
        {
          // Enabled is passed straight through, and the handler's return value becomes the reply
          // payload.
          result.Success = await _iAsync.PCSetModeAsync(args.Enabled, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCSetMode", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          // The error reply does not say whether the mode change took effect before the handler
          // threw.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCSetMode", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCStartGroups call, which takes a collection of group ids in GroupsIds.
      /// </summary>
      public async Task PCStartGroups_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCStartGroupsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCStartGroupsResult();
        try
        {
          // The handler's task yields no value, so nothing is assigned to result. The Reply still
          // writes the result struct, and that empty reply is what tells the client the call
          // finished without error.
          await _iAsync.PCStartGroupsAsync(args.GroupsIds, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCStartGroups", TMessageType.Reply, seqid), cancellationToken); 
          // Writing the result struct even when it carries no data keeps the reply shape the same
          // as the methods that return values.
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // If the transport fails here, the client gets neither a Reply nor an Exception message
          // and can only see the broken connection.
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCStartGroups", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles one PCStopGroups call, the counterpart to PCStartGroups, taking the same GroupsIds
      /// argument.
      /// </summary>
      public async Task PCStopGroups_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.PCStopGroupsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.PCStopGroupsResult();
        try
        {
          // Like PCStartGroups, the handler returns nothing, and success is signalled only by the
          // Reply message type that follows.
          await _iAsync.PCStopGroupsAsync(args.GroupsIds, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("PCStopGroups", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errorMessage);
          }
          else
          {
            System.Console.Error.WriteLine(errorMessage);
          }
          // A failure part-way through the group list is reported as this single InternalError, so
          // the client cannot tell which groups were handled.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("PCStopGroups", TMessageType.Exception, seqid), cancellationToken); 
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Final flush for the last operation; every method ends with this same end-then-flush
        // pair.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

    }
  }
}
