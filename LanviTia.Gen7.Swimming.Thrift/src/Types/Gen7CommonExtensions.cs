/*
 * Gives the Thrift list types in this namespace value-style helpers: a copy that clones each
 * element, an element-wise equality test and a content-based hash code. The copy, equality and
 * hash helpers each exist once per element type, and no overload keeps state, so any one can be
 * called alone and in any order. Copies go through each element's own DeepCopy, while equality and
 * hashing hand both lists to the Thrift library's TCollections. In C#, instance methods win over
 * extension methods, so list.Equals(x) and list.GetHashCode() reach List's own members. The
 * overloads here take effect only when called as Gen7CommonExtensions.Equals(list, x) or
 * Gen7CommonExtensions.GetHashCode(list).
 */
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;
using Thrift.Transport;
using Thrift.Transport.Client;
using Thrift.Processor;


namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  /// <summary>
  /// Holds no fields, so each result depends only on the lists passed in and on their elements' own
  /// methods.
  /// </summary>
  public static class Gen7CommonExtensions
  {
    /// <summary>
    /// Returns null for a null list; otherwise it returns a new list of the same length and order,
    /// filled from each athlete's own DeepCopy. Example: [a, null, b] yields [a.DeepCopy(), null,
    /// b.DeepCopy()].
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> source)
    {
      // A null list maps to null, not to an empty list, so an unset list and an empty one stay
      // distinct in the copy.
      if (source == null)
      {
        return null;
      }

      // Presizing to source.Count avoids regrowing while adding; changing the source during the
      // loop makes List's enumerator throw InvalidOperationException.
      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete>(source.Count);
      foreach (var item in source)
      {
        // The null-conditional keeps null entries as null instead of throwing, so every index in
        // the copy matches the source.
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Course mapping error lists, copied by the same rules: null stays null, entries are cloned in
    /// order.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseMappingError> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseMappingError> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseMappingError>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Course status lists; a source of n entries always yields a new list of n entries.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Lane lists; the result is a separate List, so adding or removing entries in it leaves the
    /// source's length unchanged.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Pace clock group status lists, one DeepCopy per non-null entry.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockGroupStatus> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockGroupStatus> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockGroupStatus>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Pace clock set lists; an empty source gives a new empty list, not null.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockSet> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockSet> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockSet>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Pace clock workout group lists under the same null and ordering rules.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Record tag lists; how deep each tag is copied depends on that type's own DeepCopy.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Record time lists, copied entry by entry.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Relay athlete lists; this needs its own overload because List&lt;T&gt; with different
    /// element types are distinct types.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRelayAthlete> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRelayAthlete> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRelayAthlete>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Scoreboard mapping lists; copy[i] always comes from source[i].
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Session lists; [s1, s2] becomes [s1.DeepCopy(), s2.DeepCopy()].
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Split time lists, with the same null-in, null-out rule.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSplitTimeSlim> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSplitTimeSlim> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSplitTimeSlim>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Start list lane lists, copied in order.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartListLane> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartListLane> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartListLane>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Swim event lists, copied element by element.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Swim heat lists, copied element by element.
    /// </summary>
    public static List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> DeepCopy(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat>(source.Count);
      foreach (var item in source)
      {
        result.Add(item?.DeepCopy());
      }

      return result;
    }

    /// <summary>
    /// Ints are value types, so adding each item already copies it; no DeepCopy or null check per
    /// entry is needed. Example: [3, 7] yields a new [3, 7], and editing it leaves the source as it
    /// was.
    /// </summary>
    public static List<int> DeepCopy(this List<int> source)
    {
      if (source == null)
      {
        return null;
      }

      var result = new List<int>(source.Count);
      foreach (var item in source)
      {
        result.Add(item);
      }

      return result;
    }

    /// <summary>
    /// Returns false when that is not a List of athletes. Returns true at once when both arguments
    /// are the same list; otherwise TCollections.Equals decides from the contents. Example:
    /// comparing a list with itself skips the content walk, and comparing it with a List of lanes
    /// returns false without reading any element.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> instance, object that)
    {
      // The type pattern fails on null, so a null that returns false even when instance is null as
      // well.
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      // Instance may still be null here when that is a non-null list; TCollections decides that
      // case.
      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Course mapping error lists: type test, then identity, then contents.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseMappingError> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseMappingError> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Course status lists; an argument of any other type returns false before any element is read.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Lane lists; the same list passed twice returns true without calling TCollections.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Pace clock group status lists, compared by content once the type and identity checks pass.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockGroupStatus> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockGroupStatus> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Pace clock set lists; a null that returns false.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockSet> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockSet> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Pace clock workout group lists, using the same three-step check.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Record tag lists, compared by content.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Record time lists; two distinct empty lists get past both shortcuts and are judged by
    /// TCollections.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Relay athlete lists; a List of ThriftAthlete fails the type test.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRelayAthlete> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRelayAthlete> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Scoreboard mapping lists, compared by content.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Session lists; the is-pattern also accepts subclasses of List&lt;ThriftSession&gt;.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Split time lists, compared by content.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSplitTimeSlim> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSplitTimeSlim> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Start list lane lists, compared by content.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartListLane> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartListLane> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Swim event lists, compared by content.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Swim heat lists, compared by content.
    /// </summary>
    public static bool Equals(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> instance, object that)
    {
      if (!(that is List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// For ints the type test rejects other numeric lists, so a List&lt;long&gt; holding the same
    /// values returns false.
    /// </summary>
    public static bool Equals(this List<int> instance, object that)
    {
      if (!(that is List<int> other)) return false;
      if (ReferenceEquals(instance, other)) return true;

      return global::Thrift.Collections.TCollections.Equals(instance, other);
    }

    /// <summary>
    /// Hashes the list's contents through TCollections.GetHashCode, to pair with the matching
    /// Equals overload when lists must act as keys by content. list.GetHashCode() binds to object's
    /// own hash, so this overload only runs through the static call form.
    /// </summary>
    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Content hash for course mapping error lists.
    /// </summary>
    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseMappingError> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftLane> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockGroupStatus> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Content hash for pace clock set lists, paired with their Equals overload.
    /// </summary>
    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockSet> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftPaceClockWorkoutGroup> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTag> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRecordTime> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftRelayAthlete> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftScoreboardMapping> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Content hash for session lists.
    /// </summary>
    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSession> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSplitTimeSlim> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftStartListLane> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimEvent> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    public static int GetHashCode(this List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftSwimHeat> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }

    /// <summary>
    /// Content hash for int lists, pairing with the List&lt;int&gt; Equals overload.
    /// </summary>
    public static int GetHashCode(this List<int> instance)
    {
      return global::Thrift.Collections.TCollections.GetHashCode(instance);
    }
  }
}
