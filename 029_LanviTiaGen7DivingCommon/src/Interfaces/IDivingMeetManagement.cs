using System;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// The link to the meet-management computer: it receives events and sends back dive results.
    /// </summary>
    public interface IDivingMeetManagement : IDisposable
    {
        bool Initialize();

        bool SendDiveResult(Dive dive, bool isPresentation);

        void ProcessMeetManagementData(byte[] receivedData);

        void Shutdown();

        event EventHandler<MeetManagementReceivedEventArgs> NewEventReceived;

        event EventHandler<EventArgs> NewEventStarted;
    }
}
