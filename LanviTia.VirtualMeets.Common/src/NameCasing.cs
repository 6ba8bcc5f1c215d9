namespace LanviTia.VirtualMeets.Common
{
    /// <summary>
    /// How LaneDataMessage.DisplayName cases a name. The numbers match LanviTia.CommonData's
    /// NameCasing, which the timing programs store. CaseMix and CaseUpper are the names the display
    /// plug-in's data store (040 VirtualDataStore) uses for the same two values.
    /// </summary>
    public enum NameCasing
    {
        None = 0,
        AsEntered = 1,
        LastNameUppercase = 2,
        FullNameUppercase = 3,

        CaseMix = LastNameUppercase,
        CaseUpper = FullNameUppercase
    }
}
