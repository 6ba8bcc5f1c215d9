using System;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// Dialog that edits one time of a lane (its finish or a backup time); Confirmed tells whether the
/// edited TimeToEdit is to be applied.
/// </summary>
public interface IEditSplitTimeViewModel
{
    bool Confirmed { get; }

    Lane Lane { get; set; }

    TimeSpan? TimeToEdit { get; set; }

    TimingResolution TimingResolution { get; set; }

    string Title { get; set; }

    TimingEventType TypeToEdit { get; set; }
}
