using System.Collections.Generic;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.HardwareModule.StaticMethods;

/// <summary>
/// Tells from a node's slow-step reply what is plugged into one input. The reply holds six ADC
/// readings of the input taken as the node steps its test current up: an open input reads high at
/// every step, a closed switch (button or relay take-off) stays low, and a touch pad, which holds
/// charge, starts low and climbs.
/// </summary>
public static class InputPlugDetection
{
    private const byte OpenLevel = 0xE0;
    private const byte ClosedLevel = 0x20;

    /// <summary>
    /// The input kind and its state. Fewer than six readings give (None, None).
    /// </summary>
    public static (TimingEventType DetectedType, InputState State) DetermineInput(IList<byte> data)
    {
        if (data == null || data.Count < 6)
        {
            return (TimingEventType.None, InputState.None);
        }

        var steps = data.Take(6).ToList();

        if (steps.All(v => v >= OpenLevel))
        {
            return (TimingEventType.None, InputState.Open);
        }

        if (steps.All(v => v <= ClosedLevel))
        {
            return (TimingEventType.ButtonA, InputState.Closed);
        }

        // Rising from low to high step by step: a pad charging.
        if (steps[0] <= ClosedLevel && steps[^1] >= OpenLevel && steps.Zip(steps.Skip(1)).All(p => p.Second >= p.First))
        {
            return (TimingEventType.Pad, InputState.Open);
        }

        return (TimingEventType.Unknown, InputState.Corroded);
    }
}
