using System;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
    /// <summary>
    /// Turns far-end touchpad recording on or off for the current race on this course. Failures are
    /// logged and rethrown so the caller sees them.
    /// </summary>
    private async Task FarEndSplitsChanged(bool farEndPadsOn)
    {
        var raceOptions = default(RaceOptions);
        // Only the FarEndSplits flag is toggled; other options of the current heat are kept. With no
        // current heat the options sent are empty.
        if(CurrentHeat != null) raceOptions = farEndPadsOn ? CurrentHeat.RaceOptions | RaceOptions.FarEndSplits : CurrentHeat.RaceOptions & ~RaceOptions.FarEndSplits;

        try
        {
            await TimerClient.ChangeCurrentRaceOptionsAsync(new ChangeCurrentRaceOptionsInfo(CourseId, raceOptions)).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.LogErrorWithCallerName(e, "{0}|", nameof(FarEndSplitsChanged));
            throw;
        }
    }
}
