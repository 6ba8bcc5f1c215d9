/*
 * Represents a team with a required id and meet id, plus an optional full name, short name,
 * abbreviation and list of ThriftAthlete entries, and moves it to and from a Thrift protocol.
 * ReadAsync dispatches on field IDs 1 to 6 until a Stop marker, skipping unknown IDs or unexpected
 * wire types. It then throws INVALID_DATA unless both the id and the meet id were read. WriteAsync
 * emits fields in ascending ID order, always writes the two ints, and writes each optional field
 * only when it is non-null and flagged in __isset. Property setters raise those flags, and
 * DeepCopy, Equals, GetHashCode and ToString check them.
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
  public class ThriftTeam : TBase, TUnionBase
  {
    /// <summary>
    /// Public and copied flag by flag in DeepCopy; a fresh instance has every optional field unset.
    /// </summary>
    public Isset __isset;
    private string _abbreviation;
    private List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> _athletes;
    private string _fullName;
    private string _shortName;

    /// <summary>
    /// Covers only the four optional fields; Id and MeetId are plain ints without flags and are
    /// always written and compared.
    /// </summary>
    public struct Isset
    {
      public bool fullName;
      public bool shortName;
      public bool abbreviation;
      public bool athletes;
    }

    public ThriftTeam()
    {
    }

    /// <summary>
    /// Takes the two fields ReadAsync requires; the optional fields stay unset until assigned.
    /// </summary>
    public ThriftTeam(int id, int meetId) : this()
    {
      this.Id = id;
      this.MeetId = meetId;
    }

    public string Abbreviation
    {
      get
      {
        return _abbreviation;
      }
      // Each optional setter marks its field set on any assignment, null included, so later checks
      // test both the flag and null.
      set
      {
        __isset.abbreviation = true;
        this._abbreviation = value;
      }
    }

    public List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete> Athletes
    {
      get
      {
        return _athletes;
      }
      set
      {
        __isset.athletes = true;
        this._athletes = value;
      }
    }

    public string FullName
    {
      get
      {
        return _fullName;
      }
      set
      {
        __isset.fullName = true;
        this._fullName = value;
      }
    }

    public int Id { get; set; }

    public int MeetId { get; set; }

    public string ShortName
    {
      get
      {
        return _shortName;
      }
      set
      {
        __isset.shortName = true;
        this._shortName = value;
      }
    }

    public async global::System.Threading.Tasks.Task ReadAsync(global::Thrift.Protocol.TProtocol iprot, CancellationToken cancellationToken)
    {
      // Balanced by the decrement in finally, so the protocol's depth count is restored even when
      // a read or a required check throws.
      iprot.IncrementRecursionDepth();
      try
      {
        // Only the two int fields need local tracking; the optional ones record presence through
        // their setters.
        bool isset_id = false;
        bool isset_meetId = false;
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
            case 1:
              // If field 1 arrives with a type other than I32 it is skipped, isset_id stays false,
              // and the read fails after the loop.
              if (field.Type == TType.I32)
              {
                Id = await iprot.ReadI32Async(cancellationToken);
                isset_id = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                // Assigning through the property raises the fullName flag; the same holds for
                // fields 3, 4 and 5.
                FullName = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                ShortName = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                Abbreviation = await iprot.ReadStringAsync(cancellationToken);
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 5:
              if (field.Type == TType.List)
              {
                {
                  // The list header's count sizes the list and bounds the loop; a count of 0 still
                  // leaves Athletes set to an empty list.
                  TList _list11 = await iprot.ReadListBeginAsync(cancellationToken);
                  Athletes = new List<LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete>(_list11.Count);
                  for (int _i12 = 0; _i12 < _list11.Count; ++_i12)
                  {
                    LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete _elem13;
                    _elem13 = new LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete();
                    // Each athlete reads its own struct from the same stream in turn.
                    await _elem13.ReadAsync(iprot, cancellationToken);
                    Athletes.Add(_elem13);
                  }
                  await iprot.ReadListEndAsync(cancellationToken);
                }
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            case 6:
              // Field 6 is required like field 1; its ID order on the wire does not matter because
              // reading dispatches by ID.
              if (field.Type == TType.I32)
              {
                MeetId = await iprot.ReadI32Async(cancellationToken);
                isset_meetId = true;
              }
              else
              {
                await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              }
              break;
            default:
              // Unknown IDs are skipped, so input with extra fields still reads.
              await TProtocolUtil.SkipAsync(iprot, field.Type, cancellationToken);
              break;
          }

          await iprot.ReadFieldEndAsync(cancellationToken);
        }

        await iprot.ReadStructEndAsync(cancellationToken);
        // Both checks run after the struct end, so the whole struct is consumed first; either
        // missing int raises INVALID_DATA.
        if (!isset_id)
          throw new TProtocolException(TProtocolException.INVALID_DATA);
        if (!isset_meetId)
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
        var struc = new TStruct("ThriftTeam");
        await oprot.WriteStructBeginAsync(struc, cancellationToken);
        // One TField is reused for every header; each block sets Name, Type and ID before writing.
        var field = new TField();
        field.Name = "id";
        field.Type = TType.I32;
        field.ID = 1;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(Id, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // An optional field is written only when it is flagged and non-null; a set-but-null string
        // is silently left out.
        if (FullName != null && __isset.fullName)
        {
          field.Name = "fullName";
          field.Type = TType.String;
          field.ID = 2;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(FullName, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (ShortName != null && __isset.shortName)
        {
          field.Name = "shortName";
          field.Type = TType.String;
          field.ID = 3;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(ShortName, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (Abbreviation != null && __isset.abbreviation)
        {
          field.Name = "abbreviation";
          field.Type = TType.String;
          field.ID = 4;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          await oprot.WriteStringAsync(Abbreviation, cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        if (Athletes != null && __isset.athletes)
        {
          field.Name = "athletes";
          field.Type = TType.List;
          field.ID = 5;
          await oprot.WriteFieldBeginAsync(field, cancellationToken);
          // Declares Struct elements and the current Count; ReadAsync reads exactly that many
          // back.
          await oprot.WriteListBeginAsync(new TList(TType.Struct, Athletes.Count), cancellationToken);
          {
            foreach (LanviTia.Gen7.Swimming.Thrift.Types.ThriftAthlete _iter15 in Athletes)
            {
              await _iter15.WriteAsync(oprot, cancellationToken);
            }
          }
          await oprot.WriteListEndAsync(cancellationToken);
          await oprot.WriteFieldEndAsync(cancellationToken);
        }
        // MeetId has ID 6 and is written last, after the optional fields, keeping ascending ID
        // order; it is written even when never assigned, as 0.
        field.Name = "meetId";
        field.Type = TType.I32;
        field.ID = 6;
        await oprot.WriteFieldBeginAsync(field, cancellationToken);
        await oprot.WriteI32Async(MeetId, cancellationToken);
        await oprot.WriteFieldEndAsync(cancellationToken);
        // The Stop marker is what breaks the field loop in ReadAsync.
        await oprot.WriteFieldStopAsync(cancellationToken);
        await oprot.WriteStructEndAsync(cancellationToken);
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    public ThriftTeam DeepCopy()
    {
      var tmp16 = new ThriftTeam();
      tmp16.Id = this.Id;
      if ((FullName != null) && __isset.fullName)
      {
        // Strings are assigned by reference, which is enough because .NET strings cannot be
        // changed in place.
        tmp16.FullName = this.FullName;
      }
      // Each flag is copied after its value so a set-but-null field stays flagged set in the copy.
      tmp16.__isset.fullName = this.__isset.fullName;
      if ((ShortName != null) && __isset.shortName)
      {
        tmp16.ShortName = this.ShortName;
      }
      tmp16.__isset.shortName = this.__isset.shortName;
      if ((Abbreviation != null) && __isset.abbreviation)
      {
        tmp16.Abbreviation = this.Abbreviation;
      }
      tmp16.__isset.abbreviation = this.__isset.abbreviation;
      if ((Athletes != null) && __isset.athletes)
      {
        // The list goes through Gen7CommonExtensions.DeepCopy rather than being shared with the
        // source.
        tmp16.Athletes = Gen7CommonExtensions.DeepCopy(Athletes);
      }
      tmp16.__isset.athletes = this.__isset.athletes;
      tmp16.MeetId = this.MeetId;
      return tmp16;
    }

    public override bool Equals(object that)
    {
      var other = that as ThriftTeam;
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // For each optional field, both presence flags must match, and the values are compared only
      // when flagged; the two ints are always compared.
      return System.Object.Equals(Id, other.Id)
        && ((__isset.fullName == other.__isset.fullName) && ((!__isset.fullName) || (System.Object.Equals(FullName, other.FullName))))
        && ((__isset.shortName == other.__isset.shortName) && ((!__isset.shortName) || (System.Object.Equals(ShortName, other.ShortName))))
        && ((__isset.abbreviation == other.__isset.abbreviation) && ((!__isset.abbreviation) || (System.Object.Equals(Abbreviation, other.Abbreviation))))
        && ((__isset.athletes == other.__isset.athletes) && ((!__isset.athletes) || (global::Thrift.Collections.TCollections.Equals(Athletes, other.Athletes))))
        && System.Object.Equals(MeetId, other.MeetId);
    }

    public override int GetHashCode() {
      int hashcode = 157;
      unchecked {
        // Seed 157, then hash*397+value per field, wrapping on overflow; e.g. Id 5, MeetId 9 and
        // no optional fields give (157*397+5)*397+9 = 24746607.
        hashcode = (hashcode * 397) + Id.GetHashCode();
        // Set-but-null fields add nothing, so such an instance hashes like one with the field
        // unset; Equals still tells the two apart through the flags.
        if ((FullName != null) && __isset.fullName)
        {
          hashcode = (hashcode * 397) + FullName.GetHashCode();
        }
        if ((ShortName != null) && __isset.shortName)
        {
          hashcode = (hashcode * 397) + ShortName.GetHashCode();
        }
        if ((Abbreviation != null) && __isset.abbreviation)
        {
          hashcode = (hashcode * 397) + Abbreviation.GetHashCode();
        }
        if ((Athletes != null) && __isset.athletes)
        {
          hashcode = (hashcode * 397) + TCollections.GetHashCode(Athletes);
        }
        hashcode = (hashcode * 397) + MeetId.GetHashCode();
      }
      return hashcode;
    }

    public override string ToString() {
      var tmp17 = new StringBuilder("ThriftTeam(");
      // Text opens with a separator after "ThriftTeam(", and optional parts appear only when
      // flagged and non-null.
      tmp17.Append(", Id: ");
      Id.ToString(tmp17);
      if ((FullName != null) && __isset.fullName)
      {
        tmp17.Append(", FullName: ");
        FullName.ToString(tmp17);
      }
      if ((ShortName != null) && __isset.shortName)
      {
        tmp17.Append(", ShortName: ");
        ShortName.ToString(tmp17);
      }
      if ((Abbreviation != null) && __isset.abbreviation)
      {
        tmp17.Append(", Abbreviation: ");
        Abbreviation.ToString(tmp17);
      }
      if ((Athletes != null) && __isset.athletes)
      {
        tmp17.Append(", Athletes: ");
        Athletes.ToString(tmp17);
      }
      tmp17.Append(", MeetId: ");
      MeetId.ToString(tmp17);
      tmp17.Append(')');
      return tmp17.ToString();
    }
  }

}
