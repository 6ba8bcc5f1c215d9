/*
 * Ways of ordering and abbreviating first and last names, each labelled through a resource key of
 * the same name. None has no label and carries DisplayExclusion, so EnumToString renders it as an
 * empty string, and it is marked not Browsable.
 */
using System.ComponentModel;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Enums
{
    public enum NameFormat
    {
        [DisplayExclusion]
        [Browsable(false)]
        None = 0,
        [DisplayString(ResourceKey = "LastNameOnly")]
        LastNameOnly = 1,

        [DisplayString(ResourceKey = "FirstNameOnly")]
        FirstNameOnly = 2,

        [DisplayString(ResourceKey = "LastNameFirstName")]
        LastNameFirstName = 3,

        [DisplayString(ResourceKey = "FirstNameLastName")]
        FirstNameLastName = 4,

        [DisplayString(ResourceKey = "FirstInitLastName")]
        FirstInitLastName = 5,

        [DisplayString(ResourceKey = "FirstNameLastInit")]
        FirstNameLastInit = 6,

        [DisplayString(ResourceKey = "LastNameFirstInit")]
        LastNameFirstInit = 7
    }
}
