using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using Prism.Commands;

namespace LanviTia.Gen7.Swimming.PaceClockW32.Services;

/// <summary>
/// Application wide composite commands.
/// </summary>
public class CommandService : CommandServiceBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CommandService" /> class.
    /// </summary>
    public CommandService()
    {
        // Each composite command starts with no children; views register their own commands so one
        // invocation reaches every registered group.
        ChangeWorkoutCommand = new CompositeCommand();
        StartAllGroupsCommand = new CompositeCommand();
        StopAllGroupsCommand = new CompositeCommand();
    }

    /// <summary>
    /// Changes the workout.
    /// </summary>
    public CompositeCommand ChangeWorkoutCommand { get; }

    /// <summary>
    /// Starts all groups.
    /// </summary>
    public CompositeCommand StartAllGroupsCommand { get; }

    /// <summary>
    /// Stops all groups.
    /// </summary>
    public CompositeCommand StopAllGroupsCommand { get; }
}
