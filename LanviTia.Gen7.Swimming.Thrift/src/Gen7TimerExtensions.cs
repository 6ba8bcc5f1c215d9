/*
 * Copies, compares and hashes lists whose elements are the record types in Types, or double, int
 * or string, with one overload of each operation per element type, so a containing object can copy
 * or compare a list field in one call. Each DeepCopy builds a new list of the same length and
 * order: record elements go through their own DeepCopy, and numbers and strings are taken as they
 * are. A null list stays null. Each Equals rejects arguments of another list type, returns true
 * for the same list object, and otherwise defers to the Thrift library's TCollections.Equals. Each
 * GetHashCode defers to TCollections.GetHashCode. The class keeps no fields, so no call depends on
 * an earlier one.
 */
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Thrift;

public static class Gen7TimerExtensions
{
    /// <summary>
    /// Copies a list of doubles. Because double is a value type, adding each element copies its
    /// value, so changing a number in one list leaves the other unchanged. Null and empty stay
    /// distinct: a null source returns null, and an empty source returns a new empty list, not the
    /// same instance.
    /// </summary>
    public static List<double> DeepCopy(this List<double> source)
    {
        if (source == null)
        {
            return null;
        }

        // Setting the capacity to the source count means the list never has to grow while it is
        // filled. For a source of 3 items, the new list starts with room for exactly 3.
        var result = new List<double>(source.Count);
        // ForEach walks in index order, so the copy keeps the source order: {1.5, 2.5} becomes a
        // new list {1.5, 2.5}.
        source.ForEach(elem => result.Add(elem));

        return result;
    }

    /// <summary>
    /// Copies a list of ThriftAdcStreamInfo and each of its elements. A non-null element is
    /// replaced by whatever its own DeepCopy returns, so how deep the copy goes is decided by that
    /// element type, not here. A null source gives null.
    /// </summary>
    public static List<Types.ThriftAdcStreamInfo> DeepCopy(this List<Types.ThriftAdcStreamInfo> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftAdcStreamInfo>(source.Count);
        // The null-conditional keeps null entries in place instead of throwing on them. A source
        // [a, null, b] gives [copy of a, null, copy of b], with the same length and positions.
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Same copy rule for ThriftAthlete lists: a null list gives null, null entries stay null, and
    /// the rest go through the element's DeepCopy.
    /// </summary>
    public static List<Types.ThriftAthlete> DeepCopy(this List<Types.ThriftAthlete> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftAthlete>(source.Count);
        // Order and count follow the source, so index i of the copy matches index i of the source.
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftCourseMappingError lists element by element. A null source returns null rather
    /// than an empty list.
    /// </summary>
    public static List<Types.ThriftCourseMappingError> DeepCopy(this List<Types.ThriftCourseMappingError> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftCourseMappingError>(source.Count);
        // Null elements are added as null; the others are replaced by their DeepCopy result.
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftCourseStatus lists. The result is a new list object even when the source is
    /// empty.
    /// </summary>
    public static List<Types.ThriftCourseStatus> DeepCopy(this List<Types.ThriftCourseStatus> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftCourseStatus>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftFirmwareUpdateInfo lists, keeping nulls and order, and copies each element
    /// through its own DeepCopy.
    /// </summary>
    public static List<Types.ThriftFirmwareUpdateInfo> DeepCopy(this List<Types.ThriftFirmwareUpdateInfo> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftFirmwareUpdateInfo>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftGen7DeviceNode lists. Each non-null node's DeepCopy decides what the new
    /// element holds.
    /// </summary>
    public static List<Types.ThriftGen7DeviceNode> DeepCopy(this List<Types.ThriftGen7DeviceNode> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftGen7DeviceNode>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftHardwareVersionInfo lists. Length and order match the source, and null entries
    /// stay null.
    /// </summary>
    public static List<Types.ThriftHardwareVersionInfo> DeepCopy(this List<Types.ThriftHardwareVersionInfo> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftHardwareVersionInfo>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftLane lists, calling DeepCopy on each non-null lane.
    /// </summary>
    public static List<Types.ThriftLane> DeepCopy(this List<Types.ThriftLane> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftLane>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftLaneInputDetectionStatus lists. A null list returns null; a list of two entries
    /// returns a new list of two.
    /// </summary>
    public static List<Types.ThriftLaneInputDetectionStatus> DeepCopy(this List<Types.ThriftLaneInputDetectionStatus> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftLaneInputDetectionStatus>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftLaneNotification lists with the same null-keeping, order-keeping rule as the
    /// other record overloads.
    /// </summary>
    public static List<Types.ThriftLaneNotification> DeepCopy(this List<Types.ThriftLaneNotification> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftLaneNotification>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftLaneStatus lists element by element through each element's DeepCopy.
    /// </summary>
    public static List<Types.ThriftLaneStatus> DeepCopy(this List<Types.ThriftLaneStatus> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftLaneStatus>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftLoadedAssemblyInfo lists. Null elements are not copied, only placed again as
    /// null.
    /// </summary>
    public static List<Types.ThriftLoadedAssemblyInfo> DeepCopy(this List<Types.ThriftLoadedAssemblyInfo> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftLoadedAssemblyInfo>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftNodeDiagnosticNotification lists, preserving count and order.
    /// </summary>
    public static List<Types.ThriftNodeDiagnosticNotification> DeepCopy(this List<Types.ThriftNodeDiagnosticNotification> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftNodeDiagnosticNotification>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftPaceClockGroupStatus lists through each element's DeepCopy.
    /// </summary>
    public static List<Types.ThriftPaceClockGroupStatus> DeepCopy(this List<Types.ThriftPaceClockGroupStatus> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftPaceClockGroupStatus>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftPaceClockSet lists. A null source returns null.
    /// </summary>
    public static List<Types.ThriftPaceClockSet> DeepCopy(this List<Types.ThriftPaceClockSet> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftPaceClockSet>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftPaceClockWorkout lists, keeping null entries at their positions.
    /// </summary>
    public static List<Types.ThriftPaceClockWorkout> DeepCopy(this List<Types.ThriftPaceClockWorkout> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftPaceClockWorkout>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftPaceClockWorkoutGroup lists by calling DeepCopy on each non-null group.
    /// </summary>
    public static List<Types.ThriftPaceClockWorkoutGroup> DeepCopy(this List<Types.ThriftPaceClockWorkoutGroup> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftPaceClockWorkoutGroup>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftRaceUpdateNotification lists into a new list sized to the source count.
    /// </summary>
    public static List<Types.ThriftRaceUpdateNotification> DeepCopy(this List<Types.ThriftRaceUpdateNotification> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftRaceUpdateNotification>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftRecordTag lists element by element.
    /// </summary>
    public static List<Types.ThriftRecordTag> DeepCopy(this List<Types.ThriftRecordTag> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftRecordTag>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftRecordTime lists. Nulls stay null, and the other entries are replaced by their
    /// DeepCopy result.
    /// </summary>
    public static List<Types.ThriftRecordTime> DeepCopy(this List<Types.ThriftRecordTime> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftRecordTime>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftRelayAthlete lists, with order and length matching the source.
    /// </summary>
    public static List<Types.ThriftRelayAthlete> DeepCopy(this List<Types.ThriftRelayAthlete> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftRelayAthlete>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSavedRaceUpdateInfo lists through each element's DeepCopy.
    /// </summary>
    public static List<Types.ThriftSavedRaceUpdateInfo> DeepCopy(this List<Types.ThriftSavedRaceUpdateInfo> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSavedRaceUpdateInfo>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftScoreboardMapping lists. A null list gives null and an empty list gives a new
    /// empty list.
    /// </summary>
    public static List<Types.ThriftScoreboardMapping> DeepCopy(this List<Types.ThriftScoreboardMapping> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftScoreboardMapping>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSerialCourseInfo lists, keeping null entries.
    /// </summary>
    public static List<Types.ThriftSerialCourseInfo> DeepCopy(this List<Types.ThriftSerialCourseInfo> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSerialCourseInfo>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSerialSegment lists element by element.
    /// </summary>
    public static List<Types.ThriftSerialSegment> DeepCopy(this List<Types.ThriftSerialSegment> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSerialSegment>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSession lists through each non-null session's DeepCopy.
    /// </summary>
    public static List<Types.ThriftSession> DeepCopy(this List<Types.ThriftSession> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSession>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSplitTimeSlim lists. Split order is kept because ForEach visits by index.
    /// </summary>
    public static List<Types.ThriftSplitTimeSlim> DeepCopy(this List<Types.ThriftSplitTimeSlim> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSplitTimeSlim>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftStartListLane lists, preserving length, order and nulls.
    /// </summary>
    public static List<Types.ThriftStartListLane> DeepCopy(this List<Types.ThriftStartListLane> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftStartListLane>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftStartReaction lists through each element's DeepCopy.
    /// </summary>
    public static List<Types.ThriftStartReaction> DeepCopy(this List<Types.ThriftStartReaction> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftStartReaction>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSwimEvent lists. How far nested data inside each event is copied depends on
    /// ThriftSwimEvent.DeepCopy.
    /// </summary>
    public static List<Types.ThriftSwimEvent> DeepCopy(this List<Types.ThriftSwimEvent> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSwimEvent>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSwimHeat lists element by element.
    /// </summary>
    public static List<Types.ThriftSwimHeat> DeepCopy(this List<Types.ThriftSwimHeat> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSwimHeat>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftSwimMeet lists. A null source returns null.
    /// </summary>
    public static List<Types.ThriftSwimMeet> DeepCopy(this List<Types.ThriftSwimMeet> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftSwimMeet>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftTeam lists, keeping null entries in place.
    /// </summary>
    public static List<Types.ThriftTeam> DeepCopy(this List<Types.ThriftTeam> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftTeam>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ThriftVersionMismatch lists through each element's DeepCopy.
    /// </summary>
    public static List<Types.ThriftVersionMismatch> DeepCopy(this List<Types.ThriftVersionMismatch> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<Types.ThriftVersionMismatch>(source.Count);
        source.ForEach(elem => result.Add(elem?.DeepCopy()));

        return result;
    }

    /// <summary>
    /// Copies ints by value, like the double overload, so the two lists can change independently.
    /// An empty source gives a new empty list.
    /// </summary>
    public static List<int> DeepCopy(this List<int> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<int>(source.Count);
        source.ForEach(elem => result.Add(elem));

        return result;
    }

    /// <summary>
    /// Copies the list but not the strings. The result is a new list holding the same string
    /// objects. Since .NET strings cannot be changed in place, neither list can alter the other's
    /// text.
    /// </summary>
    public static List<string> DeepCopy(this List<string> source)
    {
        if (source == null)
        {
            return null;
        }

        var result = new List<string>(source.Count);
        // A null element is added as null and any other element is added as the same reference, so
        // ["a", null] becomes a new list ["a", null].
        source.ForEach(elem => result.Add(elem == null ? null : elem));

        return result;
    }

    /// <summary>
    /// Compares a list of doubles with any object. Written as list.Equals(x), C# binds to the
    /// Equals(object) that List&lt;T&gt; inherits, because instance methods win over extension
    /// methods; this overload runs when called as Gen7TimerExtensions.Equals(list, x).
    /// </summary>
    public static bool Equals(this List<double> instance, object that)
    {

        // The pattern both checks the type and gives a typed list for the library call. Null fails
        // this test, so Equals(list, null) is false, and so is Equals(null, null). A List<int> {1,
        // 2} passed here returns false whatever its values.
        if (that is not List<double> other)
        {
            return false;
        }

        // The same object is equal to itself without walking the elements. This runs after the
        // type test, so it is reached only for a matching list type.
        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        // Two different list objects of the matching type are compared by TCollections.Equals, and
        // its result is returned unchanged.
        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftAdcStreamInfo lists, checked in this order: wrong type or null argument
    /// gives false, the same object gives true, and anything else goes to TCollections.Equals.
    /// </summary>
    public static bool Equals(this List<Types.ThriftAdcStreamInfo> instance, object that)
    {

        if (that is not List<Types.ThriftAdcStreamInfo> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftAthlete lists. A List&lt;ThriftLane&gt; argument fails the type test and
    /// returns false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftAthlete> instance, object that)
    {

        if (that is not List<Types.ThriftAthlete> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftCourseMappingError lists. Identity is checked only after the type test
    /// passes.
    /// </summary>
    public static bool Equals(this List<Types.ThriftCourseMappingError> instance, object that)
    {

        if (that is not List<Types.ThriftCourseMappingError> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftCourseStatus lists. Distinct list objects are left to
    /// TCollections.Equals.
    /// </summary>
    public static bool Equals(this List<Types.ThriftCourseStatus> instance, object that)
    {

        if (that is not List<Types.ThriftCourseStatus> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftFirmwareUpdateInfo lists. A null argument returns false even when
    /// instance is null.
    /// </summary>
    public static bool Equals(this List<Types.ThriftFirmwareUpdateInfo> instance, object that)
    {

        if (that is not List<Types.ThriftFirmwareUpdateInfo> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftGen7DeviceNode lists, with the same three-step order as the other
    /// overloads.
    /// </summary>
    public static bool Equals(this List<Types.ThriftGen7DeviceNode> instance, object that)
    {

        if (that is not List<Types.ThriftGen7DeviceNode> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftHardwareVersionInfo lists. Comparing a list with itself returns true
    /// before any element is read.
    /// </summary>
    public static bool Equals(this List<Types.ThriftHardwareVersionInfo> instance, object that)
    {

        if (that is not List<Types.ThriftHardwareVersionInfo> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftLane lists. Any object that is not a List&lt;ThriftLane&gt; gives false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftLane> instance, object that)
    {

        if (that is not List<Types.ThriftLane> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftLaneInputDetectionStatus lists, decided by TCollections.Equals once the
    /// type and identity checks pass.
    /// </summary>
    public static bool Equals(this List<Types.ThriftLaneInputDetectionStatus> instance, object that)
    {

        if (that is not List<Types.ThriftLaneInputDetectionStatus> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftLaneNotification lists, with type test first, then identity, then the
    /// library comparison.
    /// </summary>
    public static bool Equals(this List<Types.ThriftLaneNotification> instance, object that)
    {

        if (that is not List<Types.ThriftLaneNotification> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftLaneStatus lists. The typed variable other is what reaches the library
    /// call.
    /// </summary>
    public static bool Equals(this List<Types.ThriftLaneStatus> instance, object that)
    {

        if (that is not List<Types.ThriftLaneStatus> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftLoadedAssemblyInfo lists, following the same order of checks.
    /// </summary>
    public static bool Equals(this List<Types.ThriftLoadedAssemblyInfo> instance, object that)
    {

        if (that is not List<Types.ThriftLoadedAssemblyInfo> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftNodeDiagnosticNotification lists. Null or foreign-typed arguments give
    /// false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftNodeDiagnosticNotification> instance, object that)
    {

        if (that is not List<Types.ThriftNodeDiagnosticNotification> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftPaceClockGroupStatus lists, deferring to TCollections.Equals for distinct
    /// objects.
    /// </summary>
    public static bool Equals(this List<Types.ThriftPaceClockGroupStatus> instance, object that)
    {

        if (that is not List<Types.ThriftPaceClockGroupStatus> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftPaceClockSet lists. The same instance returns true at once.
    /// </summary>
    public static bool Equals(this List<Types.ThriftPaceClockSet> instance, object that)
    {

        if (that is not List<Types.ThriftPaceClockSet> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftPaceClockWorkout lists, checked by type, then identity, then the library
    /// comparison.
    /// </summary>
    public static bool Equals(this List<Types.ThriftPaceClockWorkout> instance, object that)
    {

        if (that is not List<Types.ThriftPaceClockWorkout> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftPaceClockWorkoutGroup lists. A List&lt;ThriftPaceClockWorkout&gt;
    /// argument is rejected by the type test.
    /// </summary>
    public static bool Equals(this List<Types.ThriftPaceClockWorkoutGroup> instance, object that)
    {

        if (that is not List<Types.ThriftPaceClockWorkoutGroup> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftRaceUpdateNotification lists, following the shared three-step order.
    /// </summary>
    public static bool Equals(this List<Types.ThriftRaceUpdateNotification> instance, object that)
    {

        if (that is not List<Types.ThriftRaceUpdateNotification> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftRecordTag lists. A null argument returns false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftRecordTag> instance, object that)
    {

        if (that is not List<Types.ThriftRecordTag> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftRecordTime lists, deferring to TCollections.Equals after the shortcuts.
    /// </summary>
    public static bool Equals(this List<Types.ThriftRecordTime> instance, object that)
    {

        if (that is not List<Types.ThriftRecordTime> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftRelayAthlete lists. A List&lt;ThriftAthlete&gt; argument does not match
    /// and returns false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftRelayAthlete> instance, object that)
    {

        if (that is not List<Types.ThriftRelayAthlete> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSavedRaceUpdateInfo lists, checked by type, identity, then library.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSavedRaceUpdateInfo> instance, object that)
    {

        if (that is not List<Types.ThriftSavedRaceUpdateInfo> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftScoreboardMapping lists. The same list object returns true without a
    /// library call.
    /// </summary>
    public static bool Equals(this List<Types.ThriftScoreboardMapping> instance, object that)
    {

        if (that is not List<Types.ThriftScoreboardMapping> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSerialCourseInfo lists. Anything other than that list type returns false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSerialCourseInfo> instance, object that)
    {

        if (that is not List<Types.ThriftSerialCourseInfo> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSerialSegment lists, following the same order as the other overloads.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSerialSegment> instance, object that)
    {

        if (that is not List<Types.ThriftSerialSegment> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSession lists. Distinct objects go to TCollections.Equals.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSession> instance, object that)
    {

        if (that is not List<Types.ThriftSession> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSplitTimeSlim lists. A null argument returns false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSplitTimeSlim> instance, object that)
    {

        if (that is not List<Types.ThriftSplitTimeSlim> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftStartListLane lists, checked by type, then identity, then the library
    /// comparison.
    /// </summary>
    public static bool Equals(this List<Types.ThriftStartListLane> instance, object that)
    {

        if (that is not List<Types.ThriftStartListLane> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftStartReaction lists. A list object compared with itself returns true
    /// immediately.
    /// </summary>
    public static bool Equals(this List<Types.ThriftStartReaction> instance, object that)
    {

        if (that is not List<Types.ThriftStartReaction> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSwimEvent lists. Non-matching argument types return false.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSwimEvent> instance, object that)
    {

        if (that is not List<Types.ThriftSwimEvent> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSwimHeat lists, deferring to TCollections.Equals for two distinct lists.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSwimHeat> instance, object that)
    {

        if (that is not List<Types.ThriftSwimHeat> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftSwimMeet lists, following the same three checks in the same order.
    /// </summary>
    public static bool Equals(this List<Types.ThriftSwimMeet> instance, object that)
    {

        if (that is not List<Types.ThriftSwimMeet> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftTeam lists. A null argument gives false before identity is considered.
    /// </summary>
    public static bool Equals(this List<Types.ThriftTeam> instance, object that)
    {

        if (that is not List<Types.ThriftTeam> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for ThriftVersionMismatch lists, checked by type, identity, then the library.
    /// </summary>
    public static bool Equals(this List<Types.ThriftVersionMismatch> instance, object that)
    {

        if (that is not List<Types.ThriftVersionMismatch> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for int lists. A List&lt;double&gt; {1.0} does not match the type test, so
    /// comparing it with a List&lt;int&gt; {1} returns false.
    /// </summary>
    public static bool Equals(this List<int> instance, object that)
    {

        if (that is not List<int> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Equality for string lists. The pattern match rejects null and other list types;
    /// equal-looking string lists in distinct objects are judged by TCollections.Equals.
    /// </summary>
    public static bool Equals(this List<string> instance, object that)
    {

        if (that is not List<string> other)
        {
            return false;
        }

        if (ReferenceEquals(instance, that))
        {
            return true;
        }

        return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Hashes a double list through TCollections.GetHashCode, the same Thrift library class that
    /// the Equals overloads use. Written as list.GetHashCode(), C# binds to the instance method
    /// List&lt;T&gt; inherits, so this overload runs when called as
    /// Gen7TimerExtensions.GetHashCode(list).
    /// </summary>
    public static int GetHashCode(this List<double> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftAdcStreamInfo lists, computed entirely by TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftAdcStreamInfo> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftAthlete lists, passed straight to the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftAthlete> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftCourseMappingError lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftCourseMappingError> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftCourseStatus lists through the same library helper as its Equals overload.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftCourseStatus> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftFirmwareUpdateInfo lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftFirmwareUpdateInfo> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftGen7DeviceNode lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftGen7DeviceNode> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftHardwareVersionInfo lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftHardwareVersionInfo> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftLane lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftLane> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftLaneInputDetectionStatus lists, with the result returned unchanged.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftLaneInputDetectionStatus> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftLaneNotification lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftLaneNotification> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftLaneStatus lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftLaneStatus> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftLoadedAssemblyInfo lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftLoadedAssemblyInfo> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftNodeDiagnosticNotification lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftNodeDiagnosticNotification> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftPaceClockGroupStatus lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftPaceClockGroupStatus> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftPaceClockSet lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftPaceClockSet> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftPaceClockWorkout lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftPaceClockWorkout> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftPaceClockWorkoutGroup lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftPaceClockWorkoutGroup> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftRaceUpdateNotification lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftRaceUpdateNotification> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftRecordTag lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftRecordTag> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftRecordTime lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftRecordTime> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftRelayAthlete lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftRelayAthlete> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSavedRaceUpdateInfo lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSavedRaceUpdateInfo> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftScoreboardMapping lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftScoreboardMapping> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSerialCourseInfo lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSerialCourseInfo> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSerialSegment lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSerialSegment> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSession lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSession> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSplitTimeSlim lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSplitTimeSlim> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftStartListLane lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftStartListLane> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftStartReaction lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftStartReaction> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSwimEvent lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSwimEvent> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSwimHeat lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSwimHeat> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftSwimMeet lists, delegated to TCollections.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftSwimMeet> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftTeam lists through the library helper.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftTeam> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for ThriftVersionMismatch lists through TCollections.GetHashCode.
    /// </summary>
    public static int GetHashCode(this List<Types.ThriftVersionMismatch> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for int lists, using the same helper as the int Equals overload.
    /// </summary>
    public static int GetHashCode(this List<int> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Hash for string lists, using the same helper as the string Equals overload, so both
    /// operations rest on one library class.
    /// </summary>
    public static int GetHashCode(this List<string> instance)
    {
        return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }
}
