/*
 * Serves one group of remote calls on a Thrift server. Each ProcessAsync method reads a call's
 * argument struct from the input protocol, hands its fields to the _iAsync handler, and writes the
 * outcome to the output protocol under the request's sequence id. A successful call goes back as a
 * Reply message carrying a result struct. Any other failure is logged through _logger, or printed
 * to standard error when _logger is null, and is answered with an Exception message holding a
 * generic internal-error TApplicationException. Transport failures are rethrown rather than
 * answered, and every answered call ends by closing the message and flushing the transport.
 */
using Thrift;
using Thrift.Collections;
using System;
using System.Threading;
using System.Threading.Tasks;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Transport.Server;
using Microsoft.Extensions.Logging;
using Polly;

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer {
    public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
    {
      /// <summary>
      /// Handles one GetLaneDetectionStatus call. The message header has already been consumed by
      /// the time this runs, since the method starts with the argument struct and receives seqid as
      /// a parameter; reading arguments, calling the handler and writing the reply then happen in
      /// that fixed order.
      /// </summary>
      public async Task GetLaneDetectionStatus_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        // Argument reading sits outside the try, so a malformed or truncated request throws
        // straight to the caller and no reply of any kind is written for it.
        var args = new InternalStructs.GetLaneDetectionStatusArgs();
        await args.ReadAsync(iprot, cancellationToken);
        // Finishing the incoming message before producing any output leaves the input protocol at
        // the next request boundary.
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetLaneDetectionStatusResult();
        try
        {
          // The handler runs before anything is written, so if it throws, the output is still
          // empty and the catch below can start a clean Exception message instead of a
          // half-written Reply.
          result.Success = await _iAsync.GetLaneDetectionStatusAsync(args.CourseId, cancellationToken);
          // The reply reuses the request's seqid, which is how the client pairs this response with
          // its outstanding call; a request sent with seqid 7 gets a Reply header with seqid 7.
          await oprot.WriteMessageBeginAsync(new TMessage("GetLaneDetectionStatus", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // A transport error means the connection itself failed, so it is rethrown rather than
          // answered, and the end-of-message and flush steps below are skipped as well.
          throw;
        }
        catch (Exception ex)
        {
          // The text names the processor's type, not the failing method, and carries only
          // ex.Message; the logger also receives the exception object, while the console fallback
          // prints just this line.
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          // The client only learns that an internal error happened; the handler's own exception
          // message is not sent across the wire.
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          // Same seqid as the request but with message type Exception, so the client treats this
          // call as failed instead of reading a result struct.
          await oprot.WriteMessageBeginAsync(new TMessage("GetLaneDetectionStatus", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // Both answered outcomes fall through to here, so the success and failure paths each close
        // the message once.
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushing pushes the buffered reply onto the wire; without it a buffered transport could
        // keep holding the response.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Same read, call and reply sequence as GetLaneDetectionStatus_ProcessAsync, for a call
      /// whose handler takes no parameters.
      /// </summary>
      public async Task GetLaneUpdates_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        // Even with no parameters, the empty argument struct must still be read so the input
        // stream moves past it to the message end.
        var args = new InternalStructs.GetLaneUpdatesArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetLaneUpdatesResult();
        try
        {
          // A cancellation or any other non-transport exception from the handler lands in the
          // general catch below and becomes an internal-error reply.
          result.Success = await _iAsync.GetLaneUpdatesAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetLaneUpdates", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetLaneUpdates", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Unlike the other calls here, this one has a declared application error: a
      /// ThriftErrorException thrown by the handler is sent back inside a normal Reply rather than
      /// as an internal error.
      /// </summary>
      public async Task GetLastCompletedSwimHeat_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetLastCompletedSwimHeatArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetLastCompletedSwimHeatResult();
        try
        {
          // The inner try catches only the declared error type; anything else escapes to the outer
          // catch and becomes a generic InternalError.
          try
          {
            result.Success = await _iAsync.GetLastCompletedSwimHeatAsync(args.CourseId, cancellationToken);
          }
          catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException tex)
          {
            // Storing the exception in the result's E field delivers it to the client as part of
            // the reply; Success keeps its default because the assignment above never completed.
            result.E = tex;
          }
          // This header is written after either inner outcome, so a declared error still travels
          // with message type Reply, not Exception.
          await oprot.WriteMessageBeginAsync(new TMessage("GetLastCompletedSwimHeat", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          // A ThriftErrorException never reaches this point, so only undeclared failures are
          // logged here.
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetLastCompletedSwimHeat", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetLatestDebugLog, a parameterless call answered entirely from the handler's
      /// return value.
      /// </summary>
      public async Task GetLatestDebugLog_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetLatestDebugLogArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetLatestDebugLogResult();
        try
        {
          // The handler's return value is stored in Success unchanged; nothing here inspects or
          // limits it.
          result.Success = await _iAsync.GetLatestDebugLogAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetLatestDebugLog", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // As in the other methods, rethrowing leaves the output protocol without a reply for
          // this seqid.
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetLatestDebugLog", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetLatestLog, whose request carries a single Chunk value that selects what the
      /// handler returns.
      /// </summary>
      public async Task GetLatestLog_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetLatestLogArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetLatestLogResult();
        try
        {
          // Chunk goes to the handler without any range check here; a bad value is only reported
          // back if the handler throws, and then only as the generic internal error.
          result.Success = await _iAsync.GetLatestLogAsync(args.Chunk, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetLatestLog", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            // Without a logger this is the only trace of the failure on the server side, and it
            // omits the stack trace.
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetLatestLog", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetLatestLogChunkCount; the request carries no fields and the count comes entirely
      /// from the handler.
      /// </summary>
      public async Task GetLatestLogChunkCount_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetLatestLogChunkCountArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetLatestLogChunkCountResult();
        try
        {
          // The handler result becomes the reply's Success field as is.
          result.Success = await _iAsync.GetLatestLogChunkCountAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetLatestLogChunkCount", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetLatestLogChunkCount", TMessageType.Exception, seqid), cancellationToken);
          // The application exception is serialized right after its Exception header, so the
          // client reads header and payload as one message.
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetMeetsWithSessions, a parameterless call following the shared read, call and
      /// reply sequence.
      /// </summary>
      public async Task GetMeetsWithSessions_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetMeetsWithSessionsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetMeetsWithSessionsResult();
        try
        {
          // Any handler failure other than a transport error is converted below, so the client
          // never sees a partial Success value.
          result.Success = await _iAsync.GetMeetsWithSessionsAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetMeetsWithSessions", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetMeetsWithSessions", TMessageType.Exception, seqid), cancellationToken);
          // Writing x after the header gives the client the InternalError type and the fixed
          // message text.
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetNodeInfoUpdates, another parameterless call with the shared sequence.
      /// </summary>
      public async Task GetNodeInfoUpdates_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetNodeInfoUpdatesArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetNodeInfoUpdatesResult();
        try
        {
          // The handler is awaited to completion before the reply header goes out, so the response
          // is sent only once the result is known.
          result.Success = await _iAsync.GetNodeInfoUpdatesAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetNodeInfoUpdates", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetNodeInfoUpdates", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // The flush is the last step; a caller awaiting this method knows the reply has been
        // handed to the transport when it returns.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetPlatformType, a parameterless call with the shared sequence.
      /// </summary>
      public async Task GetPlatformType_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetPlatformTypeArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetPlatformTypeResult();
        try
        {
          result.Success = await _iAsync.GetPlatformTypeAsync(cancellationToken);
          // The method name in the header must match the call name the client sent, or the client
          // cannot match the reply to its call.
          await oprot.WriteMessageBeginAsync(new TMessage("GetPlatformType", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetPlatformType", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetPowerState, a parameterless call with the shared sequence.
      /// </summary>
      public async Task GetPowerState_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetPowerStateArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetPowerStateResult();
        try
        {
          // No declared exceptions exist for this call, so every handler failure ends in the
          // general catch below.
          result.Success = await _iAsync.GetPowerStateAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetPowerState", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetPowerState", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetProductionLogData, a parameterless call with the shared sequence.
      /// </summary>
      public async Task GetProductionLogData_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetProductionLogDataArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetProductionLogDataResult();
        try
        {
          result.Success = await _iAsync.GetProductionLogDataAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetProductionLogData", TMessageType.Reply, seqid), cancellationToken); 
          // The result struct is written only on the success path; on failure the client receives
          // the application exception instead.
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetProductionLogData", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetRawLogForEventHeat, whose request carries two fields that both go to the
      /// handler.
      /// </summary>
      public async Task GetRawLogForEventHeat_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetRawLogForEventHeatArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetRawLogForEventHeatResult();
        try
        {
          // CourseId and RaceNumber are passed in that order and unchecked; validation, if any, is
          // up to the handler.
          result.Success = await _iAsync.GetRawLogForEventHeatAsync(args.CourseId, args.RaceNumber, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetRawLogForEventHeat", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetRawLogForEventHeat", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetRecordsForEvent, whose request carries one EventId.
      /// </summary>
      public async Task GetRecordsForEvent_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetRecordsForEventArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetRecordsForEventResult();
        try
        {
          // EventId is forwarded as read from the request; whatever the handler returns becomes
          // Success.
          result.Success = await _iAsync.GetRecordsForEventAsync(args.EventId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetRecordsForEvent", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetRecordsForEvent", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles GetSataSpeedTestResult, a parameterless call with the shared sequence.
      /// </summary>
      public async Task GetSataSpeedTestResult_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.GetSataSpeedTestResultArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.GetSataSpeedTestResultResult();
        try
        {
          // A handler exception here skips the reply header below, so the catch can write a
          // complete Exception message on an empty output.
          result.Success = await _iAsync.GetSataSpeedTestResultAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("GetSataSpeedTestResult", TMessageType.Reply, seqid), cancellationToken); 
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          string errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
          if(_logger != null){
            _logger.LogError(ex, errorMessage);
          }
          else {
            Console.Error.WriteLine(errorMessage);
          }
          TApplicationException x = new TApplicationException
          (TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("GetSataSpeedTestResult", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // The final flush sends this reply; the transport is not closed here, so the connection
        // stays open for further calls.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

    }

  }
}
