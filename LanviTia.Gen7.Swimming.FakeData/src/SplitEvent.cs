/*
 * Identifies a swimming event by gender, distance, stroke and relay flag, with value equality so
 * that two instances built from the same four values compare equal and hash alike, which lets them
 * serve as dictionary keys or set members.
 */
using System;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.FakeData;

internal class SplitEvent : IEquatable<SplitEvent>
{
    private readonly int _distance;
    private readonly Gender _gender;
    private readonly bool _isRelay;
    private readonly Stroke _stroke;

    public SplitEvent(Gender gender, int distance, Stroke stroke, bool isRelay)
    {
        _gender = gender;
        _distance = distance;
        _stroke = stroke;
        _isRelay = isRelay;
    }

    public int Distance => _distance;
    public Gender Gender => _gender;
    public bool IsRelay => _isRelay;
    public Stroke Stroke => _stroke;

    public bool Equals(SplitEvent? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        return Gender == other.Gender && Distance == other.Distance && Stroke == other.Stroke && IsRelay.Equals(other.IsRelay);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact runtime type check means this overload never treats an instance of a derived
        // type as equal to a base instance.
        if (obj.GetType() != GetType()) return false;
        return Equals((SplitEvent)obj);
    }

    public override int GetHashCode()
    {
        // Each field is folded in with multiply-by-397-then-XOR, so field order matters; unchecked
        // lets the multiplication wrap on overflow rather than throw.
        unchecked
        {
            var hashCode = (int)Gender;
            hashCode = (hashCode * 397) ^ (Distance);
            hashCode = (hashCode * 397) ^ (int)Stroke;
            hashCode = (hashCode * 397) ^ (IsRelay.GetHashCode());
            return hashCode;
        }
    }
}
