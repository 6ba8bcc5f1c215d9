/*
 * Answers Gen7 timer requests that arrive over Thrift, one handler per remote method, and all of
 * them follow the same sequence. Each handler reads that method's argument struct from iprot and
 * closes the incoming message. It then awaits the matching method on the processor's _iAsync
 * implementation and writes a Reply message carrying the method name, the request's seqid and a
 * result struct. Transport failures are rethrown. Any other exception is logged to _logger, or to
 * standard error when there is no logger, and goes back to the client as an InternalError
 * TApplicationException. RequestReset and RestoreOriginalPadTime are different: they place a
 * ThriftErrorException into the result's E field, which keeps it a normal Reply.
 */
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.Thrift
{
	/// <summary>
	/// Primary methods for responding to Gen7 Timer activities
	/// </summary>
	public partial class Gen7Timer
	{
		public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
		{
			/// <summary>
			/// Handles RequestLatestLog. The request has no parameters, yet its argument struct is
			/// still read so that iprot moves past the struct before the message end. The reply
			/// carries an empty result, so the client only learns that the handler completed.
			/// </summary>
			public async System.Threading.Tasks.Task RequestLatestLog_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.RequestLatestLogArgs();
				// Decoding happens outside the try block. If the request is malformed, the
				// exception leaves this method and no reply is written for this seqid.
				await args.ReadAsync(iprot, cancellationToken);
				// The incoming message must be closed before a reply is started on oprot. This
				// keeps iprot aligned for the next message read from the same connection.
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.RequestLatestLogResult();
				try
				{
					// The handler is awaited before any reply bytes are written. If it throws,
					// oprot is still untouched, so the catch below can begin a fresh Exception
					// message.
					await _iAsync.RequestLatestLogAsync(cancellationToken);
					// Echoing seqid lets the client match this reply to its call. The name string
					// is written exactly as given and must stay identical to the remote method
					// name.
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestLatestLog", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					// A transport failure means the connection itself is failing. It is rethrown
					// instead of being answered, so the caller of this method gets the exception
					// and no reply write is attempted on that transport.
					throw;
				}
				catch (System.Exception ex)
				{
					// Suppose the handler throws with the message "busy" on a plain AsyncProcessor
					// instance. The text becomes "Error occurred in
					// LanviTia.Gen7.Swimming.Thrift.Gen7Timer+AsyncProcessor: busy", because
					// FullName gives the runtime type and uses '+' for a nested class.
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					// A logger is optional. Without one, the error text still reaches standard
					// error, but the exception's stack trace is not printed.
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					// The client sees only this fixed text and the InternalError type. The detail
					// of the original exception stays on the server side.
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					// Using the Exception message type instead of Reply tells the client to decode
					// a TApplicationException in place of the method's result struct.
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestLatestLog", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				// These two calls sit outside the try, so both the reply path and the exception
				// path end the message and flush the buffered bytes to the transport. A failure
				// here propagates to the caller.
				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles RequestNodeTempVoltageMoisture. It takes no parameters and returns no value,
			/// and it follows the same read, invoke, reply or InternalError sequence as
			/// RequestLatestLog.
			/// </summary>
			public async System.Threading.Tasks.Task RequestNodeTempVoltageMoisture_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.RequestNodeTempVoltageMoistureArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.RequestNodeTempVoltageMoistureResult();
				try
				{
					// This method has no inner catch. A ThriftErrorException thrown here is
					// therefore not sent as a declared error; it reaches the general catch and
					// becomes an InternalError.
					await _iAsync.RequestNodeTempVoltageMoistureAsync(cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestNodeTempVoltageMoisture", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestNodeTempVoltageMoisture", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles RequestReset. Unlike the parameterless requests, a declared
			/// ThriftErrorException from the handler is returned inside the result instead of being
			/// treated as an internal failure.
			/// </summary>
			public async System.Threading.Tasks.Task RequestReset_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.RequestResetArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.RequestResetResult();
				try
				{
					try
					{
						// CourseId is taken from the decoded arguments. If the request omitted
						// that field, the value the argument struct holds by default is passed on.
						await _iAsync.RequestResetAsync(args.CourseId, cancellationToken);
					}
					catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e)
					{
						// Storing the error in result.E means the reply below is still sent with
						// the Reply message type, but it carries the error field. Nothing is
						// logged on this path.
						result.E = e;
					}
					// This runs whether or not the handler threw ThriftErrorException. A
					// successful reset and a declared error therefore both produce one Reply
					// message.
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestReset", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestReset", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles RequestStartupDiagnosticsZip. It takes no parameters and sends back an empty
			/// result, and any failure other than a transport failure becomes an InternalError.
			/// </summary>
			public async System.Threading.Tasks.Task RequestStartupDiagnosticsZip_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.RequestStartupDiagnosticsZipArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.RequestStartupDiagnosticsZipResult();
				try
				{
					// Nothing the handler produces is copied into result. Whatever the call does
					// happens on the server side, and the client receives only the
					// acknowledgement.
					await _iAsync.RequestStartupDiagnosticsZipAsync(cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestStartupDiagnosticsZip", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestStartupDiagnosticsZip", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles RequestTimerVoltages, which has the same parameterless shape as
			/// RequestLatestLog: an empty args struct is read and an empty result struct is
			/// written.
			/// </summary>
			public async System.Threading.Tasks.Task RequestTimerVoltages_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.RequestTimerVoltagesArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.RequestTimerVoltagesResult();
				try
				{
					await _iAsync.RequestTimerVoltagesAsync(cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestTimerVoltages", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					// Rethrowing here also skips WriteMessageEndAsync and the flush at the end of
					// the method, so no partial reply is completed on a failing transport.
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RequestTimerVoltages", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles RestoreOriginalPadTime. Like RequestReset, it turns a declared
			/// ThriftErrorException into result.E and still sends a normal Reply.
			/// </summary>
			public async System.Threading.Tasks.Task RestoreOriginalPadTime_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.RestoreOriginalPadTimeArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.RestoreOriginalPadTimeResult();
				try
				{
					try
					{
						// The course and lane values come straight from the decoded arguments, in
						// the order the handler expects: CourseId first, then LaneNumber.
						await _iAsync.RestoreOriginalPadTimeAsync(args.CourseId, args.LaneNumber, cancellationToken);
					}
					catch (LanviTia.Gen7.Swimming.Thrift.Types.ThriftErrorException e)
					{
						result.E = e;
					}
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RestoreOriginalPadTime", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("RestoreOriginalPadTime", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceDq, which sets or clears a flag for one lane of one heat. A failure
			/// of any kind other than transport comes back as an InternalError.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceDq_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceDqArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceDqResult();
				try
				{
					// HeatId, LaneId and IsDq are passed in that order. Because the result is
					// empty, the client cannot see the outcome beyond whether an exception message
					// came back.
					await _iAsync.SavedRaceDqAsync(args.HeatId, args.LaneId, args.IsDq, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceDq", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceDq", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceExhibition, which has the same heat, lane and boolean shape as
			/// SavedRaceDq but carries IsExhibition.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceExhibition_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceExhibitionArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceExhibitionResult();
				try
				{
					// If the handler throws here, it throws before WriteMessageBeginAsync, so the
					// catch writes only an Exception message and never a half-written Reply.
					await _iAsync.SavedRaceExhibitionAsync(args.HeatId, args.LaneId, args.IsExhibition, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceExhibition", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceExhibition", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceNoShow, another heat, lane and boolean request, whose flag is
			/// IsNoShow.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceNoShow_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceNoShowArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceNoShowResult();
				try
				{
					// A ThriftErrorException from this call is not caught separately. It is logged
					// and reported as an InternalError, the same as any other exception.
					await _iAsync.SavedRaceNoShowAsync(args.HeatId, args.LaneId, args.IsNoShow, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceNoShow", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceNoShow", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRacePromoteBackup, which identifies the target by heat and lane only
			/// and sends back an empty result.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRacePromoteBackup_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRacePromoteBackupArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRacePromoteBackupResult();
				try
				{
					// Both identifiers are forwarded unchanged. Any checking of their range or
					// existence is left to the handler, and a failure there surfaces as an
					// InternalError.
					await _iAsync.SavedRacePromoteBackupAsync(args.HeatId, args.LaneId, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRacePromoteBackup", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRacePromoteBackup", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceRestoreOriginalPad, which also takes only a heat and a lane. It is
			/// separate from RestoreOriginalPadTime, which takes a course and a lane and can return
			/// a declared error.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceRestoreOriginalPad_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceRestoreOriginalPadArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceRestoreOriginalPadResult();
				try
				{
					// The call completes before the reply begins, so the client receives its Reply
					// only once the handler's task has finished.
					await _iAsync.SavedRaceRestoreOriginalPadAsync(args.HeatId, args.LaneId, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceRestoreOriginalPad", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceRestoreOriginalPad", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceSetBackupDiscards. Three independent flags, A, B and C, are
			/// forwarded together in one call for the given heat and lane.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceSetBackupDiscards_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceSetBackupDiscardsArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceSetBackupDiscardsResult();
				try
				{
					// The three discard flags are passed positionally as A, B, C. Reordering the
					// arguments here would silently swap which flag each position receives.
					await _iAsync.SavedRaceSetBackupDiscardsAsync(args.HeatId, args.LaneId, args.ShouldDiscardA, args.ShouldDiscardB, args.ShouldDiscardC, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceSetBackupDiscards", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceSetBackupDiscards", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceSetSplitTime, which addresses one split within a lane of a heat and
			/// supplies a type and a time value for it.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceSetSplitTime_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceSetSplitTimeArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceSetSplitTimeResult();
				try
				{
					// The arguments are forwarded in the order HeatId, LaneId, SplitId, Type,
					// Time. No conversion or validation happens here; the decoded values go to the
					// handler unchanged.
					await _iAsync.SavedRaceSetSplitTimeAsync(args.HeatId, args.LaneId, args.SplitId, args.Type, args.Time, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceSetSplitTime", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceSetSplitTime", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}

			/// <summary>
			/// Handles SavedRaceSetTime, which has the same shape as SavedRaceSetSplitTime minus
			/// the split identifier, so it targets the lane as a whole.
			/// </summary>
			public async System.Threading.Tasks.Task SavedRaceSetTime_ProcessAsync(int seqid, global::Thrift.Protocol.TProtocol iprot, global::Thrift.Protocol.TProtocol oprot, System.Threading.CancellationToken cancellationToken)
			{
				var args = new InternalStructs.SavedRaceSetTimeArgs();
				await args.ReadAsync(iprot, cancellationToken);
				await iprot.ReadMessageEndAsync(cancellationToken);
				var result = new InternalStructs.SavedRaceSetTimeResult();
				try
				{
					// Cancellation is only passed through. If the handler throws because the token
					// was cancelled, that exception is not a transport exception, so it is logged
					// and reported as an InternalError.
					await _iAsync.SavedRaceSetTimeAsync(args.HeatId, args.LaneId, args.Type, args.Time, cancellationToken);
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceSetTime", global::Thrift.Protocol.Entities.TMessageType.Reply, seqid), cancellationToken);
					await result.WriteAsync(oprot, cancellationToken);
				}
				catch (global::Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					var errorMessage = "Error occurred in " + GetType().FullName + ": " + ex.Message;
					if (_logger is not null)
					{
						_logger.LogError(ex, errorMessage);
					}
					else
					{
						System.Console.Error.WriteLine(errorMessage);
					}
					var x = new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
					await oprot.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("SavedRaceSetTime", global::Thrift.Protocol.Entities.TMessageType.Exception, seqid), cancellationToken);
					await x.WriteAsync(oprot, cancellationToken);
				}

				// This is the last step for both outcomes. The message end closes either the Reply
				// or the Exception envelope, and the flush sends it before the method returns.
				await oprot.WriteMessageEndAsync(cancellationToken);
				await oprot.Transport.FlushAsync(cancellationToken);
			}
		}

	}
}
