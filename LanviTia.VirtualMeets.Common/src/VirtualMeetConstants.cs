/*
 * Central settings for the client: fixed directory and pipe names, the hub address, public static
 * flags that switch between live and local endpoints or data folders, and a prebuilt meet for
 * debugging. The computed properties SignalRUri, DataDir and ExeLocation read the flags on every
 * access, so setting a flag early in startup changes every later read. The three folder paths
 * themselves are fixed once, at type initialization. The flags are plain public static fields with
 * no locking or change notification.
 */
namespace LanviTia.VirtualMeets.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using LanviTia.VirtualMeets.Common.Enums;
    using LanviTia.VirtualMeets.Common.Models;

    public static class VirtualMeetConstants
    {
        /// <summary>
        /// Combined with CompanyDirectoryName under LocalApplicationData to form the main data
        /// folder; const values are compiled into callers, so changing one requires the dependent
        /// assemblies to be rebuilt.
        /// </summary>
        public const string ApplicationDirectoryName = "VirtualMeetClient";
        public const string CompanyDirectoryName = "LanviTia";
        public const string PipeName = "LanviTia.VirtualMeets.DLPipe";
        /// <summary>
        /// Used by SignalRUri whenever IsLocalhost is false.
        /// </summary>
        public const string RealSignalRUri = "https://swimdata-hub.example/swimdata";
        /// <summary>
        /// A public mutable flag that SignalRUri reads on each access; true picks LocalSignalRUri.
        /// </summary>
        public static bool IsLocalhost = false;
        /// <summary>
        /// Checked first by DataDir, so it wins over DebugIsObserver when both are true.
        /// </summary>
        public static bool IsAltData = false;
        /// <summary>
        /// Static fields rather than const, so they can be reassigned at run time, for example to
        /// point at another local port.
        /// </summary>
        public static string LocalSignalRUri = "https://localhost:44339/swimdata";
        public static string LocalApiUri = "https://localhost:44339/api/meets/usermeets";
        /// <summary>
        /// Of the three debug flags, only DebugIsObserver is read in this class, by DataDir.
        /// </summary>
        public static bool DebugIsHost = false;
        public static bool DebugIsObserver = false;
        public static bool DebugIsLocalMonitor = false;

        /// <summary>
        /// Resolved once, when the type is first used. Path is
        /// LocalApplicationData\LanviTia\VirtualMeetClient.
        /// </summary>
        private static readonly string RealDataDir = Path.Combine(
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                CompanyDirectoryName),
            ApplicationDirectoryName);

        /// <summary>
        /// Same parent folder as RealDataDir with the leaf VirtualMeetClientAlt; DataDir returns it
        /// whenever IsAltData is true.
        /// </summary>
        private static readonly string AltDataDir = Path.Combine(
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                CompanyDirectoryName),
            "VirtualMeetClientAlt");

        /// <summary>
        /// Leaf VirtualMeetClientObs; DataDir returns it only when DebugIsObserver is true and
        /// IsAltData is false.
        /// </summary>
        private static readonly string ObsDataDir = Path.Combine(
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                CompanyDirectoryName),
            "VirtualMeetClientObs");

        /// <summary>
        /// Built once at type initialization: the start date is the local date at that moment and
        /// the end date two days later, so a process that runs past midnight keeps the earlier
        /// dates. The field is readonly, but the meet, its team list and the nested objects stay
        /// mutable and are shared by every reader.
        /// </summary>
        public static readonly Meet DebugMeet = new Meet
                                                    {
                                                        LaneAssignmentScheme =
                                                            LaneAssignmentScheme.HostGuestWholePool,
                                                        Name = "Debug Test Meet", 
                                                        MeetStartDate = DateTime.Now.Date,
                                                        MeetEndDate = DateTime.Now.Date.AddDays(2),
                                                        MeetId = new Guid("{3A2FD057-82BF-4570-B9CC-67C2A45C6517}"),
                                                        MeetTeams = new List<MeetTeam>
                                                            {
                                                                new MeetTeam
                                                                    {
                                                                        // The host team sits at Index 0 with Team.Id and
                                                                        // TeamId both 1; the guest at Index 1 uses 2 for
                                                                        // both, so the two ids agree.
                                                                        MeetTeamAssociation =
                                                                            MeetTeamAssociation
                                                                                .Host,
                                                                        Index = 0,
                                                                        Team = new Team
                                                                                   {
                                                                                    DisplayName = "South High School",
                                                                                    Id = 1,
                                                                                       Organization =
                                                                                           new Organization
                                                                                               {
                                                                                                OrganizationName = "South High School",
                                                                                                   Users =
                                                                                                       new List<User>
                                                                                                           {
                                                                                                               new User
                                                                                                                   {
                                                                                                                       // Each organization lists one user, identified by a
                                                                                                                       // braced GUID string rather than a Guid value.
                                                                                                                       Objectidentifier
                                                                                                                           =
                                                                                                                           "{00000000-0000-0000-0000-000000000001}"
                                                                                                                   }
                                                                                                           }
                                                                                               }
                                                                                   },
                                                                        TeamId = 1
                                                                    },
                                                                new MeetTeam
                                                                    {
                                                                        MeetTeamAssociation =
                                                                            MeetTeamAssociation
                                                                                .Guest,
                                                                        Index = 1,
                                                                        Team = new Team
                                                                                   {
                                                                                       DisplayName = "North High School",
                                                                                       Id = 2,
                                                                                       Organization =
                                                                                           new Organization
                                                                                               {
                                                                                                OrganizationName = "North High School",
                                                                                                   Users =
                                                                                                       new List<User>
                                                                                                           {
                                                                                                               new User
                                                                                                                   {
                                                                                                                       Objectidentifier
                                                                                                                           =
                                                                                                                           "{00000000-0000-0000-0000-000000000002}"
                                                                                                                   }
                                                                                                           }
                                                                                               }
                                                                                   },
                                                                        TeamId = 2
                                                                    }
                                                            }
                                                    };

        /// <summary>
        /// Chosen on each read, so flipping IsLocalhost after startup changes the address returned
        /// to any later reader.
        /// </summary>
        public static string SignalRUri => IsLocalhost ? LocalSignalRUri : RealSignalRUri;

        /// <summary>
        /// The nested conditional checks IsAltData first, then DebugIsObserver, and otherwise falls
        /// back to the real folder: IsAltData false with DebugIsObserver true gives the Obs folder,
        /// and both false gives the real one.
        /// </summary>
        public static string DataDir => IsAltData ? AltDataDir : DebugIsObserver ? ObsDataDir : RealDataDir;

        /// <summary>
        /// Follows DataDir, so with no flags set it is
        /// LocalApplicationData\LanviTia\VirtualMeetClient\bin, and it moves whenever a flag moves
        /// DataDir.
        /// </summary>
        public static string ExeLocation => Path.Combine(DataDir, "bin");
    }
}
