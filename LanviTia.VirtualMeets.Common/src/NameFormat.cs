namespace LanviTia.VirtualMeets.Common
{
    /// <summary>
    /// How LaneDataMessage.DisplayName joins first and last name. The numbers match
    /// LanviTia.CommonData's NameFormat. The second group names the same values as the display
    /// plug-in's data store (040 VirtualDataStore) does.
    /// </summary>
    public enum NameFormat
    {
        None = 0,
        LastNameOnly = 1,
        FirstNameOnly = 2,
        LastNameFirstName = 3,
        FirstNameLastName = 4,
        FirstInitLastName = 5,
        FirstNameLastInit = 6,
        LastNameFirstInitial = 7,

        LastOnly = LastNameOnly,
        FirstOnly = FirstNameOnly,
        LastCommaFirst = LastNameFirstName,
        FirstLast = FirstNameLastName,
        InitialFirstLast = FirstInitLastName,
        FirstLastInitial = FirstNameLastInit,
        LastCommaInitialFirst = LastNameFirstInitial
    }
}
