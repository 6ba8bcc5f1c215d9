/*
 * Checks the labels EnumToString returns for a sample of enum values. Also checks that every
 * resource key named by display attributes on public enum members of two assemblies resolves in
 * that assembly's resources.
 */
using System.Reflection;
using System.Resources;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.Enums;
using Xunit;

namespace Swimming.Common.Tests;

public class EnumLabelTests
{
    /// <summary>
    /// Each row gives a value, whether the short label is asked for, and the expected text.
    /// </summary>
    public static TheoryData<object, bool, string> Labels => new()
    {
        { Gender.Womens, false, "Womens" },
        { EventRound.Custom, false, "Custom" },
        { Gender.None, false, "" },                              // excluded member
        { Stroke.DivingPlatform, false, "Platform Diving" },
        { ServerCommState.Faulted, false, "Error" },             // key differs from the member name
        { AvailableCourse.ShortCourseYards, true, "25y/SCY" },   // literal short label
        { AthleteStatus.Exhibition | AthleteStatus.Foreign, false, "Exhibition, Foreign" }, // no table entry
    };

    [Theory]
    [MemberData(nameof(Labels))]
    public void GetString_ReturnsLabelFromResources(object value, bool shortLabel, string expected)
    {
        Assert.Equal(expected, new EnumToString().GetString(value, shortLabel));
    }

    [Fact]
    public void EveryResourceKeyOfTheEnums_IsInTheResources()
    {
        var missing = new List<string>();
        foreach (var assembly in new[] { typeof(Gender).Assembly, typeof(Stroke).Assembly })
        {
            // Each assembly's resources are looked up under its name plus ".Properties.Resources".
            var resources = new ResourceManager(assembly.GetName().Name + ".Properties.Resources", assembly);
            // Public static fields of an enum are its members; the instance field holding the
            // value is left out.
            foreach (var field in assembly.GetTypes().Where(t => t.IsEnum).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)))
            {
                var keys = new[]
                {
                    field.GetCustomAttribute<DisplayStringAttribute>()?.ResourceKey,
                    field.GetCustomAttribute<ShortDisplayStringAttribute>()?.ResourceKey
                };
                // Absent or empty keys are skipped. Every missing key is collected as
                // "Type.Member: key", so one failure lists all of them.
                missing.AddRange(keys.Where(key => !string.IsNullOrEmpty(key) && resources.GetString(key) == null)
                    .Select(key => $"{field.DeclaringType!.Name}.{field.Name}: {key}"));
            }
        }

        Assert.Empty(missing);
    }
}
