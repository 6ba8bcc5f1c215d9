using System;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// The link to the meet-management computer: it receives events and sends back dive results.
    /// </summary>
    public interface IDivingMeetManagement : IDisposable
    {
        /// <summary>The serial port of the meet-management link; set before Initialize.</summary>
        string PortName { get; set; }

        bool Initialize();

        bool SendDiveResult(Dive dive, bool isPresentation);

        void ProcessMeetManagementData(byte[] receivedData);

        void Shutdown();

        event EventHandler<MeetManagementReceivedEventArgs> NewEventReceived;

        event EventHandler<EventArgs> NewEventStarted;
    }
}
