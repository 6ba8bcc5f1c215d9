namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    /// <summary>
    /// The team score slots of a virtual meet, numbered as the SCBD_SW_HM/G1/G2/G3 codes ask for
    /// them (1 to 4).
    /// </summary>
    public enum TeamSlotName
    {
        Home = 1,
        Guest1 = 2,
        Guest2 = 3,
        Guest3 = 4
    }
}
