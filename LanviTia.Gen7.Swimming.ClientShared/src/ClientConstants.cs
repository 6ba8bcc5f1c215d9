/*
 * Holds process-wide client state in static members: two fixed name strings assigned once in the
 * static constructor, plus settable course, power, diagnostics-timing and server-host values that
 * any code can read or replace at runtime.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.ClientShared
{
    public static class ClientConstants
    {
        public static readonly string CurrentSession;
        public static readonly string ClientRaceController;
        public static          CourseMapping? CurrentCourseConfig { get; set; }
        public static          int           CurrentCourseId     { get; set; }

        public static WriteOnce<bool> InUpdateOnlyMode { get; set; }

        public static bool? IsOnExternalPower     { get; set; }
        public static DateTime? LastDiagPushToServerTime { get; set; }
        
        public static string? PrettyServerHost { get; set; }
        public static string? ServerHost       { get; set; }

        static ClientConstants()
        {
            CurrentSession      = "CurrentSession";
            ClientRaceController = "ClientRaceController";
            // Created here so InUpdateOnlyMode is never null before any setter replaces it.
            InUpdateOnlyMode    = new();
        }
    }
}
