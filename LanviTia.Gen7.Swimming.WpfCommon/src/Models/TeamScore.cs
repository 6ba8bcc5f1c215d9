/*
 * An observable pairing of a team code with an optional decimal score.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public class TeamScore : ModelBase
{
    public TeamScore()
    {
    }

    /// <summary>
    /// The backing field is assigned directly, so constructing with a code raises no
    /// PropertyChanged.
    /// </summary>
    public TeamScore(string code)
    {
        _code = code;
    }

    private string _code;
    private decimal? _score;
    public string Code { get => _code; set => SetProperty(ref _code, value); }

    public decimal? Score { get => _score; set => SetProperty(ref _score, value); }
}
