/*
 * Offers checked conversions to a generic enum type T. Casting a boxed value or parsing a string
 * succeeds only when the result is a defined member, and otherwise throws. The static constructor
 * rejects a non-enum T on first use. The Require helpers turn a false condition into an exception
 * built by a supplied factory, and the message builder runs only when the condition fails.
 */
using System;
using System.Linq.Expressions;

namespace LanviTia.Gen7.Swimming.Common.Helpers;

public static class EnumUtil<T>
    where T : struct, IConvertible {
    /// <summary>
    /// Because the check runs in a static constructor, a non-enum T surfaces as a
    /// TypeInitializationException that wraps the RequirementFailedException.
    /// </summary>
    static EnumUtil() => Require.That(typeof(T).IsEnum, () => $"{typeof(T).FullName} is not an enum type.");

    public static T DefinedCast(object enumValue) {
        if (!Enum.IsDefined(typeof(T), enumValue))
            throw new InvalidCastException(
                $"{enumValue} is not a defined value for enum type {typeof(T).FullName}");

        return (T)enumValue;
    }

    public static bool IsDefined(T enumValue) => Enum.IsDefined(typeof(T), enumValue);

    public static T Parse(string enumValue) {
        // some enums combine flags to determine value. This is not supported.
        var val = (T)Enum.Parse(typeof(T), enumValue);

        // Enum.Parse also accepts numeric strings and comma-joined names, which can yield values
        // that are not members; this check turns those into an ArgumentException.
        Require.That(val.IsDefined(),
            () => new ArgumentException($"{enumValue} is not a defined value for enum type {typeof(T).FullName}"));
        return val;
    }
}

internal static class Require {
    public static void That(bool requiredCondition, Func<string>? buildMessage = null) => That(requiredCondition,
        () => new RequirementFailedException(buildMessage?.Invoke()));

    public static void That<TException>(bool requiredCondition, Func<TException> createException)
        where TException : Exception {
        if (!requiredCondition) throw createException();
    }

    public static void ThatArgument(bool requiredCondition, Func<string> buildMessage = null) => That(requiredCondition,
        () => new ArgumentException(buildMessage?.Invoke())
    );
}

internal class RequirementFailedException : Exception {
    public RequirementFailedException(string message) : base(message) { }
}

public static class EnumExtensions {
    /// <summary>
    /// Returns true if this enumValue is defined for its Type.
    /// </summary>
    /// <typeparam name="T">Enum type.</typeparam>
    /// <param name="enumValue">Value to check if is defined.</param>
    /// <returns>True if defined; else false.</returns>
    public static bool IsDefined<T>(this T enumValue) where T : struct, IConvertible =>
        EnumUtil<T>.IsDefined(enumValue);
}
