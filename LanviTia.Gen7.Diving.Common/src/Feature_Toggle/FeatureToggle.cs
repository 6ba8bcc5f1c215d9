using LanviTia.Gen7.Diving.Common.Interfaces;

namespace LanviTia.Gen7.Diving.Common.Feature_Toggle
{
    /// <summary>
    /// The licence check behind IFeatureToggle. The licence is the interface-hub file the
    /// resources name ("interfacehub.bin", keyed by the hub serial number), whose format no file
    /// here shows; so no licence is ever found valid and every feature stays off: events keep the
    /// 8-diver limit, the RS-232 unlock and the licensed scoreboard protocols are unavailable.
    /// </summary>
    public class FeatureToggle : IFeatureToggle
    {
        public string InterfaceHubSerialNumber { get; private set; }

        public bool CanRunFullEvent => false;

        public bool Is232UnlockAvailable => false;

        public bool IsAlternateScoreboardAvailable => false;

        public void SetInterfaceHubSerialNumber(string serialNumber)
        {
            InterfaceHubSerialNumber = serialNumber;
        }
    }
}
