/*
 * Reads build information about assemblies. The assembly that holds this class and its version are
 * looked up once and cached in static fields. The build date comes from a BuildDateAttribute, and
 * a private helper reads a linker timestamp from the PE file on disk.
 */
using System;
using System.IO;
using System.Reflection;
using LanviTia.CommonData.Attributes;
using JetBrains.Annotations;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class ApplicationInformation
    {
        private static System.Reflection.Assembly _executingAssembly;

        /// <summary>
        /// GetExecutingAssembly returns the assembly that contains this code, which is not
        /// necessarily the application's entry assembly.
        /// </summary>
        [NotNull]
        public static System.Reflection.Assembly ExecutingAssembly => _executingAssembly ?? (_executingAssembly = System.Reflection.Assembly.GetExecutingAssembly());

        private static Version _executingAssemblyVersion;

        [NotNull]
        public static Version ExecutingAssemblyVersion => _executingAssemblyVersion ?? (_executingAssemblyVersion = ExecutingAssembly.GetName().Version);

        public static DateTime CompileDate(System.Reflection.Assembly assembly)
        {
            // Returns default(DateTime), i.e. DateTime.MinValue, when the assembly carries no
            // BuildDateAttribute.
            return assembly.GetCustomAttribute<BuildDateAttribute>()?.DateTime ?? default;
        }

        private static DateTime GetLinkerTime(System.Reflection.Assembly assembly, [CanBeNull] TimeZoneInfo target = null)
        {
            var filePath = assembly.Location;

            // Offset 60 of a PE file holds the position of the PE signature, and the COFF
            // timestamp sits 8 bytes after it as seconds since the Unix epoch.
            const int cPeHeaderOffset = 60;
            const int cLinkerTimestampOffset = 8;

            var b = new byte[2048];
            using (var s = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                s.Read(b, 0, 2048);
            }

            var i = BitConverter.ToInt32(b, cPeHeaderOffset);
            var secondsSince1970 = BitConverter.ToInt32(b, i + cLinkerTimestampOffset);
            var dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = dt.AddSeconds(secondsSince1970);
            var tz = target ?? TimeZoneInfo.Local;
            return TimeZoneInfo.ConvertTimeFromUtc(dt, tz);
        }
    }
}
