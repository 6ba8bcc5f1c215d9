/*
 * Backs a dialog for editing one dive and keeps DegreeOfDifficulty in step with the entered
 * fields. The constructor subscribes to the view model's own PropertyChanged, so setting
 * DiveNumber, DiveNumberB or TowerLevel rebuilds a temporary Dive and recalculates the difficulty
 * from it. DivingBoard, EventGender, IsSynchro and UseHighSchoolDDs feed that calculation but do
 * not trigger it. They therefore need to be set before the dive number or tower level if the first
 * result is to use them.
 */
using System.ComponentModel;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using Gender = LanviTia.CommonData.Enums.Gender;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

public class EditDiveViewModel : ConfirmationViewModelBase
{
    private decimal _degreeOfDifficulty;
    /// <summary>
    /// null! only silences the nullable warning; the field is null until something assigns it.
    /// </summary>
    private string _diveNumber = null!;
    private string _diveNumberB = null!;
    private DivingBoard _divingBoard;
    private Gender _eventGender;
    private bool _isSynchro;
    private int _order;
    private bool _showDiveB;
    private bool _showPlatformLevel;
    private bool _showSpringboardLevel;
    private TowerLevel _towerLevel;
    private bool _useHighSchoolDDs;

    public EditDiveViewModel()
    {
        Title = Resources.EditDive;

        // Without this self-subscription the difficulty would not follow changes to the dive
        // number or tower level.
        PropertyChanged += OnPropertyChanged;
    }

    public decimal DegreeOfDifficulty
    {
        get => _degreeOfDifficulty;
        set => SetProperty(ref _degreeOfDifficulty, value);
    }

    public string DiveNumber
    {
        get => _diveNumber;
        set => SetProperty(ref _diveNumber, value);
    }

    public string DiveNumberB
    {
        get => _diveNumberB;
        set => SetProperty(ref _diveNumberB, value);
    }

    public DivingBoard DivingBoard
    {
        get => _divingBoard;
        set => SetProperty(ref _divingBoard, value);
    }

    public Gender EventGender
    {
        get => _eventGender;
        set => SetProperty(ref _eventGender, value);
    }

    public bool IsSynchro
    {
        get => _isSynchro;
        set => SetProperty(ref _isSynchro, value);
    }

    public int Order
    {
        get => _order;
        set => SetProperty(ref _order, value);
    }

    public bool ShowDiveB
    {
        get => _showDiveB;
        set => SetProperty(ref _showDiveB, value);
    }

    public bool ShowPlatformLevel
    {
        get => _showPlatformLevel;
        set => SetProperty(ref _showPlatformLevel, value);
    }

    public bool ShowSpringboardLevel
    {
        get => _showSpringboardLevel;
        set => SetProperty(ref _showSpringboardLevel, value);
    }

    public TowerLevel TowerLevel
    {
        get => _towerLevel;
        set => SetProperty(ref _towerLevel, value);
    }

    public bool UseHighSchoolDDs
    {
        get => _useHighSchoolDDs;
        set => SetProperty(ref _useHighSchoolDDs, value);
    }

    /// <summary>
    /// Setting DegreeOfDifficulty raises PropertyChanged again, but its name matches no case here,
    /// so the handler does not loop.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        switch (args.PropertyName!)
        {
            case nameof(DiveNumber):
            case nameof(DiveNumberB):
            case nameof(TowerLevel):
                // Only DiveNumber, TowerLevel and Order go into the temporary Dive. The board, the
                // mixed-gender flag, the synchro flag and the DD-table choice are passed to the
                // calculation as arguments.
                var dive = new Dive { DiveNumber = DiveNumber, TowerLevel = TowerLevel, Order = Order };
                dive.UpdateDegreeOfDifficulty(DivingBoard, EventGender == Gender.Mixed, IsSynchro, UseHighSchoolDDs);
                DegreeOfDifficulty = dive.DegreeOfDifficulty;
                break;
        }
    }
}
