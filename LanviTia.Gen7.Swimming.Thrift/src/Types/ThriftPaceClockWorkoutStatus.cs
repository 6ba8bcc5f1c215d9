/*
 * Maps a workout status record, made of a current workout ID and a list of group statuses, to and
 * from the Thrift wire format, and gives it value equality, hashing, copying and a text form. Both
 * fields are required when reading, and neither has an __isset flag, so null checks alone decide
 * what is written, copied and hashed. Each list entry is a ThriftPaceClockGroupStatus that reads
 * and writes itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;


#pragma warning disable IDE0079  // remove unnecessary pragmas
#pragma warning disable IDE1006  // parts of the code use IDL spelling

namespace LanviTia.Gen7.Swimming.Thrift.Types
{
  public class ThriftPaceClockWorkoutStatus : TBase, TUnionBase
  {

    public ThriftPaceClockWorkoutStatus()
    {
    }

    /// <summary>
    /// Stores the given list as is; passing null leaves GroupStatus null.
    /// </summary>
    public ThriftPaceClockWorkoutStatus(int currentWorkoutId, List<ThriftPaceClockGroupStatus> groupStatus) : this()
    {
      this.CurrentWorkoutId = currentWorkoutId;
      this.GroupStatus = groupStatus;
    }

    public int CurrentWorkoutId { get; set; }

    public List<ThriftPaceClockGroupStatus> GroupStatus { get; set; }

    public async Task ReadAsync(TProtocol iprot, CancellationToken cancellationToken)
    {
      // The increment is paired with the decrement in finally, which keeps the depth balanced even
      // when a nested group-status read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        bool isset_currentWorkoutId = false;
        bool isset_groupStatus = false;
        await iprot.ReadStructBeginAsync(cancellationToken);
        while (true)
        {
          var field = await iprot.ReadFieldBeginAsync(cancellationToken);
          if (field.Type == TType.Stop)
          { 
            break;
          }
          int fieldTmp__;
          
          // Field 1 must arrive as I32 and field 2 as a List. With any other wire type the field
          // is skipped and then counts as missing.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                fieldTmp__ = await iprot.ReadI32Async(cancellationToken);
                CurrentWorkoutId = fieldTmp__;
                isset_currentWorkoutId = true;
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
                  TList _list149 = await iprot.ReadListBeginAsync(cancellationToken);
                  // The list is sized from the header count, and each ThriftPaceClockGroupStatus
                  // is read in wire order. The required flag is raised only after the list end, so
                  // an empty list with count 0 still satisfies it.
                  GroupStatus = new List<ThriftPaceClockGroupStatus>(_list149.Count);
                  for(int _i150 = 0; _i150 < _list149.Count; ++_i150)
                  {
                    ThriftPaceClockGroupStatus _elem151 = new ThriftPaceClockGroupStatus();
                    await _elem151.ReadAsync(iprot, cancellationToken);
                    GroupStatus.Add(_elem151);
                  }
                  await iprot.ReadListEndAsync(cancellationToken);
                }
                isset_groupStatus = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default: 
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
        // If either required field never arrived, the read throws INVALID_DATA after the struct
        // end has been consumed.
        if (!isset_currentWorkoutId)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_groupStatus)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public async Task WriteAsync(TProtocol oprot, CancellationToken cancellationToken)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        var tmp152 = new TStruct("ThriftPaceClockWorkoutStatus");
        await oprot.WriteStructBeginAsync(tmp152, cancellationToken);
        var tmp153 = new TField();
        tmp153.Name = "currentWorkoutId";
        tmp153.Type = TType.I32;
        tmp153.ID = 1;
        await oprot.WriteFieldBeginAsync(tmp153, cancellationToken);
        await oprot.WriteI32Async(CurrentWorkoutId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // A null list leaves field 2 out entirely, even though ReadAsync on this type requires
        // that field.
        if (GroupStatus != null)
        {
          tmp153.Name = "groupStatus";
          tmp153.Type = TType.List;
          tmp153.ID = 2;
          await oprot.WriteFieldBeginAsync(tmp153, cancellationToken);
          {
            await oprot.WriteListBeginAsync(new TList(TType.Struct, GroupStatus.Count), cancellationToken);
            foreach (ThriftPaceClockGroupStatus _iter154 in GroupStatus)
            {
              await _iter154.WriteAsync(oprot, cancellationToken);
            }
            await oprot.WriteListEndAsync(cancellationToken);
          }
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// CurrentWorkoutId is copied by value. The list goes through DeepCopy only when non-null, so a
    /// null list stays null in the copy.
    /// </summary>
    public ThriftPaceClockWorkoutStatus DeepCopy()
    {
      var tmp155 = new ThriftPaceClockWorkoutStatus();
      tmp155.CurrentWorkoutId = CurrentWorkoutId;
      if (GroupStatus != null)
      {
        tmp155.GroupStatus = this.GroupStatus.DeepCopy();
      }
      return tmp155;
    }

    public override bool Equals(object that)
    {
      if (!(that is ThriftPaceClockWorkoutStatus other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // With no isset flags, the list is always compared, through TCollections.Equals.
      return object.Equals(CurrentWorkoutId, other.CurrentWorkoutId)
        && TCollections.Equals(GroupStatus, other.GroupStatus);
    }

    public override int GetHashCode() {
      // Hashing uses the same unchecked *397 fold as the group type. For CurrentWorkoutId 5 and a
      // null GroupStatus, the result is 157*397 + 5 = 62334.
      int hashcode = 157;
      unchecked {
        hashcode = (hashcode * 397) + CurrentWorkoutId.GetHashCode();
        if (GroupStatus != null)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(GroupStatus);
        }
      }
      return hashcode;
    }

    public override string ToString()
    {
      var tmp156 = new StringBuilder("ThriftPaceClockWorkoutStatus(");
      tmp156.Append(", CurrentWorkoutId: ");
      CurrentWorkoutId.ToString(tmp156);
      // The list is included only when non-null, so a status with no list prints only its workout
      // ID.
      if (GroupStatus != null)
      {
        tmp156.Append(", GroupStatus: ");
        GroupStatus.ToString(tmp156);
      }
      tmp156.Append(')');
      return tmp156.ToString();
    }
  }

}
