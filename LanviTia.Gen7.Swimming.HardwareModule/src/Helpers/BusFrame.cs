using System;
using System.Collections.Generic;
using System.Linq;

namespace LanviTia.Gen7.Swimming.HardwareModule.Helpers;

/// <summary>
/// Framing of the serial links to the timer boards. A frame is STX (0x02), the length n of the
/// message (1–255), the n bytes of the message (device id high, low, then the payload), a check
/// byte that makes length + message + check sum to 0 modulo 256, and ETX (0x03).
/// </summary>
public static class BusFrame
{
    public const byte Stx = 0x02;
    public const byte Etx = 0x03;

    /// <summary>
    /// The frame of a message of 2 to 255 bytes.
    /// </summary>
    public static byte[] Encode(IReadOnlyCollection<byte> message)
    {
        if (message.Count is < 2 or > 255)
        {
            throw new ArgumentOutOfRangeException(nameof(message), message.Count, "A bus message holds 2 to 255 bytes.");
        }

        var frame = new byte[message.Count + 4];
        frame[0] = Stx;
        frame[1] = (byte)message.Count;
        message.ToArray().CopyTo(frame, 2);
        frame[^2] = Check(frame.AsSpan(1, message.Count + 1));
        frame[^1] = Etx;
        return frame;
    }

    public static byte[] Encode(IInterfaceMessage message) => Encode(message.AllData.ToList());

    private static byte Check(ReadOnlySpan<byte> lengthAndMessage)
    {
        var sum = 0;
        foreach (var b in lengthAndMessage)
        {
            sum += b;
        }

        return (byte)(-sum);
    }

    /// <summary>
    /// Takes bytes as they arrive from a link and hands out whole messages. A frame with a wrong
    /// length, check byte or end byte is rejected: counted (RejectedCount), reported, and the search
    /// for the next STX starts one byte after the rejected one.
    /// </summary>
    public sealed class Decoder
    {
        private readonly List<byte> _buffer = new();

        /// <summary>
        /// Called with each rejected frame's bytes (as far as they were read) and with stray bytes
        /// between frames.
        /// </summary>
        public event Action<byte[]>? Rejected;

        public int RejectedCount { get; private set; }

        /// <summary>
        /// Adds received bytes and returns the messages (device id and payload) now complete.
        /// </summary>
        public IList<byte[]> Add(ReadOnlySpan<byte> data)
        {
            _buffer.AddRange(data.ToArray());
            var messages = new List<byte[]>();

            while (true)
            {
                var start = _buffer.IndexOf(Stx);
                if (start < 0)
                {
                    _buffer.Clear();
                    break;
                }

                if (start > 0)
                {
                    // Bytes before a frame start belong to no frame (often the rest of a rejected
                    // one): reported, not counted again.
                    Rejected?.Invoke(_buffer.Take(start).ToArray());
                    _buffer.RemoveRange(0, start);
                }

                if (_buffer.Count < 2)
                {
                    break;
                }

                var length = _buffer[1];
                if (length < 2)
                {
                    Reject(_buffer.Take(2).ToArray());
                    _buffer.RemoveAt(0);
                    continue;
                }

                if (_buffer.Count < length + 4)
                {
                    break;
                }

                var frame = _buffer.Take(length + 4).ToArray();
                if (frame[^1] != Etx || Check(frame.AsSpan(1, length + 1)) != frame[^2])
                {
                    Reject(frame);
                    _buffer.RemoveAt(0);
                    continue;
                }

                messages.Add(frame.Skip(2).Take(length).ToArray());
                _buffer.RemoveRange(0, length + 4);
            }

            return messages;
        }

        private void Reject(byte[] bytes)
        {
            RejectedCount++;
            Rejected?.Invoke(bytes);
        }
    }
}
