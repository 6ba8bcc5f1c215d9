namespace LanviTia.WpfHelpers.Helpers
{
    using System;

    /// <summary>
    /// Flag arithmetic on enum values of any underlying type.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The value with the bits of flag set, as a value of the same enum type.
        /// </summary>
        public static Enum Add(this Enum value, object flag)
        {
            return (Enum)Enum.ToObject(value.GetType(), Bits(value) | Bits(flag));
        }

        /// <summary>
        /// The value with the bits of flag cleared, as a value of the same enum type.
        /// </summary>
        public static Enum Remove(this Enum value, object flag)
        {
            return (Enum)Enum.ToObject(value.GetType(), Bits(value) & ~Bits(flag));
        }

        private static ulong Bits(object value)
        {
            // Signed underlying types go through long so negative members keep their bits.
            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return unchecked((ulong)Convert.ToInt64(value));
                default:
                    return Convert.ToUInt64(value);
            }
        }
    }
}
