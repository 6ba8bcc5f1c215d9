/*
 * Keeps a 1-based list of course controllers and sends each course-level call to the controller
 * for that number. Initialize resolves one controller per course from the container, stamps its
 * CourseId and publishes the list, so it must run before anything else. Before that the list is
 * empty: queries return false, zero or nothing, and commands throw. Commands go through
 * RequireCourse, which throws for a number outside 1..CourseCount, while GetControllerForCourse
 * returns null for one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Models;
using Microsoft.Extensions.Logging;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.RaceControlModule.Controllers;

/// <summary>
/// Owns the course controllers: one per course the backplane can time at once (a legacy or serial
/// backplane times MaxSimultaneousCourses courses, anything else one). Courses are numbered from 1.
/// Until Initialize runs there are none.
/// </summary>
public class ServerSystemController : IServerSystemController
{
    private readonly IContainerProvider _containerProvider;
    private readonly ILogger<ServerSystemController> _logger;
    private IReadOnlyList<IServerCourseController> _courses = Array.Empty<IServerCourseController>();
    /// <summary>
    /// Set only by Initialize and only reported by GetSystemCourseStatus; it can be 1 even when the
    /// caller passed 0.
    /// </summary>
    private int _maxSimultaneousCourses;

    public ServerSystemController(IContainerProvider containerProvider, ILogger<ServerSystemController> logger)
    {
        _containerProvider = containerProvider;
        _logger = logger;
    }

    public bool AreAnyRunning => _courses.Any(c => c.IsRunning);

    public int CourseCount => _courses.Count;

    /// <summary>
    /// The byte course number widens to int for the same range check the other commands use.
    /// </summary>
    public Task ActivateCourse(byte courseId) => RequireCourse(courseId).Activate();

    public Task<bool> ActivateLaneMapping(int courseId, int configId) => RequireCourse(courseId).ActivateLaneMapping(configId);

    public Task DeactivateCourse(int courseId) => RequireCourse(courseId).Deactivate(true);

    /// <summary>
    /// ToList takes a snapshot, so the result does not change as courses later change. Courses
    /// without a current session are left out.
    /// </summary>
    public IEnumerable<ActiveSessionInfo> GetActiveSessions() =>
        _courses.Where(c => c.IsActive && c.CurrentSession is not null)
            .Select(c => new ActiveSessionInfo(c.CourseId.Value, c.CurrentSession.Id))
            .ToList();

    /// <summary>
    /// Null for a course the system does not have.
    /// </summary>
    public IServerCourseController GetControllerForCourse(int courseId) =>
        courseId >= 1 && courseId <= _courses.Count ? _courses[courseId - 1] : null;

    /// <summary>
    /// The first course no client controls and that is not in use, else the first no client
    /// controls; 0 when every course has its client.
    /// </summary>
    public Task<int> GetNextAvailableCourseNumber()
    {
        // Example: course 1 connected, course 2 free but active, course 3 free and idle gives 3.
        // If course 3 were active too, the fallback gives 2.
        var course = _courses.FirstOrDefault(c => !c.IsConnected && !c.IsActive) ?? _courses.FirstOrDefault(c => !c.IsConnected);
        return Task.FromResult(course?.CourseId.Value ?? 0);
    }

    public async Task<SystemCourseStatus> GetSystemCourseStatus()
    {
        var status = new SystemCourseStatus { MaxSimultaneousCourses = _maxSimultaneousCourses };
        foreach (var course in _courses)
        {
            // Each course's config id is awaited in turn and is fetched only while it has a
            // session; otherwise ConfigId stays null.
            status.CourseStatus.Add(new CourseStatus
            {
                CourseId = course.CourseId.Value,
                IsActive = course.IsActive,
                IsConnected = course.IsConnected,
                SessionId = course.CurrentSession?.Id ?? 0,
                ConfigId = course.CurrentSession is null ? null : await course.GetSerialConfigId()
            });
        }

        return status;
    }

    public void Initialize(BackplaneType backplaneType, int maxSimultaneousCourses)
    {
        // Example: Serial with 0 gives 1 course, Legacy with 4 gives 4, and any other backplane
        // with 4 gives 1.
        _maxSimultaneousCourses = backplaneType is BackplaneType.Legacy or BackplaneType.Serial ? Math.Max(1, maxSimultaneousCourses) : 1;
        var courses = new List<IServerCourseController>();
        for (var courseId = 1; courseId <= _maxSimultaneousCourses; courseId++)
        {
            var course = _containerProvider.Resolve<IServerCourseController>();
            // The number is stamped in loop order, so controller n sits at index n-1, the mapping
            // GetControllerForCourse relies on.
            course.CourseId.Value = courseId;
            courses.Add(course);
        }

        // The whole list is replaced in one assignment, and the read-only wrapper keeps callers
        // from changing it.
        _courses = new ReadOnlyCollection<IServerCourseController>(courses);
        _logger.LogInformation($"{backplaneType} backplane: {CourseCount} course(s)");
    }

    public void Shutdown()
    {
        // Blocks the caller until every course's shutdown finishes. If any of them fails, WaitAll
        // throws an AggregateException once all are done.
        Task.WaitAll(_courses.Select(c => c.Shutdown()).ToArray());
    }

    /// <summary>
    /// ArgumentOutOfRangeException carries the bad number, which covers both 0 and numbers past
    /// CourseCount.
    /// </summary>
    private IServerCourseController RequireCourse(int courseId) =>
        GetControllerForCourse(courseId) ?? throw new ArgumentOutOfRangeException(nameof(courseId), courseId, "No such course");
}
