using System.ComponentModel.DataAnnotations;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    /// <summary>
    /// Per-node entry of a TimerDiagnosticsData reading.
    /// </summary>
    public class Gen7DeviceNodeTestData
    {
        [Key]
        public int Id { get; set; }
    }
}
