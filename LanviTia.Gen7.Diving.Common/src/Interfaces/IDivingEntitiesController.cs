using System;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// Prepares the database and files the events that meet management sends.
    /// </summary>
    public interface IDivingEntitiesController : IDisposable
    {
        bool Initialize(IDivingMeetManagement divingMeetManagement, string dataDir = null);

        void Shutdown();
    }
}
