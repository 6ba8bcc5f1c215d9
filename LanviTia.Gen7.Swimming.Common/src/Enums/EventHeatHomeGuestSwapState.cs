namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Used to determine swapping of home/guest info when a user clicks an Adjust button in the StartControl
/// </summary>
public enum EventHeatHomeGuestSwapState
{
    // Set when we're back to the original state (home defined as PoolA, guest defined as PoolB)
    Normal = 0,

    // Set when we're in the swapped state (home defined as PoolB, guest defined as PoolA)
    Swapped = 1,

    // Any other mixture of home/guest that we get from the admin client
    Custom = 2,

    // The panels follow the scoreboard's own choice; the stored mappings are left as they are
    Auto = 3,
}
