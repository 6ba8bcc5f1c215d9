/*
 * Each method serves one remote call for the asynchronous processor. It decodes that call's
 * argument struct from iprot, passes the fields to the _iAsync handler, and writes a Reply or
 * Exception message to oprot under the same name and sequence id, then flushes. The caller must
 * already have read the message header, because each method starts at the argument struct.
 * Transport failures are rethrown to the caller. Any other failure is logged through _logger, or
 * to standard error when no logger is set, and is sent as an InternalError application exception.
 * Nine methods also catch a Types.ThriftErrorException from the handler, store it in the result's
 * E field and send it inside a normal reply.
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

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer {
    public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
    {
      /// <summary>
      /// Handles SetEventHeatHomeGuestSwapState and passes CourseId and SwapState to the handler.
      /// Nothing is set on the result here, so a successful reply only tells the client that the
      /// call finished. No handler exception is mapped to a declared error, so every failure other
      /// than a transport failure reaches the client as the generic InternalError.
      /// </summary>
      public async Task SetEventHeatHomeGuestSwapState_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetEventHeatHomeGuestSwapStateArgs();
        // Argument decoding happens outside the try block. A read or protocol failure here leaves
        // the method before any reply is written and propagates to the caller.
        await args.ReadAsync(iprot, cancellationToken);
        // The message end is consumed before anything is written, which completes the inbound
        // message on iprot.
        await iprot.ReadMessageEndAsync(cancellationToken);
        // The result struct stays empty and is serialized as the reply body only when the handler
        // returns normally.
        var result = new InternalStructs.SetEventHeatHomeGuestSwapStateResult();
        try
        {
          // The handler is awaited inside the try block, so its exceptions reach the catch blocks
          // below instead of escaping the method.
          await _iAsync.SetEventHeatHomeGuestSwapStateAsync(args.CourseId, args.SwapState, cancellationToken);
          // The reply reuses the incoming seqid so the client can match this response to its
          // request.
          await oprot.WriteMessageBeginAsync(new TMessage("SetEventHeatHomeGuestSwapState", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // A transport exception means the connection itself failed. It is rethrown without an
          // error reply, which leaves handling to the caller.
          throw;
        }
        catch (Exception ex)
        {
          // The text combines the processor's runtime type name with ex.Message.
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            // The logger receives the exception object as well as the text, so its stack trace is
            // recorded.
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            // Without a logger only the one-line message goes to standard error, and no stack
            // trace is written.
            Console.Error.WriteLine(errorMessage);
          }

          // The client gets only this fixed InternalError text. ex.Message is not sent and appears
          // only in the log.
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          // The Exception message type tells the client to decode an application exception instead
          // of the result struct.
          await oprot.WriteMessageBeginAsync(new TMessage("SetEventHeatHomeGuestSwapState", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // The success path and the error path both reach this point, so each request handled
        // without a transport failure closes exactly one outgoing message.
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushing sends the buffered message. Until then, a buffering transport may hold the
        // response and the client keeps waiting.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetFalseStart and forwards CourseId, RaceId and FalseStart. Like the swap-state
      /// call it has no declared error, so any handler failure other than a transport failure
      /// reaches the client as InternalError.
      /// </summary>
      public async Task SetFalseStart_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetFalseStartArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetFalseStartResult();
        try
        {
          // Unlike the lane calls, this one also passes RaceId, and no Types.ThriftErrorException
          // catch wraps it.
          await _iAsync.SetFalseStartAsync(args.CourseId, args.RaceId, args.FalseStart, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetFalseStart", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // This catch must stay above catch (Exception). C# rejects a specific catch placed after
          // a general one, and without this catch, transport failures would trigger an attempt to
          // write an error reply.
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetFalseStart", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetFinishTime for one lane and forwards CourseId, LaneNumber and Time. A
      /// Types.ThriftErrorException from the handler is stored in the result and sent in a normal
      /// Reply, while other failures still become InternalError.
      /// </summary>
      public async Task SetFinishTime_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetFinishTimeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetFinishTimeResult();
        try
        {
          // The inner try covers only the handler call, so only the handler's own declared error
          // is folded into the result. Anything else goes on to the outer catches.
          try
          {
            await _iAsync.SetFinishTimeAsync(args.CourseId, args.LaneNumber, args.Time, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // Once E is set, result.WriteAsync serializes the error field, so the reply reports
            // the declared error instead of plain success.
            result.E = e;
          }
          // This point is reached both after success and after a caught ThriftErrorException, so
          // both cases are sent as a Reply with the request's seqid.
          await oprot.WriteMessageBeginAsync(new TMessage("SetFinishTime", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetFinishTime", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneDq and passes CourseId, LaneNumber and the IsDq flag. A
      /// Types.ThriftErrorException from the handler goes into the reply's E field, as in
      /// SetFinishTime.
      /// </summary>
      public async Task SetLaneDq_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneDqArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneDqResult();
        try
        {
          try
          {
            await _iAsync.SetLaneDqAsync(args.CourseId, args.LaneNumber, args.IsDq, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // E is the only result field set in this method. After a successful call it stays
            // unset, and the reply carries no error.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneDq", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          // A failure inside result.WriteAsync above also lands in this catch, because the writes
          // share the outer try with the handler call.
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneDq", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneExhib with CourseId, LaneNumber and IsExhib. It follows the same
      /// declared-error pattern as SetLaneDq.
      /// </summary>
      public async Task SetLaneExhib_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneExhibArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneExhibResult();
        try
        {
          try
          {
            // IsExhib is forwarded exactly as decoded. This method applies no validation to the
            // lane number or the flag.
            await _iAsync.SetLaneExhibAsync(args.CourseId, args.LaneNumber, args.IsExhib, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneExhib", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneExhib", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneFinishArm, which takes only CourseId and LaneNumber and no flag argument. A
      /// Types.ThriftErrorException is returned in the reply's E field.
      /// </summary>
      public async Task SetLaneFinishArm_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneFinishArmArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneFinishArmResult();
        try
        {
          try
          {
            await _iAsync.SetLaneFinishArmAsync(args.CourseId, args.LaneNumber, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // The declared error replaces the success result rather than ending the call. The
            // method still writes a Reply, not an Exception message.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneFinishArm", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneFinishArm", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneMinusTouch with CourseId and LaneNumber only. Its error mapping is the same
      /// as SetLaneFinishArm's.
      /// </summary>
      public async Task SetLaneMinusTouch_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneMinusTouchArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneMinusTouchResult();
        try
        {
          try
          {
            await _iAsync.SetLaneMinusTouchAsync(args.CourseId, args.LaneNumber, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneMinusTouch", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // Every method builds the same text, so a log line does not identify which remote call
          // failed. Only the exception details distinguish them.
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneMinusTouch", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneNoShow and passes CourseId, LaneNumber and IsNoShow. A
      /// Types.ThriftErrorException becomes the reply's E field.
      /// </summary>
      public async Task SetLaneNoShow_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneNoShowArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneNoShowResult();
        try
        {
          try
          {
            await _iAsync.SetLaneNoShowAsync(args.CourseId, args.LaneNumber, args.IsNoShow, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // The caught exception object is sent as is. The client sees whatever fields the
            // handler filled in.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneNoShow", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneNoShow", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneOnOff with CourseId, LaneNumber and IsOn. A Types.ThriftErrorException is
      /// returned in the reply, and other failures become InternalError.
      /// </summary>
      public async Task SetLaneOnOff_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneOnOffArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneOnOffResult();
        try
        {
          try
          {
            await _iAsync.SetLaneOnOffAsync(args.CourseId, args.LaneNumber, args.IsOn, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneOnOff", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // Rethrowing keeps the original stack trace because a bare throw is used instead of
          // throw with the variable.
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneOnOff", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLanePlusTouch, the counterpart of SetLaneMinusTouch, with the same two
      /// arguments and the same declared-error handling.
      /// </summary>
      public async Task SetLanePlusTouch_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLanePlusTouchArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLanePlusTouchResult();
        try
        {
          try
          {
            await _iAsync.SetLanePlusTouchAsync(args.CourseId, args.LaneNumber, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLanePlusTouch", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLanePlusTouch", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetLaneSplitArm with CourseId and LaneNumber. Its shape matches SetLaneFinishArm,
      /// and a Types.ThriftErrorException is returned in the reply's E field.
      /// </summary>
      public async Task SetLaneSplitArm_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetLaneSplitArmArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetLaneSplitArmResult();
        try
        {
          try
          {
            await _iAsync.SetLaneSplitArmAsync(args.CourseId, args.LaneNumber, cancellationToken);
          }
          catch (Types.ThriftErrorException e)
          {
            // If the handler throws any other exception type, E stays unset and the outer catch
            // replaces the reply with an InternalError message.
            result.E = e;
          }
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneSplitArm", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetLaneSplitArm", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetMeasureMode. Here MeasureModeOn comes before CourseId, followed by InputPowerOn
      /// and EnableSyncMessages. No declared error is mapped, so handler failures reach the client
      /// only as InternalError.
      /// </summary>
      public async Task SetMeasureMode_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetMeasureModeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetMeasureModeResult();
        try
        {
          // The arguments are positional. Swapping two of the same type would still compile, so
          // this order must match the parameters of SetMeasureModeAsync.
          await _iAsync.SetMeasureModeAsync(args.MeasureModeOn, args.CourseId, args.InputPowerOn, args.EnableSyncMessages, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetMeasureMode", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetMeasureMode", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetPoolDefaults and forwards seven pool-wide fields: FirstLane, LanesInPool,
      /// PoolLength, PoolUnit, LaneMapping, FarEndLaneMapping and AlwaysOffLanesString. No CourseId
      /// is sent, and there is no declared error, so any handler failure becomes InternalError.
      /// </summary>
      public async Task SetPoolDefaults_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetPoolDefaultsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetPoolDefaultsResult();
        try
        {
          // All values go to the handler exactly as decoded. This method does no range or null
          // checks on any field.
          await _iAsync.SetPoolDefaultsAsync(args.FirstLane, args.LanesInPool, args.PoolLength, args.PoolUnit, args.LaneMapping, args.FarEndLaneMapping, args.AlwaysOffLanesString, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetPoolDefaults", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetPoolDefaults", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SetPoolSettingsForTesting with CourseId, LanesInPool, LanesReversed,
      /// UseLongCourse, NearEndDelay and FarEndDelay. The processor dispatches it like any other
      /// call, with no declared error and no extra restriction.
      /// </summary>
      public async Task SetPoolSettingsForTesting_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SetPoolSettingsForTestingArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SetPoolSettingsForTestingResult();
        try
        {
          // The delays and flags are forwarded unchecked. Any limits on them are applied only by
          // the handler, if at all.
          await _iAsync.SetPoolSettingsForTestingAsync(args.CourseId, args.LanesInPool, args.LanesReversed, args.UseLongCourse, args.NearEndDelay, args.FarEndDelay, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SetPoolSettingsForTesting", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errorMessage = $"Error occurred in {this.GetType().FullName}: {ex.Message}";

          if (this._logger != null)
          {
            this._logger.LogError(ex, errorMessage);
          }
          else
          {
            Console.Error.WriteLine(errorMessage);
          }

          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SetPoolSettingsForTesting", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // As in every method here, the outgoing message is closed and flushed even after an
        // internal error, so the client always receives a complete message unless the transport
        // failed.
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

    }

  }
}
