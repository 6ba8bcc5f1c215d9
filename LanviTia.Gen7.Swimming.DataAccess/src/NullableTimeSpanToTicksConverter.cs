using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;

namespace LanviTia.Gen7.Swimming.DataAccess
{
    /// <summary>
    /// Stores a nullable TimeSpan as its tick count; null stays NULL.
    /// </summary>
    public class NullableTimeSpanToTicksConverter : ValueConverter<TimeSpan?, long?>
    {
        public NullableTimeSpanToTicksConverter()
            : base(v => v.HasValue ? v.Value.Ticks : (long?)null,
                   v => v.HasValue ? TimeSpan.FromTicks(v.Value) : (TimeSpan?)null,
                   convertsNulls: true)
        {
        }
    }
}
