#region Using

using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.ServerCommon.Models;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// Owns the course controllers of the server, one per course the hardware can run.
/// </summary>
public interface IServerSystemController
{
    #region Properties

    bool AreAnyRunning { get; }

    /// <summary>
    /// Courses are numbered 1 to CourseCount.
    /// </summary>
    int CourseCount { get; }

    #endregion

    #region Methods

    Task ActivateCourse(byte courseId);

    Task<bool> ActivateLaneMapping(int courseId, int configId);

    Task DeactivateCourse(int courseId);

    IEnumerable<ActiveSessionInfo> GetActiveSessions();

    IServerCourseController GetControllerForCourse(int courseId);

    Task<int> GetNextAvailableCourseNumber();

    Task<SystemCourseStatus> GetSystemCourseStatus();

    /// <summary>
    /// Creates the course controllers for the backplane found, up to maxSimultaneousCourses.
    /// </summary>
    void Initialize(BackplaneType backplaneType, int maxSimultaneousCourses);

    void Shutdown();

    #endregion
}
