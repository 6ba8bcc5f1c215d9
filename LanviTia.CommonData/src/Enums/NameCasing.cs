/*
 * Name-casing choices labelled through resource keys. None carries DisplayExclusion, so
 * EnumToString returns an empty string for it, and it is marked not Browsable.
 */
using System.ComponentModel;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    public enum NameCasing
    {
        [DisplayExclusion]
        [Browsable(false)]
        None = 0,

        [DisplayString(ResourceKey = "AsEntered")]
        AsEntered = 1,

        [DisplayString(ResourceKey = "LastNameUppercase")]
        LastNameUppercase = 2,

        [DisplayString(ResourceKey = "FullNameUppercase")]
        FullNameUppercase = 3,
    }
}
