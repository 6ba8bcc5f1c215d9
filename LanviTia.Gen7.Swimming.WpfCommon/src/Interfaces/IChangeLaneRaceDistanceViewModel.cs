using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// Dialog that changes the race distance of one lane; it offers the distances possible in the
/// pool (UpdateAvailableDistances) and returns the chosen Distance.
/// </summary>
public interface IChangeLaneRaceDistanceViewModel
{
    int Distance { get; set; }

    Lane Lane { get; set; }

    int OriginalDistance { get; set; }

    int PoolLength { get; set; }

    PoolUnit PoolUnit { get; set; }

    void UpdateAvailableDistances();
}
