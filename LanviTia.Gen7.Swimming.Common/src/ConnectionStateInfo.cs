/*
 * Immutable snapshot of server comm state, connection type and address.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

public record ConnectionStateInfo(
  ServerCommState CommState,
  ServerConnectionType ConnectionType,
  string ServerAddress
);
