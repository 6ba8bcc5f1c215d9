/*
 * Plain data record holding a key, a serial number, a timestamp, nullable measurement values and a
 * list of per-node test data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    public class TimerDiagnosticsData
    {
        /// <summary>
        /// [Key] marks Id as the record's key for frameworks that read data annotations.
        /// </summary>
        [Key]
        public int Id { get; set; }

        public double? InDeckCurrent { get; set; }

        public double? InDeckVoltage { get; set; }

        public List<Gen7DeviceNodeTestData> NodeDiagnosticData { get; set; }

        public double? rGround { get; set; }

        public double? rGroundScbd { get; set; }

        public double? rTerm { get; set; }

        public double? rTermScbd { get; set; }

        public string SerialNumber { get; set; }

        public DateTime TimeStamp { get; set; }

        public double? vHigh { get; set; }

        public double? vHighScbd { get; set; }

        /// <summary>
        /// [Obsolete] flags any use of these two properties, which stay in the model.
        /// </summary>
        [Obsolete]
        public double? vHighWhileOn { get; set; }

        public double? vLow { get; set; }

        public double? vLowScbd { get; set; }

        [Obsolete]
        public double? vLowWhileOn { get; set; }
    }
}
