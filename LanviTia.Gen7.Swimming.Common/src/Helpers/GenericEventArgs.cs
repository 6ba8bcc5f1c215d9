using System;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    /// <summary>
    /// Event arguments that carry one value.
    /// </summary>
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T eventData)
        {
            EventData = eventData;
        }

        public T EventData { get; }
    }

    /// <summary>
    /// Event arguments that carry two values, in the order given.
    /// </summary>
    public class GenericEventArgs<T1, T2> : EventArgs
    {
        public GenericEventArgs(T1 eventData1, T2 eventData2)
        {
            EventData1 = eventData1;
            EventData2 = eventData2;
        }

        public T1 EventData1 { get; }

        public T2 EventData2 { get; }
    }

    /// <summary>
    /// Event arguments that carry three values, in the order given.
    /// </summary>
    public class GenericEventArgs<T1, T2, T3> : EventArgs
    {
        public GenericEventArgs(T1 eventData1, T2 eventData2, T3 eventData3)
        {
            EventData1 = eventData1;
            EventData2 = eventData2;
            EventData3 = eventData3;
        }

        public T1 EventData1 { get; }

        public T2 EventData2 { get; }

        public T3 EventData3 { get; }
    }

    /// <summary>
    /// Event arguments that carry four values, in the order given.
    /// </summary>
    public class GenericEventArgs<T1, T2, T3, T4> : EventArgs
    {
        public GenericEventArgs(T1 eventData1, T2 eventData2, T3 eventData3, T4 eventData4)
        {
            EventData1 = eventData1;
            EventData2 = eventData2;
            EventData3 = eventData3;
            EventData4 = eventData4;
        }

        public T1 EventData1 { get; }

        public T2 EventData2 { get; }

        public T3 EventData3 { get; }

        public T4 EventData4 { get; }
    }
}
