/*
 * Assembly-level attribute that parses a fourteen-digit year-month-day-hour-minute-second string
 * into a DateTime; ParseExact throws FormatException on any other shape.
 */
using System;
using System.Globalization;

namespace LanviTia.CommonData.Attributes
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class BuildDateAttribute : Attribute
    {
        public BuildDateAttribute(string value)
        {
            DateTime = DateTime.ParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        public DateTime DateTime { get; }
    }
}
