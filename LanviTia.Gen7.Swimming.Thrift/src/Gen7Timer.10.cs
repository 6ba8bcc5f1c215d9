/*
 * Server-side request handlers for one Thrift service, each turning an incoming call message into
 * a call on the _iAsync handler and writing back a reply under the same sequence id. Every handler
 * follows the same path: deserialize the argument struct from iprot, consume the message end,
 * await the handler, then write either a Reply carrying the result struct or an Exception message
 * carrying a TApplicationException. Transport failures are rethrown, so no reply is attempted on a
 * broken connection. Any other failure is logged through _logger when present, or to standard
 * error otherwise. The only shared state is those two fields, and each handler finishes by ending
 * the message and flushing oprot.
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
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.SharedData;

namespace LanviTia.Gen7.Swimming.Thrift
{
  public partial class Gen7Timer
  {
    public partial class AsyncProcessor : ITAsyncProcessor
    {
      /// <summary>
      /// Handles StartSlowStep, passing the course id and the slow-timing flag to the handler and
      /// sending its return value back as Success. The caller must already have read the message
      /// header, because this method starts reading at the argument struct and uses seqid from that
      /// header.
      /// </summary>
      public async Task StartSlowStep_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.StartSlowStepArgs();
        // Reads every argument field from the input protocol, so any field the client did not send
        // keeps the struct's default value.
        await args.ReadAsync(iprot, cancellationToken);
        // The message end must be consumed before anything is written, so the input protocol is
        // positioned at the next request when this handler returns.
        await iprot.ReadMessageEndAsync(cancellationToken);
        // The result struct is created before the call so the reply path can write it straight
        // after Success is filled in.
        var result = new InternalStructs.StartSlowStepResult();
        try
        {
          // An exception from the handler skips both writes below and jumps to the error path, so
          // no half-written Reply message precedes the Exception message.
          result.Success = await _iAsync.StartSlowStepAsync(args.CourseId, args.UseSlowTiming, cancellationToken);
          // Echoing seqid lets the client match this reply to its pending request, since several
          // requests may share one connection.
          await oprot.WriteMessageBeginAsync(new TMessage("StartSlowStep", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // A transport failure means the connection cannot carry a reply, so it propagates to the
          // caller without logging and without the message end or flush at the bottom.
          throw;
        }
        catch (Exception ex)
        {
          // The logged text holds the processor's full type name and the exception message, and
          // the exception object itself also goes to the logger, so the stack trace is kept on the
          // server side.
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          // _logger may be null, and then the console's error stream is the fallback, so an error
          // is never dropped silently.
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          // The client receives only this fixed InternalError text, never ex.Message, so the
          // failure's details stay in the server log.
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          // The Exception message type tells the client to read a TApplicationException instead of
          // the result struct, while seqid still ties it to the request.
          await oprot.WriteMessageBeginAsync(new TMessage("StartSlowStep", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        // Both the Reply path and the Exception path reach this line, so the message is closed
        // exactly once whichever branch ran.
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Without the flush, a buffered transport could hold the reply and the client would wait
        // for it.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles StartXbeeTestSequence, forwarding the TimeInSeconds argument and returning the
      /// handler's value as Success. Apart from the method name in both TMessage headers, the flow
      /// matches StartSlowStep: read the args, end the input message, call the handler, reply or
      /// report InternalError, then end the message and flush.
      /// </summary>
      public async Task StartXbeeTestSequence_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.StartXbeeTestSequenceArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.StartXbeeTestSequenceResult();
        try
        {
          // TimeInSeconds is passed on as read; this method applies no range check, so a zero or
          // negative value reaches the handler unchanged.
          result.Success = await _iAsync.StartXbeeTestSequenceAsync(args.TimeInSeconds, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("StartXbeeTestSequence", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // Rethrowing leaves the connection-level failure to whatever runs this processor, and no
          // Exception message is written for it.
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("StartXbeeTestSequence", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles StopAdcStreams for one course id. The handler's task returns no value, so the
      /// reply is an empty result struct whose arrival only signals that the call finished without
      /// an error.
      /// </summary>
      public async Task StopAdcStreams_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.StopAdcStreamsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.StopAdcStreamsResult();
        try
        {
          // Success is never assigned here; the result written below carries no return value from
          // the call.
          await _iAsync.StopAdcStreamsAsync(args.CourseId, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("StopAdcStreams", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // As in the other handlers, only transport failures escape this method; all other
          // exceptions become an InternalError reply.
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("StopAdcStreams", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles SyncTimeOfDayToServer, passing the TimeOfDay argument to the handler. The call
      /// returns nothing, so a successful reply is the empty result struct and a failure becomes
      /// the generic InternalError message.
      /// </summary>
      public async Task SyncTimeOfDayToServer_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.SyncTimeOfDayToServerArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.SyncTimeOfDayToServerResult();
        try
        {
          // The value is handed over exactly as deserialized; this method does no conversion or
          // validation of it.
          await _iAsync.SyncTimeOfDayToServerAsync(args.TimeOfDay, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("SyncTimeOfDayToServer", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          // The exception type is InternalError whatever the handler threw, so the client cannot
          // tell one failure cause from another through this reply.
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("SyncTimeOfDayToServer", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestBeeper with the NewVolume argument and replies with an empty result once the
      /// handler's task completes.
      /// </summary>
      public async Task TestBeeper_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestBeeperArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestBeeperResult();
        try
        {
          // NewVolume is forwarded with no range check in this method, so any bounds on it must be
          // enforced by the handler.
          await _iAsync.TestBeeperAsync(args.NewVolume, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestBeeper", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          // The same logger-or-console choice as in every other handler; with no logger
          // configured, only the message text is printed and the stack trace is not.
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestBeeper", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestException, which takes no arguments; the args struct is still read so that the
      /// input stream moves past the empty argument struct to the message end.
      /// </summary>
      public async Task TestException_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestExceptionArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestExceptionResult();
        try
        {
          // Any exception escaping this call, apart from TTransportException, reaches the client
          // only as the generic InternalError, not as its own type or text.
          await _iAsync.TestExceptionAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestException", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // A TTransportException from the handler itself is rethrown as well, so it ends the
          // request without any reply being written.
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestException", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestExternalStorage, which takes no arguments, and returns the handler's value to
      /// the client as Success.
      /// </summary>
      public async Task TestExternalStorage_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestExternalStorageArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestExternalStorageResult();
        try
        {
          // If the handler throws, Success is never set and the result struct is not written; the
          // Exception message replaces it.
          result.Success = await _iAsync.TestExternalStorageAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestExternalStorage", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestExternalStorage", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // Flushing here, and not in the caller, means each reply is sent as soon as this request
        // has been handled.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestGpioLed with two separate arguments, WifiLed and BluetoothLed, both forwarded
      /// in one handler call, and replies with an empty result on success.
      /// </summary>
      public async Task TestGpioLed_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestGpioLedArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestGpioLedResult();
        try
        {
          // Both values go to the handler in the order the handler signature takes them; swapping
          // them here would not be caught by the protocol.
          await _iAsync.TestGpioLedAsync(args.WifiLed, args.BluetoothLed, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestGpioLed", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestGpioLed", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestGpioPower with no arguments and returns the handler's value as Success,
      /// following the same read, call, reply, end, flush order.
      /// </summary>
      public async Task TestGpioPower_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestGpioPowerArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestGpioPowerResult();
        try
        {
          // The await must complete before the reply header is written, so the client sees either
          // this value or an error, never both.
          result.Success = await _iAsync.TestGpioPowerAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestGpioPower", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestGpioPower", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestMiscHardware, which takes no arguments, and sends back the handler's return
      /// value as Success.
      /// </summary>
      public async Task TestMiscHardware_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestMiscHardwareArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestMiscHardwareResult();
        try
        {
          result.Success = await _iAsync.TestMiscHardwareAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestMiscHardware", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          // No error message is written here, so the client learns of a transport failure only
          // through the connection itself.
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestMiscHardware", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestRetrieveWirelessScanResults with no arguments and returns whatever the handler
      /// produces as Success.
      /// </summary>
      public async Task TestRetrieveWirelessScanResults_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestRetrieveWirelessScanResultsArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestRetrieveWirelessScanResultsResult();
        try
        {
          // The handler's result is written as-is by the result struct; this method does not
          // inspect or filter it.
          result.Success = await _iAsync.TestRetrieveWirelessScanResultsAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestRetrieveWirelessScanResults", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestRetrieveWirelessScanResults", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestScanWirelessDevices, passing the Ssid argument to the handler and returning
      /// its value as Success.
      /// </summary>
      public async Task TestScanWirelessDevices_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestScanWirelessDevicesArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestScanWirelessDevicesResult();
        try
        {
          // Ssid is forwarded as read; if the client omitted it, the handler receives the args
          // struct's default for that field.
          result.Success = await _iAsync.TestScanWirelessDevicesAsync(args.Ssid, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestScanWirelessDevices", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestScanWirelessDevices", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestSetComLoopback with the IsOn flag and replies with an empty result once the
      /// handler has finished.
      /// </summary>
      public async Task TestSetComLoopback_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestSetComLoopbackArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestSetComLoopbackResult();
        try
        {
          // The same handler receives both the on and off requests, with IsOn telling it which one
          // was asked for.
          await _iAsync.TestSetComLoopbackAsync(args.IsOn, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestSetComLoopback", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestSetComLoopback", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestStartSataSpeedTest, which takes no arguments and returns nothing, so the reply
      /// only confirms that the handler's task finished without an exception.
      /// </summary>
      public async Task TestStartSataSpeedTest_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestStartSataSpeedTestArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestStartSataSpeedTestResult();
        try
        {
          // The reply is not written until this task completes, so the client's wait lasts as long
          // as the handler's awaited work.
          await _iAsync.TestStartSataSpeedTestAsync(cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestStartSataSpeedTest", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestStartSataSpeedTest", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        await oprot.Transport.FlushAsync(cancellationToken);
      }

      /// <summary>
      /// Handles TestTimingBusIntegrity with the WhileOn argument and replies with an empty result
      /// on success. Like every handler here, it ends the message and flushes on both the success
      /// and error paths, and skips both only when a transport exception is rethrown.
      /// </summary>
      public async Task TestTimingBusIntegrity_ProcessAsync(int seqid, TProtocol iprot, TProtocol oprot, CancellationToken cancellationToken)
      {
        var args = new InternalStructs.TestTimingBusIntegrityArgs();
        await args.ReadAsync(iprot, cancellationToken);
        await iprot.ReadMessageEndAsync(cancellationToken);
        var result = new InternalStructs.TestTimingBusIntegrityResult();
        try
        {
          // WhileOn is forwarded unchanged; how it affects the check is decided by the handler,
          // not here.
          await _iAsync.TestTimingBusIntegrityAsync(args.WhileOn, cancellationToken);
          await oprot.WriteMessageBeginAsync(new TMessage("TestTimingBusIntegrity", TMessageType.Reply, seqid), cancellationToken);
          await result.WriteAsync(oprot, cancellationToken);
        }
        catch (TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          var errMsg = $"Error occurred in {GetType().FullName}: {ex.Message}";
          if (_logger != null)
          {
            _logger.LogError(ex, errMsg);
          }
          else
          {
            Console.Error.WriteLine(errMsg);
          }
          var x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          await oprot.WriteMessageBeginAsync(new TMessage("TestTimingBusIntegrity", TMessageType.Exception, seqid), cancellationToken);
          await x.WriteAsync(oprot, cancellationToken);
        }
        await oprot.WriteMessageEndAsync(cancellationToken);
        // This flush is the last step of the request; once it returns, the caller can read the
        // next message from the same connection.
        await oprot.Transport.FlushAsync(cancellationToken);
      }

    }
  }
}
