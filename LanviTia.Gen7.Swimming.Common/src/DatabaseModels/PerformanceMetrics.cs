/*
 * Holds one snapshot of counters and buffer readings as plain numeric properties, tied to a
 * SwimHeat. Every stored value except Loaded is written through ModelBase.SetProperty against its
 * own private backing field, so all writes take the path the base class defines. The only derived
 * value is SystemLoad, a ratio of the two main-loop tick counters that is recomputed on each read.
 * No property checks its input; any int, long or byte the caller supplies is stored as given.
 */
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    public class PerformanceMetrics : ModelBase
    {
        /// <summary>
        /// The BP1 to BP5 groups repeat the same three int readings, CanRxBuf, CanTxBuf and
        /// EventBufMax, one group per index; adding another index means a new property trio plus
        /// three matching fields in the region below.
        /// </summary>
        public int BP1CanRxBuf
        {
            get => _bp1CanRxBuf;
            set => SetProperty(ref _bp1CanRxBuf, value);
        }

        public int BP1CanTxBuf
        {
            get => _bp1CanTxBuf;
            set => SetProperty(ref _bp1CanTxBuf, value);
        }

        public int BP1EventBufMax
        {
            get => _bp1EventBufMax;
            set => SetProperty(ref _bp1EventBufMax, value);
        }

        public int BP2CanRxBuf
        {
            get => _bp2CanRxBuf;
            set => SetProperty(ref _bp2CanRxBuf, value);
        }

        public int BP2CanTxBuf
        {
            get => _bp2CanTxBuf;
            set => SetProperty(ref _bp2CanTxBuf, value);
        }

        public int BP2EventBufMax
        {
            get => _bp2EventBufMax;
            set => SetProperty(ref _bp2EventBufMax, value);
        }

        public int BP3CanRxBuf
        {
            get => _bp3CanRxBuf;
            set => SetProperty(ref _bp3CanRxBuf, value);
        }

        public int BP3CanTxBuf
        {
            get => _bp3CanTxBuf;
            set => SetProperty(ref _bp3CanTxBuf, value);
        }

        public int BP3EventBufMax
        {
            get => _bp3EventBufMax;
            set => SetProperty(ref _bp3EventBufMax, value);
        }

        public int BP4CanRxBuf
        {
            get => _bp4CanRxBuf;
            set => SetProperty(ref _bp4CanRxBuf, value);
        }

        public int BP4CanTxBuf
        {
            get => _bp4CanTxBuf;
            set => SetProperty(ref _bp4CanTxBuf, value);
        }

        public int BP4EventBufMax
        {
            get => _bp4EventBufMax;
            set => SetProperty(ref _bp4EventBufMax, value);
        }

        public int BP5CanRxBuf
        {
            get => _bp5CanRxBuf;
            set => SetProperty(ref _bp5CanRxBuf, value);
        }

        public int BP5CanTxBuf
        {
            get => _bp5CanTxBuf;
            set => SetProperty(ref _bp5CanTxBuf, value);
        }

        public int BP5EventBufMax
        {
            get => _bp5EventBufMax;
            set => SetProperty(ref _bp5EventBufMax, value);
        }

        /// <summary>
        /// The four CAN bus delay readings are long rather than int, so values beyond Int32 range
        /// can be held; the Neg and Pos values are stored independently, and nothing here checks
        /// their signs or order.
        /// </summary>
        public long Can0MaxNegMsgBusDelay
        {
            get => _can0MaxNegMsgBusDelay;
            set => SetProperty(ref _can0MaxNegMsgBusDelay, value);
        }

        public long Can0MaxPosMsgBusDelay
        {
            get => _can0MaxPosMsgBusDelay;
            set => SetProperty(ref _can0MaxPosMsgBusDelay, value);
        }

        public long Can1MaxNegMsgBusDelay
        {
            get => _can1MaxNegMsgBusDelay;
            set => SetProperty(ref _can1MaxNegMsgBusDelay, value);
        }

        public long Can1MaxPosMsgBusDelay
        {
            get => _can1MaxPosMsgBusDelay;
            set => SetProperty(ref _can1MaxPosMsgBusDelay, value);
        }

        /// <summary>
        /// DataOutBufDataLength and the three DataOutBufMaxBufContent sizes are independent ints;
        /// the class does not check that any content size stays within the data length.
        /// </summary>
        public int DataOutBufDataLength
        {
            get => _dataOutBufDataLength;
            set => SetProperty(ref _dataOutBufDataLength, value);
        }

        public int DataOutBufMaxBufContent0Size
        {
            get => _dataOutBufMaxBufContent0Size;
            set => SetProperty(ref _dataOutBufMaxBufContent0Size, value);
        }

        public int DataOutBufMaxBufContent5Size
        {
            get => _dataOutBufMaxBufContent5Size;
            set => SetProperty(ref _dataOutBufMaxBufContent5Size, value);
        }

        public int DataOutBufMaxBufContentSSize
        {
            get => _dataOutBufMaxBufContentSSize;
            set => SetProperty(ref _dataOutBufMaxBufContentSSize, value);
        }

        /// <summary>
        /// Max and Min are set separately, so nothing keeps IdleMainLoopBetweenIrqsMin at or below
        /// IdleMainLoopBetweenIrqsMax; code comparing them should not assume that order.
        /// </summary>
        public int IdleMainLoopBetweenIrqsMax
        {
            get => _idleMainLoopBetweenIrqsMax;
            set => SetProperty(ref _idleMainLoopBetweenIrqsMax, value);
        }

        public int IdleMainLoopBetweenIrqsMin
        {
            get => _idleMainLoopBetweenIrqsMin;
            set => SetProperty(ref _idleMainLoopBetweenIrqsMin, value);
        }

        /// <summary>
        /// Numerator of SystemLoad; it is an int while its partner is a long, and the quotient is
        /// taken only after the cast to double.
        /// </summary>
        public int LessThanOneTickInMainLoopCounter
        {
            get => _lessThanOneTickInMainLoopCounter;
            set => SetProperty(ref _lessThanOneTickInMainLoopCounter, value);
        }

        /// <summary>
        /// JsonIgnore keeps Loaded out of Newtonsoft serialization, and unlike the other values it
        /// is a plain auto-property that skips SetProperty.
        /// </summary>
        [JsonIgnore]
        [EntityExclusion]
        public bool Loaded { get; set; }

        /// <summary>
        /// Denominator of SystemLoad; a value of zero makes that ratio infinite, or NaN when the
        /// numerator is also zero, instead of throwing.
        /// </summary>
        public long MoreThanOneTickInMainLoopCounter
        {
            get => _moreThanOneTickInMainLoopCounter;
            set => SetProperty(ref _moreThanOneTickInMainLoopCounter, value);
        }

        /// <summary>
        /// Reference to the heat this snapshot belongs to; it is written through SetProperty like
        /// the counters, and this class keeps no separate id for it.
        /// </summary>
        public SwimHeat SwimHeat 
        { 
            get => _swimHeat; 
            set => SetProperty(ref _swimHeat, value); 
        }

        /// <summary>
        /// Read-only and computed on every access, with no backing field. The cast makes the
        /// division floating point: for 250 and 1000 it gives 250.0 / 1000 = 0.25, where integer
        /// division would give 0. A zero denominator yields PositiveInfinity, or NaN for 0 / 0,
        /// rather than a DivideByZeroException.
        /// </summary>
        public double SystemLoad => (double)LessThanOneTickInMainLoopCounter / MoreThanOneTickInMainLoopCounter;

        /// <summary>
        /// The Tc readings come in pairs, each name matched by a DataLength partner, for Can0 Rx
        /// and Tx, Can1 Rx and Tx, CanOut, Out and SweepOut; each value of a pair is stored on its
        /// own.
        /// </summary>
        public int TcCan0RxMsgBuf
        {
            get => _tcCan0RxMsgBuf;
            set => SetProperty(ref _tcCan0RxMsgBuf, value);
        }

        public int TcCan0RxMsgBufDataLength
        {
            get => _tcCan0RxMsgBufDataLength;
            set => SetProperty(ref _tcCan0RxMsgBufDataLength, value);
        }

        public int TcCan0TxMsgBuf
        {
            get => _tcCan0TxMsgBuf;
            set => SetProperty(ref _tcCan0TxMsgBuf, value);
        }

        public int TcCan0TxMsgBufDataLength
        {
            get => _tcCan0TxMsgBufDataLength;
            set => SetProperty(ref _tcCan0TxMsgBufDataLength, value);
        }

        public int TcCan1RxMsgBuf
        {
            get => _tcCan1RxMsgBuf;
            set => SetProperty(ref _tcCan1RxMsgBuf, value);
        }

        public int TcCan1RxMsgBufDataLength
        {
            get => _tcCan1RxMsgBufDataLength;
            set => SetProperty(ref _tcCan1RxMsgBufDataLength, value);
        }

        public int TcCan1TxMsgBuf
        {
            get => _tcCan1TxMsgBuf;
            set => SetProperty(ref _tcCan1TxMsgBuf, value);
        }

        public int TcCan1TxMsgBufDataLength
        {
            get => _tcCan1TxMsgBufDataLength;
            set => SetProperty(ref _tcCan1TxMsgBufDataLength, value);
        }

        public int TcCanOutMsgBuf
        {
            get => _tcCanOutMsgBuf;
            set => SetProperty(ref _tcCanOutMsgBuf, value);
        }

        public int TcCanOutMsgBufDataLength
        {
            get => _tcCanOutMsgBufDataLength;
            set => SetProperty(ref _tcCanOutMsgBufDataLength, value);
        }

        public int TcOutMsgBuf
        {
            get => _tcOutMsgBuf;
            set => SetProperty(ref _tcOutMsgBuf, value);
        }

        public int TcOutMsgBufDataLength
        {
            get => _tcOutMsgBufDataLength;
            set => SetProperty(ref _tcOutMsgBufDataLength, value);
        }

        public int TcSweepOutMsgBuf
        {
            get => _tcSweepOutMsgBuf;
            set => SetProperty(ref _tcSweepOutMsgBuf, value);
        }

        public int TcSweepOutMsgBufDataLength
        {
            get => _tcSweepOutMsgBufDataLength;
            set => SetProperty(ref _tcSweepOutMsgBufDataLength, value);
        }

        /// <summary>
        /// Both Uart0 values are bytes, so they range from 0 to 255; a caller holding an int must
        /// cast, and an unchecked cast of 256 stores 0.
        /// </summary>
        public byte Uart0OutBufferQty
        {
            get => _uart0OutBufferQty;
            set => SetProperty(ref _uart0OutBufferQty, value);
        }

        public byte Uart0OutFilling
        {
            get => _uart0OutFilling;
            set => SetProperty(ref _uart0OutFilling, value);
        }

        #region instance fields

        /// <summary>
        /// The properties above write these fields only through SetProperty; assigning a field
        /// directly skips whatever SetProperty does on a write.
        /// </summary>
        private int    _bp1CanRxBuf;
        private int    _bp1CanTxBuf;
        private int    _bp1EventBufMax;
        private int    _bp2CanRxBuf;
        private int    _bp2CanTxBuf;
        private int    _bp2EventBufMax;
        private int    _bp3CanRxBuf;
        private int    _bp3CanTxBuf;
        private int    _bp3EventBufMax;
        private int    _bp4CanRxBuf;
        private int    _bp4CanTxBuf;
        private int    _bp4EventBufMax;
        private int    _bp5CanRxBuf;
        private int    _bp5CanTxBuf;
        private int    _bp5EventBufMax;
        private long   _can0MaxNegMsgBusDelay;
        private long   _can0MaxPosMsgBusDelay;
        private long   _can1MaxNegMsgBusDelay;
        private long   _can1MaxPosMsgBusDelay;
        private int    _dataOutBufDataLength;
        private int    _dataOutBufMaxBufContent0Size;
        private int    _dataOutBufMaxBufContent5Size;
        private int    _dataOutBufMaxBufContentSSize;
        private int    _idleMainLoopBetweenIrqsMax;
        private int    _idleMainLoopBetweenIrqsMin;
        private int    _lessThanOneTickInMainLoopCounter;
        private long   _moreThanOneTickInMainLoopCounter;
        private SwimHeat _swimHeat;
        private int    _tcCan0RxMsgBuf;
        private int    _tcCan0RxMsgBufDataLength;
        private int    _tcCan0TxMsgBuf;
        private int    _tcCan0TxMsgBufDataLength;
        private int    _tcCan1RxMsgBuf;
        private int    _tcCan1RxMsgBufDataLength;
        private int    _tcCan1TxMsgBuf;
        private int    _tcCan1TxMsgBufDataLength;
        private int _tcCanOutMsgBuf;
        private int _tcCanOutMsgBufDataLength;
        private int _tcOutMsgBuf;
        private int _tcOutMsgBufDataLength;
        private int _tcSweepOutMsgBuf;
        private int _tcSweepOutMsgBufDataLength;
        private byte   _uart0OutBufferQty;
        private byte   _uart0OutFilling;
        #endregion
    }
}
