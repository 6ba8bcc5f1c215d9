/*
 * Holds a course's ids and its active and connected flags as properties, and every setter goes
 * through SetProperty inherited from ModelBase.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

public class CourseStatus : ModelBase
{
    #region Privates

    /// <summary>
    /// Only this id is nullable; the other ids and flags start at 0 or false until they are set.
    /// </summary>
    private int? _configId;
    private int _courseId;
    private bool _isActive;
    private bool _isConnected;
    private int _sessionId;

    #endregion

    #region Properties

    public int? ConfigId
    {
        get => _configId;
        set => SetProperty(ref _configId, value);
    }

    public int CourseId
    {
        get => _courseId;
        set => SetProperty(ref _courseId, value);
    }

    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }

    public bool IsConnected
    {
        get => _isConnected;
        set => SetProperty(ref _isConnected, value);
    }

    public int SessionId
    {
        get => _sessionId;
        set => SetProperty(ref _sessionId, value);
    }

    #endregion
}
