/*
 * Marker requirement with no data; CourseControlIsRegisteredHandler decides whether it is met.
 */
using Microsoft.AspNetCore.Authorization;

namespace LanviTia.Gen7.Swimming.NetworkModule.Policies
{
    public class CourseControlIsRegisteredRequirement : IAuthorizationRequirement
    {
    }
}
