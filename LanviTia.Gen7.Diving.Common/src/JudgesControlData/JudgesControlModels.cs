using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// A device found on the judges' bus (hub or terminal), listed for firmware updates. Its
    /// properties notify, since the update screen edits and shows them.
    /// </summary>
    public class ConnectedDevice : INotifyPropertyChanged
    {
        private DeviceType _deviceType;
        private bool _isSelected;
        private int? _judgeNumber;
        private Version _latestVersion;
        private string _serialNumber;
        private IList<byte> _serialNumberList;
        private int _slot;
        private int _systemNumber;
        private UpdateStatus _updateStatus;
        private Version _version;
        private decimal _voltage;

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceType DeviceType { get => _deviceType; set => Set(ref _deviceType, value); }
        public bool IsSelected { get => _isSelected; set => Set(ref _isSelected, value); }
        public int? JudgeNumber { get => _judgeNumber; set => Set(ref _judgeNumber, value); }
        public Version LatestVersion { get => _latestVersion; set => Set(ref _latestVersion, value); }
        public string SerialNumber { get => _serialNumber; set => Set(ref _serialNumber, value); }
        public IList<byte> SerialNumberList { get => _serialNumberList; set => Set(ref _serialNumberList, value); }

        /// <summary>Position in the update run (1, 2, …); 0 when the device is not updated.</summary>
        public int Slot { get => _slot; set => Set(ref _slot, value); }

        public int SystemNumber { get => _systemNumber; set => Set(ref _systemNumber, value); }
        public UpdateStatus UpdateStatus { get => _updateStatus; set => Set(ref _updateStatus, value); }
        public Version Version { get => _version; set => Set(ref _version, value); }
        public decimal Voltage { get => _voltage; set => Set(ref _voltage, value); }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>What a terminal reports about itself.</summary>
    public class TerminalStatus
    {
        public string SerialNumber { get; set; }
        public IList<byte> SerialNumberList { get; set; }
        public int SystemNumber { get; set; }
        public string VersionString { get; set; }
        public decimal Voltage { get; set; }
    }

    /// <summary>One judge of a judges' call: the number on the panel, the name and the team.</summary>
    public class JudgesCallEntry
    {
        public int JudgeNumber { get; set; }
        public string Name { get; set; }
        public string Team { get; set; }
    }

    /// <summary>The judges called to a panel, with the event they judge.</summary>
    public class JudgesCallInfo
    {
        public string EventTitle { get; set; }
        public IList<JudgesCallEntry> Judges { get; set; } = new List<JudgesCallEntry>();
    }

    /// <summary>A dive's result as the terminals show it.</summary>
    public class ResultsInfo
    {
        public string Name { get; set; }
        public string DiveNumber { get; set; }
        public decimal DegreeOfDifficulty { get; set; }

        /// <summary>Awards in judge order; null where a judge has none.</summary>
        public IList<decimal?> Awards { get; set; } = new List<decimal?>();

        /// <summary>Per award, whether it was cast out.</summary>
        public IList<bool> CastOut { get; set; } = new List<bool>();

        public decimal? Score { get; set; }
        public decimal? TotalScore { get; set; }
        public int Place { get; set; }
    }
}
