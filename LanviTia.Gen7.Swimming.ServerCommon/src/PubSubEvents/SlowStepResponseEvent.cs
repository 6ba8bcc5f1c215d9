/*
 * Prism event whose payload pairs a one-byte address and a timing event type with a byte list. The
 * list is stored as passed, so later changes by the caller show through. ToString prints the
 * address as two hex digits, then the type and the data.
 */
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

public class SlowStepResponseEvent : PubSubEvent<SlowStepResponseInfo>;

public class SlowStepResponseInfo {
    public SlowStepResponseInfo(byte address, TimingEventType inputType, List<byte> data) {
        Address = address;
        InputType = inputType;
        Data = data;
    }

    public byte Address { get; }

    public List<byte> Data { get; }

    public TimingEventType InputType { get; }

    public override string ToString() => $"{Address:X2} {InputType} {Data.ToHexString(' ')}";
}
