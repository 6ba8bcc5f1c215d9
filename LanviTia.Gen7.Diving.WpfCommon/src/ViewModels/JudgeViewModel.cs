/*
 * Holds a judge's name, number and team, plus a selected Judge model, as bindable properties. Each
 * setter goes through ModelBase.SetProperty, and nothing here links SelectedJudge to the other
 * three values.
 */
#nullable enable

using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

public class JudgeViewModel : ModelBase
{
    private string? _name;
    /// <summary>
    /// Stays 0 until a number is assigned.
    /// </summary>
    private int _number;
    private Judge? _selectedJudge;
    private string? _team;

    public string? Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public int Number
    {
        get => _number;
        set => SetProperty(ref _number, value);
    }

    public Judge? SelectedJudge
    {
        get => _selectedJudge;
        set => SetProperty(ref _selectedJudge, value);
    }

    public string? Team
    {
        get => _team;
        set => SetProperty(ref _team, value);
    }
}
