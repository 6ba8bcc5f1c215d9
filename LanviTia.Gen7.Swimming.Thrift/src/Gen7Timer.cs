#pragma warning disable 1591

namespace LanviTia.Gen7.Swimming.Thrift {

  /// <summary>
  /// Service definition for interacting with Gen7 timer
  /// </summary>
  public partial class Gen7Timer {
    public partial class Client : global::Thrift.TBaseClient, System.IDisposable, IAsync
    {
      /// <summary>
      /// Takes no inputs besides the token, so the args struct is written with no parameters and
      /// the message name alone selects the operation. The segment list comes back in the result's
      /// success field.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftSerialSegment>> GetAllSerialSegmentsAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // The first argument must equal the server's operation name character for character,
        // because the server dispatches on it. Call marks the message as a request that expects a
        // reply, and SeqId is stamped from the client's current sequence value.
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetAllSerialSegments", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAllSerialSegmentsArgs();
        // Writing the args struct between WriteMessageBeginAsync and WriteMessageEndAsync places
        // the parameters inside the message framing; this operation has none to set.
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        // Flushing sends the buffered request to the transport. Without it the bytes could stay in
        // a buffer, and the read below would wait for the reply to a request that was never sent.
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        // Only the reply's Type is examined afterwards. Its name and sequence id are not compared
        // with the request, so whatever message is next on the input stream is taken as this
        // call's answer.
        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        // An Exception-typed reply carries a TApplicationException instead of a result struct, so
        // its body is decoded with TApplicationException.ReadAsync rather than as a result.
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          // The message is closed before the exception is thrown, so the reply's framing is
          // finished on the input protocol before control leaves the method.
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        // The result struct holds the server's outcome. At most its success field or, for some
        // operations, an exception field is filled, and __isset records which of them arrived.
        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAllSerialSegmentsResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // Testing __isset.success rather than the value tells an absent field apart from one
        // holding a default. For a list return, an unset field and a null list would otherwise
        // look the same.
        if (result.__isset.success)
        {
          return result.Success;
        }
        // Reached when the reply decoded without error but carried no success field. The caller
        // gets a MissingResult TApplicationException instead of a null list.
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetAllSerialSegments failed: unknown result");
      }

      /// <summary>
      /// Same request pattern as the serial-segment call, but this result can also hold a declared
      /// service exception in its e field, which is checked only after success.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession>> GetAllSessionsAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetAllSessions", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAllSessionsArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAllSessionsResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // Success is tested first, so a reply that set both fields would return the sessions
        // rather than throw.
        if (result.__isset.success)
        {
          return result.Success;
        }
        // When the server raised its declared exception, E is decoded into the result and thrown
        // as it arrived. Callers therefore catch the service's own exception type here, and a
        // TApplicationException only for protocol-level failures.
        if (result.__isset.e)
        {
          throw result.E;
        }
        // Neither a value nor E was present, so the reply is treated as incomplete and reported as
        // MissingResult with the operation name in the message.
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetAllSessions failed: unknown result");
      }

      /// <summary>
      /// Fetches one athlete by id. The reply gives either the athlete through success or the
      /// declared exception through e, checked in that order.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> GetAthleteAsync(int athleteId, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetAthlete", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAthleteArgs();
        // The id travels only inside the args struct; the message header carries just the
        // operation name, type and sequence id.
        args.AthleteId = athleteId;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAthleteResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // If the reply holds an athlete, the method returns here without looking at e.
        if (result.__isset.success)
        {
          return result.Success;
        }
        // A missing athlete or other server-side condition reported through E ends up here as a
        // thrown exception rather than as a null return.
        if (result.__isset.e)
        {
          throw result.E;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetAthlete failed: unknown result");
      }

      /// <summary>
      /// Sends teamId and expects a list of athletes. Only success is checked, so any reply without
      /// that field ends in MissingResult.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete>> GetAthletesAsync(int teamId, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetAthletes", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAthletesArgs();
        // teamId is sent as given; the client applies no range check, so zero or negative ids
        // reach the server unchanged.
        args.TeamId = teamId;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetAthletesResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetAthletes failed: unknown result");
      }

      /// <summary>
      /// Returns a Thrift enum value. Because an enum is a value type, Success holds its
      /// zero-valued default even when the server sent nothing, which is why __isset.success
      /// decides the outcome.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftBackplaneType> GetBackplaneTypeAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetBackplaneType", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetBackplaneTypeArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetBackplaneTypeResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // Example: a reply with no success field leaves Success at the enum's zero value, but
        // __isset.success stays false, so the method throws instead of returning that zero.
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetBackplaneType failed: unknown result");
      }

      /// <summary>
      /// Asks for the devices the timer reports as connected and returns them as a list of device
      /// nodes. An empty list is a valid success, distinct from the MissingResult case.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftGen7DeviceNode>> GetConnectedDevicesAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetConnectedDevices", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetConnectedDevicesArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetConnectedDevicesResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // An empty list still sets __isset.success when the server writes the field, so it is
        // returned rather than treated as missing.
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetConnectedDevices failed: unknown result");
      }

      /// <summary>
      /// Returns a plain int, where the __isset test matters most because int cannot be null.
      /// </summary>
      public async global::System.Threading.Tasks.Task<int> GetCourseNumberAssingmentAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // The operation name string must stay identical to the one the server registers, spelling
        // included, or the server will not recognise the call.
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCourseNumberAssingment", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCourseNumberAssingmentArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCourseNumberAssingmentResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // Example: a server answering 0 sets the flag and the method returns 0. A reply without
        // the field also leaves Success at 0, but the flag is false and the method throws
        // MissingResult.
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCourseNumberAssingment failed: unknown result");
      }

      /// <summary>
      /// courseId is an sbyte, so only values from -128 to 127 can be passed. The reply is either
      /// the current event and heat for that course or the declared exception E.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftEventHeatInfo> GetCurrentEventHeatAsync(sbyte courseId, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentEventHeat", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentEventHeatArgs();
        // The course id is the only parameter; the same sbyte course argument appears in the other
        // per-course calls below.
        args.CourseId = courseId;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentEventHeatResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          return result.Success;
        }
        // A course the server cannot answer for is reported through E and thrown here, not
        // returned as null.
        if (result.__isset.e)
        {
          throw result.E;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentEventHeat failed: unknown result");
      }

      /// <summary>
      /// Takes both a course and a lane, each as an sbyte, and returns that lane's current data.
      /// Only success is checked, so a reply without it becomes MissingResult.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> GetCurrentLaneDataAsync(sbyte courseId, sbyte laneNumber, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentLaneData", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentLaneDataArgs();
        args.CourseId = courseId;
        // Both fields are set before WriteAsync, because the struct is serialized once and nothing
        // set afterwards is sent.
        args.LaneNumber = laneNumber;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentLaneDataResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentLaneData failed: unknown result");
      }

      /// <summary>
      /// Returns the race update notifications the server currently holds, as a list. Each call is
      /// a separate request, so updates arrive only when this method is called.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftRaceUpdateNotification>> GetCurrentRaceUpdatesAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentRaceUpdates", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentRaceUpdatesArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentRaceUpdatesResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // The list is returned as decoded from the reply; an empty list still counts as success.
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentRaceUpdates failed: unknown result");
      }

      /// <summary>
      /// Returns the serial configuration as a raw byte array. The client does not parse or
      /// validate the bytes.
      /// </summary>
      public async global::System.Threading.Tasks.Task<byte[]> GetCurrentSerialConfigFileAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSerialConfigFile", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSerialConfigFileArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSerialConfigFileResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // The bytes come back exactly as they were sent in the binary field, with no decoding on
        // this side.
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentSerialConfigFile failed: unknown result");
      }

      /// <summary>
      /// Returns a byte array of a raw ASN log from the current session logs
      /// </summary>
      public async global::System.Threading.Tasks.Task<byte[]> GetCurrentSessionRawLogsAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        // The whole log arrives as a single binary field, so all of it is decoded into
        // result.Success and held in memory before the method returns.
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSessionRawLogs", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSessionRawLogsArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSessionRawLogsResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // An empty array with the field set is returned as success; only a missing field leads to
        // MissingResult.
        if (result.__isset.success)
        {
          return result.Success;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentSessionRawLogs failed: unknown result");
      }

      /// <summary>
      /// Returns the current swim event for one course. It checks success, then the declared
      /// exception E, then falls back to MissingResult.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> GetCurrentSwimEventAsync(sbyte courseId, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimEvent", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSwimEventArgs();
        args.CourseId = courseId;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSwimEventResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          return result.Success;
        }
        // Any E sent by the server is thrown without being wrapped, so its type and message reach
        // the caller unchanged.
        if (result.__isset.e)
        {
          throw result.E;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentSwimEvent failed: unknown result");
      }

      /// <summary>
      /// Two flags travel with the course id, and the server uses them to decide how much of the
      /// heat to include. The client forwards them as given and does not check them against each
      /// other, so includeSplits true with includeLanes false is sent unchanged.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> GetCurrentSwimHeatAsync(sbyte courseId, bool includeLanes, bool includeSplits, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimHeat", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSwimHeatArgs();
        args.CourseId = courseId;
        args.IncludeLanes = includeLanes;
        // All three arguments must be set before the struct is written, because WriteAsync
        // serializes the struct once.
        args.IncludeSplits = includeSplits;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSwimHeatResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          return result.Success;
        }
        // Like the other course-based calls, a failure the server declares comes back in E and is
        // thrown here.
        if (result.__isset.e)
        {
          throw result.E;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentSwimHeat failed: unknown result");
      }

      /// <summary>
      /// Returns one status entry per lane of the current heat on the given course, or throws the
      /// declared exception E.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftLaneStatus>> GetCurrentSwimHeatStatusAsync(sbyte courseId, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetCurrentSwimHeatStatus", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSwimHeatStatusArgs();
        args.CourseId = courseId;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetCurrentSwimHeatStatusResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          // The list keeps the order in which the server wrote the entries; the client neither
          // sorts nor filters it.
          return result.Success;
        }
        if (result.__isset.e)
        {
          throw result.E;
        }
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetCurrentSwimHeatStatus failed: unknown result");
      }

      /// <summary>
      /// Requests the events of one session as a list. Their order is the order the server wrote
      /// them, because the decoded List preserves wire order.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.List<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent>> GetEventsSequenceForSessionAsync(int sessionId, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetEventsSequenceForSession", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetEventsSequenceForSessionArgs();
        // sessionId is passed through without any check; an unknown id can only show up as a
        // missing success field, since this method does not test for E.
        args.SessionId = sessionId;
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetEventsSequenceForSessionResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        if (result.__isset.success)
        {
          return result.Success;
        }
        // This method has no branch for E, so any reply without success ends in this MissingResult
        // error.
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetEventsSequenceForSession failed: unknown result");
      }

      /// <summary>
      /// Fetches the factory default swimming settings as one struct. It sends no arguments and
      /// reads nothing from the client's own state.
      /// </summary>
      public async global::System.Threading.Tasks.Task<global::LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimmingSettings> GetFactoryDefaultsAsync(global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        await OutputProtocol.WriteMessageBeginAsync(new global::Thrift.Protocol.Entities.TMessage("GetFactoryDefaults", global::Thrift.Protocol.Entities.TMessageType.Call, SeqId), cancellationToken);
        var args = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetFactoryDefaultsArgs();
        await args.WriteAsync(OutputProtocol, cancellationToken);
        await OutputProtocol.WriteMessageEndAsync(cancellationToken);
        await OutputProtocol.Transport.FlushAsync(cancellationToken);

        var msg = await InputProtocol.ReadMessageBeginAsync(cancellationToken);
        if (msg.Type == global::Thrift.Protocol.Entities.TMessageType.Exception) {
          var x = await global::Thrift.TApplicationException.ReadAsync(InputProtocol, cancellationToken);
          await InputProtocol.ReadMessageEndAsync(cancellationToken);
          throw x;
        }

        var result = new global::LanviTia.Gen7.Swimming.Thrift.Gen7Timer.InternalStructs.GetFactoryDefaultsResult();
        await result.ReadAsync(InputProtocol, cancellationToken);
        await InputProtocol.ReadMessageEndAsync(cancellationToken);
        // The settings struct is returned as decoded. The caller receives the instance created
        // while reading the reply, not a shared object.
        if (result.__isset.success)
        {
          return result.Success;
        }
        // Reached when the reply has no settings; a caller that needs defaults must handle this
        // exception, because the method never returns null.
        throw new global::Thrift.TApplicationException(global::Thrift.TApplicationException.ExceptionType.MissingResult, "GetFactoryDefaults failed: unknown result");
      }

    }
  }
}
