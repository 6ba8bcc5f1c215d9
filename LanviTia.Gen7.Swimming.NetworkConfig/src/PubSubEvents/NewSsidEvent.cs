/*
 * Prism pub/sub event carrying one SsidInfo for each network the device reports.
 */
using Prism.Events;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;

public class NewSsidEvent : PubSubEvent<SsidInfo>
{
}
