/*
 * Holds a required maximum number of simultaneous courses and an optional list of
 * ThriftCourseStatus entries, and moves both to and from a Thrift protocol. ReadAsync reads fields
 * by ID until a Stop marker and skips unknown IDs or unexpected wire types. After the struct end
 * it throws INVALID_DATA if field 1 never arrived. WriteAsync always emits field 1, and emits
 * field 2 only when the list is non-null and flagged in __isset. The CourseStatus setter raises
 * that flag, and DeepCopy, Equals, GetHashCode and ToString check the flag, mostly together with
 * null, to decide whether the list counts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;

#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE0017  // object init can be simplified
#pragma warning disable IDE0028  // collection init can be simplified
#pragma warning disable IDE1006  // parts of the code use IDL spelling
#pragma warning disable CA1822   // member can be static
#pragma warning disable CS0168   // variable is declared but never used

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  public class ThriftSystemCourseStatus : TBase, TUnionBase
  {
    /// <summary>
    /// Public, so DeepCopy can copy the flag directly; a default struct leaves CourseStatus marked
    /// unset.
    /// </summary>
    public Isset __isset;
    private List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> _CourseStatus;

    /// <summary>
    /// Tracks presence for the optional list only; MaxSimultaneousCourses has no flag and is always
    /// treated as present.
    /// </summary>
    public struct Isset
    {
      public bool CourseStatus;
    }

    public ThriftSystemCourseStatus()
    {
    }

    /// <summary>
    /// Takes the one field ReadAsync requires; CourseStatus stays unset until something assigns it.
    /// </summary>
    public ThriftSystemCourseStatus(int MaxSimultaneousCourses) : this()
    {
      this.MaxSimultaneousCourses = MaxSimultaneousCourses;
    }

    public List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus> CourseStatus
    {
      get
      {
        return _CourseStatus;
      }
      // Any assignment, null included, marks the field set, which is why the writers and comparers
      // below also test for null.
      set
      {
        __isset.CourseStatus = true;
        this._CourseStatus = value;
      }
    }

    public int MaxSimultaneousCourses { get; set; }


    public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, CancellationToken cancellationToken)
    {
      // Paired with the decrement in finally, so the protocol's depth count stays balanced even
      // when a read throws part way.
      iprot.IncrementRecursionDepth();
      try
      {
        bool isset_MaxSimultaneousCourses = false;
        TField field;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop)
          {
            break;
          }

          switch (field.ID)
          {
            // Field 1 is taken only with wire type I32; any other type is skipped, the required
            // flag stays false, and the check after the loop throws.
            case 1:
              if (field.Type == TType.I32)
              {
                MaxSimultaneousCourses = await iprot.ReadI32Async(cancellationToken);
                isset_MaxSimultaneousCourses = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // The header's element count both sizes the list and bounds the loop, so a count
                  // of 0 gives an empty list that is still marked set.
                  TList _list107 = await iprot.ReadListBeginAsync(cancellationToken);
                  CourseStatus = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus>(_list107.Count);
                  for (int _i108 = 0; _i108 < _list107.Count; ++_i108)
                  {
                    LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus _elem109;
                    _elem109 = new LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus();
                    // Each element reads its own struct from the same stream, so elements must
                    // follow one another in order.
                    await _elem109.ReadAsync(iprot, cancellationToken);
                    CourseStatus.Add(_elem109);
                  }
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default:
              // Unknown IDs are skipped rather than rejected, so input carrying extra fields still
              // reads.
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
        // Runs only after the struct end has been read, so the whole struct is consumed before
        // INVALID_DATA is raised.
        if (!isset_MaxSimultaneousCourses)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public async global::System.Threading.Tasks.Task WriteAsync(global::Thrift.Protocol.TProtocol oprot, CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new TStruct("ThriftSystemCourseStatus");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField is reused; each block overwrites Name, Type and ID before its header is
        // written.
        var field = new TField();
        field.Name = "MaxSimultaneousCourses";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(MaxSimultaneousCourses, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        if (CourseStatus != null && __isset.CourseStatus)
        {
          field.Name = "CourseStatus";
          field.Type = TType.List;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // The header declares Struct elements and the current Count, which ReadAsync uses to
          // know how many elements to read back.
          await oprot.WriteListBeginAsync(new TList(TType.Struct, CourseStatus.Count), cancellationToken);
          {
            foreach (LanviTia.Gen7.Swimming.Thrift.Types.ThriftCourseStatus _iter111 in CourseStatus)
            {
              await _iter111.WriteAsync(oprot, cancellationToken);
            }
          }
          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // The Stop marker is what ends the field loop in ReadAsync.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public ThriftSystemCourseStatus DeepCopy()
    {
      var tmp112 = new ThriftSystemCourseStatus();
      tmp112.MaxSimultaneousCourses = this.MaxSimultaneousCourses;
      if ((CourseStatus != null) && __isset.CourseStatus)
      {
        tmp112.CourseStatus = Gen7CommonExtensions.DeepCopy(CourseStatus);
      }
      // Copied separately so the copy's flag matches the source even when the list was set to null
      // and not copied.
      tmp112.__isset.CourseStatus = this.__isset.CourseStatus;
      return tmp112;
    }

    public override bool Equals(object that)
    {
      var other = that as ThriftSystemCourseStatus;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // The presence flags must match, and the lists are compared only when both are flagged set.
      return System.Object.Equals(MaxSimultaneousCourses, other.MaxSimultaneousCourses)
        && ((__isset.CourseStatus == other.__isset.CourseStatus) && ((!__isset.CourseStatus) || (global::Thrift.Collections.TCollections.Equals(CourseStatus, other.CourseStatus))));
    }

    public override int GetHashCode() {
      // Each field folds in as hash*397+value, wrapping on overflow; e.g. MaxSimultaneousCourses 2
      // with no list gives 157*397+2 = 62331.
      int hashcode = 157;
      unchecked {
        hashcode = (hashcode * 397) + MaxSimultaneousCourses.GetHashCode();
        if ((CourseStatus != null) && __isset.CourseStatus)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(CourseStatus);
        }
      }
      return hashcode;
    }

    public override string ToString() {
      var tmp113 = new StringBuilder("ThriftSystemCourseStatus(");
      // The text opens with a separator right after the type name, so the output reads like
      // "ThriftSystemCourseStatus(, MaxSimultaneousCourses: 2)".
      tmp113.Append(", MaxSimultaneousCourses: ");
      MaxSimultaneousCourses.ToString(tmp113);
      if ((CourseStatus != null) && __isset.CourseStatus)
      {
        tmp113.Append(", CourseStatus: ");
        CourseStatus.ToString(tmp113);
      }
      tmp113.Append(')');
      return tmp113.ToString();
    }
  }

}
