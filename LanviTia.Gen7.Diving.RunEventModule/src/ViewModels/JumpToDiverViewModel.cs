/*
 * Backs a confirmation dialog for jumping to a different diver and round. The choices are offered
 * through AvailableDivers and AvailableRounds, and the picks land in SelectedDiver and
 * SelectedRound, which start as null. Replacing a list raises change notification, but adding or
 * removing items in a List does not.
 */
using System.Collections.Generic;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

public class JumpToDiverViewModel : ConfirmationViewModelBase
{
    private List<Diver> _availableDivers = null!;
    private List<int> _availableRounds = null!;
    private Diver? _selectedDiver;
    private int? _selectedRound;

    public JumpToDiverViewModel()
    {
        Title = Resources.JumpToDifferentDiver;
    }


    public List<Diver> AvailableDivers
    {
        get => _availableDivers;
        set => SetProperty(ref _availableDivers, value);
    }

    public List<int> AvailableRounds
    {
        get => _availableRounds;
        set => SetProperty(ref _availableRounds, value);
    }

    public Diver? SelectedDiver
    {
        get => _selectedDiver;
        set => SetProperty(ref _selectedDiver, value);
    }

    public int? SelectedRound
    {
        get => _selectedRound;
        set => SetProperty(ref _selectedRound, value);
    }
}
