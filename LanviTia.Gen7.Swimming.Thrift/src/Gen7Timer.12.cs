/*
 * Defines the Thrift argument and result structs for the SetMeasureMode, StartAdcStreams,
 * StopAdcStreams and ClearAdcLaneDevice calls of Gen7Timer. Each argument struct pairs private
 * backing fields with an Isset struct of flags, and each property setter raises its flag.
 * WriteAsync puts only flagged fields on the wire, ReadAsync fills fields back through those
 * setters, and Equals, GetHashCode, ToString and DeepCopy consult the same flags, so "unset" and
 * "set to the default value" stay distinct everywhere. The result structs carry no fields: they
 * read by skipping every incoming field and write an empty struct. Every read and write is
 * bracketed by a recursion-depth increment and a decrement in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using global::Thrift;
using global::Thrift.Collections;
using global::Thrift.Protocol;
using global::Thrift.Protocol.Entities;
using global::Thrift.Protocol.Utilities;
using global::Thrift.Transport;
using global::Thrift.Transport.Client;
using global::Thrift.Transport.Server;
using global::Microsoft.Extensions.Logging;
using System.Buffers;

namespace LanviTia.Gen7.Swimming.Thrift
{
	public partial class Gen7Timer
	{
		public partial class InternalStructs
		{
			public partial class SetMeasureModeArgs : TBase
			{
				/// <summary>
				/// Holds one presence flag per field, all false on a new instance. A field counts
				/// as present only after its property setter runs or a caller sets the flag
				/// directly.
				/// </summary>
				public struct Isset
				{
					public bool measureModeOn;

					public bool courseId;

					public bool inputPowerOn;

					public bool enableSyncMessages;
				}

				/// <summary>
				/// Compares field by field in declaration order. Two fields match when both are
				/// unset, whatever their stored values, or when both are set and hold equal values.
				/// An unset field never matches a set one, even one set to the type's default.
				/// </summary>
				public override bool Equals(object that)
				{
					SetMeasureModeArgs setMeasureModeArgs = that as SetMeasureModeArgs;
					if (setMeasureModeArgs == null)
					{
						return false;
					}
					// Returns early when both references name one instance, so the per-field
					// checks are skipped.
					if (this == setMeasureModeArgs)
					{
						return true;
					}
					// Each nested level checks that a flag agrees, then checks that value, and
					// only then moves on to the next field. The first mismatch falls through to
					// the final return false.
					if (__isset.measureModeOn == setMeasureModeArgs.__isset.measureModeOn)
					{
						if (!__isset.measureModeOn || object.Equals(MeasureModeOn, setMeasureModeArgs.MeasureModeOn))
						{
							if (__isset.courseId == setMeasureModeArgs.__isset.courseId)
							{
								if (!__isset.courseId || object.Equals(CourseId, setMeasureModeArgs.CourseId))
								{
									if (__isset.inputPowerOn == setMeasureModeArgs.__isset.inputPowerOn)
									{
										if (!__isset.inputPowerOn || object.Equals(InputPowerOn, setMeasureModeArgs.InputPowerOn))
										{
											// The last field decides the result directly, using
											// the same rule: flags must agree, and values are
											// compared only when set.
											return __isset.enableSyncMessages == setMeasureModeArgs.__isset.enableSyncMessages && (!__isset.enableSyncMessages || object.Equals(EnableSyncMessages, setMeasureModeArgs.EnableSyncMessages));
										}
									}
								}
							}
						}
					}
					return false;
				}

				/// <summary>
				/// Folds in only the set fields, so instances that Equals treats as equal,
				/// including ones differing only in unset values, get the same hash. Arithmetic is
				/// unchecked by default, so large products wrap instead of throwing.
				/// </summary>
				public override int GetHashCode()
				{
					// Starts from the seed 157, which is also the hash of an instance with no
					// field set. Each set field then multiplies the running value by 397 and adds
					// its own hash.
					int num = 157;
					if (__isset.measureModeOn)
					{
						num = num * 397 + MeasureModeOn.GetHashCode();
					}
					if (__isset.courseId)
					{
						num = num * 397 + CourseId.GetHashCode();
					}
					if (__isset.inputPowerOn)
					{
						num = num * 397 + InputPowerOn.GetHashCode();
					}
					if (__isset.enableSyncMessages)
					{
						num = num * 397 + EnableSyncMessages.GetHashCode();
					}
					return num;
				}

				/// <summary>
				/// Lists only set fields, so an instance with nothing set prints as
				/// "SetMeasureMode_args()".
				/// </summary>
				public override string ToString()
				{
					StringBuilder stringBuilder = new StringBuilder("SetMeasureMode_args(");
					int num = 0;
					if (__isset.measureModeOn)
					{
						// The counter is tested before it is incremented, so the first printed
						// field gets no separator and each later one is prefixed with ", ".
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("MeasureModeOn: ");
						MeasureModeOn.ToString(stringBuilder, true);
					}
					if (__isset.courseId)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("CourseId: ");
						CourseId.ToString(stringBuilder, true);
					}
					if (__isset.inputPowerOn)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("InputPowerOn: ");
						InputPowerOn.ToString(stringBuilder, true);
					}
					if (__isset.enableSyncMessages)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("EnableSyncMessages: ");
						EnableSyncMessages.ToString(stringBuilder, true);
					}
					stringBuilder.Append(')');
					return stringBuilder.ToString();
				}
			}
			/// <summary>
			/// Has no fields, so the reply for this call carries nothing but the empty struct
			/// itself.
			/// </summary>
			public class SetMeasureModeResult : TBase
			{
				/// <summary>
				/// Consumes a whole struct from the protocol, discarding each field up to the Stop
				/// marker, so a peer that sends extra fields still leaves the stream positioned
				/// after the struct.
				/// </summary>
				public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
				{
					// Raises the protocol's nesting counter before reading. The finally block
					// lowers it again, so the count stays balanced even when a read throws or is
					// cancelled.
					iprot.IncrementRecursionDepth();
					try
					{
						await iprot.ReadStructBeginAsync(cancellationToken);
						TField field;
						while (true)
						{
							field = await iprot.ReadFieldBeginAsync(cancellationToken);
							if (field.Type == TType.Stop)
							{
								break;
							}
							// The field ID is read and thrown away because no ID is recognised
							// here. Every field is skipped according to its wire type.
							_ = field.ID;
							await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
							await iprot.ReadFieldEndAsync(cancellationToken);
						}
						await iprot.ReadStructEndAsync(cancellationToken);
					}
					finally
					{
						iprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Writes a struct with no fields: begin, the Stop marker, end.
				/// </summary>
				public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
				{
					oprot.IncrementRecursionDepth();
					try
					{
						TStruct struc = new TStruct("SetMeasureMode_result");
						await oprot.WriteStructBeginAsync(struc, cancellationToken);
						// The Stop marker is always written, because the reader loop on the other
						// side only ends when it sees it.
						await oprot.WriteFieldStopAsync(cancellationToken);
						await oprot.WriteStructEndAsync(cancellationToken);
					}
					finally
					{
						oprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// With no state to copy, a fresh instance is a complete copy.
				/// </summary>
				public InternalStructs.SetMeasureModeResult DeepCopy()
				{
					return new InternalStructs.SetMeasureModeResult();
				}

				/// <summary>
				/// Any other instance of this type is equal, since there is no field that could
				/// differ. Null and other types are not equal.
				/// </summary>
				public override bool Equals(object that)
				{
					if (!(that is InternalStructs.SetMeasureModeResult))
					{
						return false;
					}
					return true;
				}

				/// <summary>
				/// A constant hash matches Equals, which treats all instances as equal. It is the
				/// same seed the argument structs start from.
				/// </summary>
				public override int GetHashCode()
				{
					return 157;
				}

				/// <summary>
				/// Always produces "SetMeasureMode_result()".
				/// </summary>
				public override string ToString()
				{
					StringBuilder stringBuilder = new StringBuilder("SetMeasureMode_result(");
					stringBuilder.Append(')');
					return stringBuilder.ToString();
				}
			}
			/// <summary>
			/// Carries the three arguments of the StartAdcStreams call: field 1 is an i32 speed,
			/// field 2 is an i32-encoded mode enum, and field 3 is a byte course id.
			/// </summary>
			public class StartAdcStreamsArgs : TBase
			{
				public struct Isset
				{
					public bool speed;

					public bool mode;

					public bool courseId;
				}

				/// <summary>
				/// The backing fields keep their C# defaults until assigned. Readers should check
				/// the matching __isset flag before trusting a value.
				/// </summary>
				private int _speed;

				private Types.ThriftInputStatusTestMode _mode;

				private sbyte _courseId;

				/// <summary>
				/// The flag struct is public, so a caller can clear a flag to leave that field out
				/// of WriteAsync, Equals and ToString without changing the stored value.
				/// </summary>
				public Isset __isset;

				public int Speed
				{
					get
					{
						return _speed;
					}
					set
					{
						// Assigning through the property always marks the field present, even when
						// the value equals the default.
						__isset.speed = true;
						_speed = value;
					}
				}

				public Types.ThriftInputStatusTestMode Mode
				{
					get
					{
						return _mode;
					}
					set
					{
						__isset.mode = true;
						_mode = value;
					}
				}

				public sbyte CourseId
				{
					get
					{
						return _courseId;
					}
					set
					{
						__isset.courseId = true;
						_courseId = value;
					}
				}

				/// <summary>
				/// Loops over incoming fields until the Stop marker, dispatching on field ID. Any
				/// field whose ID is unknown or whose wire type does not match the expected type is
				/// skipped, not rejected, so that field just stays unset.
				/// </summary>
				public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
				{
					iprot.IncrementRecursionDepth();
					try
					{
						await iprot.ReadStructBeginAsync(cancellationToken);
						TField field;
						while (true)
						{
							field = await iprot.ReadFieldBeginAsync(cancellationToken);
							if (field.Type == TType.Stop)
							{
								break;
							}
							// IDs 1, 2 and 3 must match the IDs that WriteAsync assigns. Changing
							// one side alone would make that field be skipped on read.
							short iD = field.ID;
							int value;
							switch (iD)
							{
							case 1:
								if (field.Type == TType.I32)
								{
									value = await iprot.ReadI32Async(cancellationToken);
									Speed = value;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							case 2:
								if (field.Type == TType.I32)
								{
									value = await iprot.ReadI32Async(cancellationToken);
									// The enum arrives as a plain i32 and is cast without range
									// checking, so any integer the peer sends is stored as the
									// mode.
									Mode = (Types.ThriftInputStatusTestMode)value;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							case 3:
								if (field.Type == TType.Byte)
								{
									// A Thrift byte is signed, so course ids arrive as sbyte in
									// the range -128 to 127.
									sbyte value2 = await iprot.ReadByteAsync(cancellationToken);
									CourseId = value2;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							// Skipping by wire type consumes the entire unknown value, including
							// nested containers, so the next ReadFieldBeginAsync starts at a field
							// boundary.
							default:
								await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								break;
							}
							// Called once per field, whether it was read or skipped, to close the
							// field before the next one is read.
							await iprot.ReadFieldEndAsync(cancellationToken);
						}
						await iprot.ReadStructEndAsync(cancellationToken);
					}
					finally
					{
						iprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Writes the set fields in ID order, followed by the Stop marker. A struct with no
				/// flags set goes out as an empty struct.
				/// </summary>
				public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
				{
					oprot.IncrementRecursionDepth();
					try
					{
						TStruct struc = new TStruct("StartAdcStreams_args");
						await oprot.WriteStructBeginAsync(struc, cancellationToken);
						// One TField value is reused for all fields. Name, Type and ID are all
						// overwritten before each WriteFieldBeginAsync, so no data carries over
						// from the previous field.
						TField field = default(TField);
						if (__isset.speed)
						{
							field.Name = "speed";
							field.Type = TType.I32;
							field.ID = 1;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteI32Async(Speed, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						if (__isset.mode)
						{
							field.Name = "mode";
							field.Type = TType.I32;
							field.ID = 2;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							// The enum is sent as its underlying integer, which is the value
							// ReadAsync casts back on the other side.
							await oprot.WriteI32Async((int)Mode, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						if (__isset.courseId)
						{
							field.Name = "courseId";
							field.Type = TType.Byte;
							field.ID = 3;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteByteAsync(CourseId, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						// Ends the field list. Without it, the peer's read loop would run past the
						// struct.
						await oprot.WriteFieldStopAsync(cancellationToken);
						await oprot.WriteStructEndAsync(cancellationToken);
					}
					finally
					{
						oprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Copies each value only when its flag is set, then mirrors the source flag. Unset
				/// fields in the copy keep their defaults and stay unset, so the copy compares
				/// equal to the source.
				/// </summary>
				public InternalStructs.StartAdcStreamsArgs DeepCopy()
				{
					InternalStructs.StartAdcStreamsArgs startAdcStreamsArgs = new InternalStructs.StartAdcStreamsArgs();
					if (__isset.speed)
					{
						startAdcStreamsArgs.Speed = Speed;
					}
					// An explicit flag copy keeps the copy's presence state identical to the
					// source even when the field was not assigned.
					startAdcStreamsArgs.__isset.speed = __isset.speed;
					if (__isset.mode)
					{
						startAdcStreamsArgs.Mode = Mode;
					}
					startAdcStreamsArgs.__isset.mode = __isset.mode;
					if (__isset.courseId)
					{
						startAdcStreamsArgs.CourseId = CourseId;
					}
					startAdcStreamsArgs.__isset.courseId = __isset.courseId;
					return startAdcStreamsArgs;
				}

				/// <summary>
				/// Applies the same rule as the other argument structs: flags must agree, and
				/// values are compared only where both are set. For example, two instances with
				/// only Speed = 10 set are equal even if their unset Mode values differ.
				/// </summary>
				public override bool Equals(object that)
				{
					StartAdcStreamsArgs startAdcStreamsArgs = that as StartAdcStreamsArgs;
					if (startAdcStreamsArgs == null)
					{
						return false;
					}
					if (this == startAdcStreamsArgs)
					{
						return true;
					}
					if (__isset.speed == startAdcStreamsArgs.__isset.speed)
					{
						if (!__isset.speed || object.Equals(Speed, startAdcStreamsArgs.Speed))
						{
							if (__isset.mode == startAdcStreamsArgs.__isset.mode)
							{
								if (!__isset.mode || object.Equals(Mode, startAdcStreamsArgs.Mode))
								{
									// Course id is the final field, so its comparison is the
									// result once speed and mode have matched.
									return __isset.courseId == startAdcStreamsArgs.__isset.courseId && (!__isset.courseId || object.Equals(CourseId, startAdcStreamsArgs.CourseId));
								}
							}
						}
					}
					return false;
				}

				/// <summary>
				/// Mixes only set fields, in declaration order. For example, with only Speed = 10
				/// set, the result is 157 × 397 + 10 = 62329 + 10 = 62339, since an int hashes to
				/// itself. With nothing set, it stays 157.
				/// </summary>
				public override int GetHashCode()
				{
					int num = 157;
					if (__isset.speed)
					{
						num = num * 397 + Speed.GetHashCode();
					}
					if (__isset.mode)
					{
						num = num * 397 + Mode.GetHashCode();
					}
					if (__isset.courseId)
					{
						num = num * 397 + CourseId.GetHashCode();
					}
					return num;
				}

				/// <summary>
				/// Prints set fields as "Name: value", comma-separated, inside
				/// "StartAdcStreams_args(...)". Unset fields are omitted entirely.
				/// </summary>
				public override string ToString()
				{
					StringBuilder stringBuilder = new StringBuilder("StartAdcStreams_args(");
					int num = 0;
					if (__isset.speed)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("Speed: ");
						Speed.ToString(stringBuilder, true);
					}
					if (__isset.mode)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("Mode: ");
						Mode.ToString(stringBuilder, true);
					}
					if (__isset.courseId)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("CourseId: ");
						CourseId.ToString(stringBuilder, true);
					}
					stringBuilder.Append(')');
					return stringBuilder.ToString();
				}
			}
			/// <summary>
			/// Has no fields: the StartAdcStreams reply is an empty struct, read by skipping and
			/// written as just a Stop marker.
			/// </summary>
			public class StartAdcStreamsResult : TBase
			{
				public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
				{
					iprot.IncrementRecursionDepth();
					try
					{
						await iprot.ReadStructBeginAsync(cancellationToken);
						TField field;
						while (true)
						{
							field = await iprot.ReadFieldBeginAsync(cancellationToken);
							if (field.Type == TType.Stop)
							{
								break;
							}
							// No IDs are recognised, so each incoming field is skipped by its wire
							// type.
							_ = field.ID;
							await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
							await iprot.ReadFieldEndAsync(cancellationToken);
						}
						await iprot.ReadStructEndAsync(cancellationToken);
					}
					finally
					{
						iprot.DecrementRecursionDepth();
					}
				}

				public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
				{
					oprot.IncrementRecursionDepth();
					try
					{
						TStruct struc = new TStruct("StartAdcStreams_result");
						await oprot.WriteStructBeginAsync(struc, cancellationToken);
						await oprot.WriteFieldStopAsync(cancellationToken);
						await oprot.WriteStructEndAsync(cancellationToken);
					}
					finally
					{
						oprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// There is no state to copy, so a new instance is a full copy.
				/// </summary>
				public InternalStructs.StartAdcStreamsResult DeepCopy()
				{
					return new InternalStructs.StartAdcStreamsResult();
				}

				public override bool Equals(object that)
				{
					if (!(that is InternalStructs.StartAdcStreamsResult))
					{
						return false;
					}
					return true;
				}

				public override int GetHashCode()
				{
					return 157;
				}

				public override string ToString()
				{
					StringBuilder stringBuilder = new StringBuilder("StartAdcStreams_result(");
					stringBuilder.Append(')');
					return stringBuilder.ToString();
				}
			}
			/// <summary>
			/// Carries the single byte course id, as field 1, for the StopAdcStreams call.
			/// </summary>
			public class StopAdcStreamsArgs : TBase
			{
				public struct Isset
				{
					public bool courseId;
				}

				private sbyte _courseId;

				/// <summary>
				/// Public presence flag for the one field. Clearing it makes WriteAsync send an
				/// empty struct.
				/// </summary>
				public Isset __isset;

				public sbyte CourseId
				{
					get
					{
						return _courseId;
					}
					set
					{
						__isset.courseId = true;
						_courseId = value;
					}
				}

				public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
				{
					iprot.IncrementRecursionDepth();
					try
					{
						await iprot.ReadStructBeginAsync(cancellationToken);
						TField field;
						while (true)
						{
							field = await iprot.ReadFieldBeginAsync(cancellationToken);
							if (field.Type == TType.Stop)
							{
								break;
							}
							// With only one known ID, a simple test replaces the switch. A
							// non-byte field 1, or any other ID, is skipped.
							if (field.ID == 1)
							{
								if (field.Type == TType.Byte)
								{
									sbyte value = await iprot.ReadByteAsync(cancellationToken);
									CourseId = value;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
							}
							else
							{
								await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
							}
							await iprot.ReadFieldEndAsync(cancellationToken);
						}
						await iprot.ReadStructEndAsync(cancellationToken);
					}
					finally
					{
						iprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Emits field 1 only when course id is set. Otherwise only the Stop marker is
				/// written.
				/// </summary>
				public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
				{
					oprot.IncrementRecursionDepth();
					try
					{
						TStruct struc = new TStruct("StopAdcStreams_args");
						await oprot.WriteStructBeginAsync(struc, cancellationToken);
						TField field = default(TField);
						if (__isset.courseId)
						{
							field.Name = "courseId";
							field.Type = TType.Byte;
							field.ID = 1;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteByteAsync(CourseId, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						await oprot.WriteFieldStopAsync(cancellationToken);
						await oprot.WriteStructEndAsync(cancellationToken);
					}
					finally
					{
						oprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Copies course id only when it is set and mirrors the flag, so the copy compares
				/// equal to the source.
				/// </summary>
				public InternalStructs.StopAdcStreamsArgs DeepCopy()
				{
					InternalStructs.StopAdcStreamsArgs stopAdcStreamsArgs = new InternalStructs.StopAdcStreamsArgs();
					if (__isset.courseId)
					{
						stopAdcStreamsArgs.CourseId = CourseId;
					}
					stopAdcStreamsArgs.__isset.courseId = __isset.courseId;
					return stopAdcStreamsArgs;
				}

				public override bool Equals(object that)
				{
					StopAdcStreamsArgs stopAdcStreamsArgs = that as StopAdcStreamsArgs;
					if (stopAdcStreamsArgs == null)
					{
						return false;
					}
					if (this == stopAdcStreamsArgs)
					{
						return true;
					}
					// Equal when both leave course id unset, or both set it to the same value.
					return __isset.courseId == stopAdcStreamsArgs.__isset.courseId && (!__isset.courseId || object.Equals(CourseId, stopAdcStreamsArgs.CourseId));
				}

				/// <summary>
				/// Returns 157 when course id is unset, otherwise 157 × 397 plus the course id's
				/// hash.
				/// </summary>
				public override int GetHashCode()
				{
					int num = 157;
					if (__isset.courseId)
					{
						num = num * 397 + CourseId.GetHashCode();
					}
					return num;
				}

				/// <summary>
				/// Prints "StopAdcStreams_args()" when unset, otherwise the single "CourseId: "
				/// entry. The separator branch is never taken because there is at most one field.
				/// </summary>
				public override string ToString()
				{
					StringBuilder stringBuilder = new StringBuilder("StopAdcStreams_args(");
					int num = 0;
					if (__isset.courseId)
					{
						if (0 < num++)
						{
							stringBuilder.Append(", ");
						}
						stringBuilder.Append("CourseId: ");
						CourseId.ToString(stringBuilder, true);
					}
					stringBuilder.Append(')');
					return stringBuilder.ToString();
				}
			}
			/// <summary>
			/// Empty reply struct for StopAdcStreams: no fields are read or written, and all
			/// instances are equal with hash 157.
			/// </summary>
			public class StopAdcStreamsResult : TBase
			{
				public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
				{
					iprot.IncrementRecursionDepth();
					try
					{
						await iprot.ReadStructBeginAsync(cancellationToken);
						TField field;
						while (true)
						{
							field = await iprot.ReadFieldBeginAsync(cancellationToken);
							if (field.Type == TType.Stop)
							{
								break;
							}
							_ = field.ID;
							await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
							await iprot.ReadFieldEndAsync(cancellationToken);
						}
						await iprot.ReadStructEndAsync(cancellationToken);
					}
					finally
					{
						iprot.DecrementRecursionDepth();
					}
				}

				public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
				{
					oprot.IncrementRecursionDepth();
					try
					{
						TStruct struc = new TStruct("StopAdcStreams_result");
						await oprot.WriteStructBeginAsync(struc, cancellationToken);
						await oprot.WriteFieldStopAsync(cancellationToken);
						await oprot.WriteStructEndAsync(cancellationToken);
					}
					finally
					{
						oprot.DecrementRecursionDepth();
					}
				}

				public InternalStructs.StopAdcStreamsResult DeepCopy()
				{
					return new InternalStructs.StopAdcStreamsResult();
				}

				public override bool Equals(object that)
				{
					if (!(that is InternalStructs.StopAdcStreamsResult))
					{
						return false;
					}
					return true;
				}

				public override int GetHashCode()
				{
					return 157;
				}

				public override string ToString()
				{
					StringBuilder stringBuilder = new StringBuilder("StopAdcStreams_result(");
					stringBuilder.Append(')');
					return stringBuilder.ToString();
				}
			}
			public partial class ClearAdcLaneDeviceArgs : TBase
			{
				/// <summary>
				/// One presence flag for each of the four ClearAdcLaneDevice arguments, all false
				/// on a new instance.
				/// </summary>
				public struct Isset
				{
					public bool courseId;

					public bool eventEnd;

					public bool laneNumber;

					public bool type;
				}

				/// <summary>
				/// Field IDs on the wire: course id is 1 (byte), event end is 2 (i32 enum), lane
				/// number is 3 (byte) and type is 4 (i32 enum).
				/// </summary>
				private sbyte _courseId;

				private Types.ThriftTimingEventEnd _eventEnd;

				private sbyte _laneNumber;

				private Types.ThriftTimingEventType _type;

				public Isset __isset;

				public sbyte CourseId
				{
					get
					{
						return _courseId;
					}
					set
					{
						__isset.courseId = true;
						_courseId = value;
					}
				}

				public Types.ThriftTimingEventEnd EventEnd
				{
					get
					{
						return _eventEnd;
					}
					set
					{
						__isset.eventEnd = true;
						_eventEnd = value;
					}
				}

				public sbyte LaneNumber
				{
					get
					{
						return _laneNumber;
					}
					set
					{
						__isset.laneNumber = true;
						_laneNumber = value;
					}
				}

				public Types.ThriftTimingEventType Type
				{
					get
					{
						return _type;
					}
					set
					{
						__isset.type = true;
						_type = value;
					}
				}

				/// <summary>
				/// Shares one sbyte local between the two byte fields and one int local between the
				/// two enum fields. Each is assigned right before use, so no value leaks from one
				/// case to another.
				/// </summary>
				public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
				{
					iprot.IncrementRecursionDepth();
					try
					{
						await iprot.ReadStructBeginAsync(cancellationToken);
						TField field;
						while (true)
						{
							field = await iprot.ReadFieldBeginAsync(cancellationToken);
							if (field.Type == TType.Stop)
							{
								break;
							}
							short iD = field.ID;
							sbyte value;
							int value2;
							switch (iD)
							{
							case 1:
								if (field.Type == TType.Byte)
								{
									value = await iprot.ReadByteAsync(cancellationToken);
									CourseId = value;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							case 2:
								if (field.Type == TType.I32)
								{
									value2 = await iprot.ReadI32Async(cancellationToken);
									// Both enums are cast straight from the i32 the peer sent,
									// with no check that the value names a defined member.
									EventEnd = (Types.ThriftTimingEventEnd)value2;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							case 3:
								if (field.Type == TType.Byte)
								{
									value = await iprot.ReadByteAsync(cancellationToken);
									LaneNumber = value;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							case 4:
								if (field.Type == TType.I32)
								{
									value2 = await iprot.ReadI32Async(cancellationToken);
									Type = (Types.ThriftTimingEventType)value2;
								}
								else
								{
									await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								}
								break;
							default:
								await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
								break;
							}
							await iprot.ReadFieldEndAsync(cancellationToken);
						}
						await iprot.ReadStructEndAsync(cancellationToken);
					}
					finally
					{
						iprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Writes flagged fields in ID order 1 to 4, then the Stop marker. This must stay
				/// consistent with the IDs and wire types ReadAsync expects.
				/// </summary>
				public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
				{
					oprot.IncrementRecursionDepth();
					try
					{
						TStruct struc = new TStruct("ClearAdcLaneDevice_args");
						await oprot.WriteStructBeginAsync(struc, cancellationToken);
						TField field = default(TField);
						if (__isset.courseId)
						{
							field.Name = "courseId";
							field.Type = TType.Byte;
							field.ID = 1;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteByteAsync(CourseId, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						if (__isset.eventEnd)
						{
							field.Name = "eventEnd";
							field.Type = TType.I32;
							field.ID = 2;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteI32Async((int)EventEnd, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						if (__isset.laneNumber)
						{
							field.Name = "laneNumber";
							field.Type = TType.Byte;
							field.ID = 3;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteByteAsync(LaneNumber, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						if (__isset.type)
						{
							field.Name = "type";
							field.Type = TType.I32;
							field.ID = 4;
							await oprot.WriteFieldBeginAsync(field, cancellationToken);
							await oprot.WriteI32Async((int)Type, cancellationToken);
							await oprot.WriteFieldEndAsync(cancellationToken);
						}
						await oprot.WriteFieldStopAsync(cancellationToken);
						await oprot.WriteStructEndAsync(cancellationToken);
					}
					finally
					{
						oprot.DecrementRecursionDepth();
					}
				}

				/// <summary>
				/// Copies each set value through its setter and then mirrors every flag, so the
				/// copy has the same presence state and compares equal to the source.
				/// </summary>
				public InternalStructs.ClearAdcLaneDeviceArgs DeepCopy()
				{
					InternalStructs.ClearAdcLaneDeviceArgs clearAdcLaneDeviceArgs = new InternalStructs.ClearAdcLaneDeviceArgs();
					if (__isset.courseId)
					{
						clearAdcLaneDeviceArgs.CourseId = CourseId;
					}
					clearAdcLaneDeviceArgs.__isset.courseId = __isset.courseId;
					if (__isset.eventEnd)
					{
						clearAdcLaneDeviceArgs.EventEnd = EventEnd;
					}
					clearAdcLaneDeviceArgs.__isset.eventEnd = __isset.eventEnd;
					if (__isset.laneNumber)
					{
						clearAdcLaneDeviceArgs.LaneNumber = LaneNumber;
					}
					clearAdcLaneDeviceArgs.__isset.laneNumber = __isset.laneNumber;
					if (__isset.type)
					{
						clearAdcLaneDeviceArgs.Type = Type;
					}
					clearAdcLaneDeviceArgs.__isset.type = __isset.type;
					return clearAdcLaneDeviceArgs;
				}

				/// <summary>
				/// Checks course id, event end, lane number and type in order. Each pair must agree
				/// on its flag and, when set, on its value, and the first mismatch returns false.
				/// </summary>
				public override bool Equals(object that)
				{
					ClearAdcLaneDeviceArgs clearAdcLaneDeviceArgs = that as ClearAdcLaneDeviceArgs;
					if (clearAdcLaneDeviceArgs == null)
					{
						return false;
					}
					if (this == clearAdcLaneDeviceArgs)
					{
						return true;
					}
					if (__isset.courseId == clearAdcLaneDeviceArgs.__isset.courseId)
					{
						if (!__isset.courseId || object.Equals(CourseId, clearAdcLaneDeviceArgs.CourseId))
						{
							if (__isset.eventEnd == clearAdcLaneDeviceArgs.__isset.eventEnd)
							{
								if (!__isset.eventEnd || object.Equals(EventEnd, clearAdcLaneDeviceArgs.EventEnd))
								{
									if (__isset.laneNumber == clearAdcLaneDeviceArgs.__isset.laneNumber)
									{
										if (!__isset.laneNumber || object.Equals(LaneNumber, clearAdcLaneDeviceArgs.LaneNumber))
										{
											return __isset.type == clearAdcLaneDeviceArgs.__isset.type && (!__isset.type || object.Equals(Type, clearAdcLaneDeviceArgs.Type));
										}
									}
								}
							}
						}
					}
					return false;
				}

				/// <summary>
				/// Mixes only set fields, in declaration order, starting from 157 and multiplying
				/// by 397 before each addition. Instances equal under Equals therefore share a hash
				/// even when their unset values differ.
				/// </summary>
				public override int GetHashCode()
				{
					int num = 157;
					if (__isset.courseId)
					{
						num = num * 397 + CourseId.GetHashCode();
					}
					if (__isset.eventEnd)
					{
						num = num * 397 + EventEnd.GetHashCode();
					}
					if (__isset.laneNumber)
					{
						num = num * 397 + LaneNumber.GetHashCode();
					}
					if (__isset.type)
					{
						num = num * 397 + Type.GetHashCode();
					}
					return num;
				}
			}
		}
	}
}
