using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// This is part of number of lanes, with the current selection only used
/// for nav purposes
/// </summary>
public enum SessionEventSkipMode
{
    /// <summary>
    /// None is excluded; each other value assigns genders or odd and even heats between the two
    /// pools.
    /// </summary>
    [DisplayExclusion]
    None,

    [DisplayString(ResourceKey = "Pool1MalePool2Female")]
    Pool1MalePool2Female,

    [DisplayString(ResourceKey = "Pool1FemalePool2Male")]
    Pool1FemalePool2Male,

    [DisplayString(ResourceKey = "Pool1OddHeatsPool2EvenHeats")]
    Pool1OddHeatsPool2EvenHeats,

    [DisplayString(ResourceKey = "Pool1EvenHeatsPool2OddHeats")]
    Pool1EvenHeatsPool2OddHeats
}
