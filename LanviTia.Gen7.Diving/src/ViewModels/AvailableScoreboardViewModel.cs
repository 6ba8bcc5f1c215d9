/*
 * Bindable description of a selectable scoreboard: its serial number, its name, an optional output
 * type and whether it may act as meet management, each raising change notification through
 * SetProperty.
 */
using System;
using LanviTia.Gen7.Diving.Common.BaseClasses;

namespace LanviTia.Gen7.Diving.ViewModels;

public class AvailableScoreboardViewModel : ModelBase
{
    private bool _canBeMeetManagement;

    private string _name;

    private Type? _outputType;

    private string _serialNumber;

    public bool CanBeMeetManagement
    {
        get => _canBeMeetManagement;
        set => SetProperty(ref _canBeMeetManagement, value);
    }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public Type? OutputType
    {
        get => _outputType;
        set => SetProperty(ref _outputType, value);
    }

    public string SerialNumber
    {
        get => _serialNumber;
        set => SetProperty(ref _serialNumber, value);
    }

    /// <summary>
    /// Gives display text such as "1234: Main Board", with the serial number first.
    /// </summary>
    public override string ToString()
    {
        return SerialNumber + ": " + Name;
    }
}
