/*
 * List of validation outcomes for a serial course configuration, where each entry pairs an error
 * flag value with optional extra data.
 */
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Common.Enums
{
    public class SerialCourseConfigValidationResults : List<SerialCourseConfigValidationResult>
    {
        /// <summary>
        /// Adds an entry that carries only the given flags and leaves its Data null.
        /// </summary>
        public void AddFlag(SerialCourseConfigValidationFlags flags)
        {
            Add(new SerialCourseConfigValidationResult
            {
                Error = flags
            });
        }
    }

    public class SerialCourseConfigValidationResult
    {
        public object Data { get; set; }

        public SerialCourseConfigValidationFlags Error { get; set; }
    }
}
