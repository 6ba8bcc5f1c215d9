using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// Role of a judge position. Individual events use None; synchro events split the panel into
    /// execution and synchronization judges.
    /// </summary>
    public enum JudgeType
    {
        [DisplayString(ResourceKey = "Judge")]
        None = 0,

        [DisplayString(ResourceKey = "Execution")]
        [ShortDisplayString(ResourceKey = "ExecutionShort")]
        Execution = 1,

        [DisplayString(ResourceKey = "Synchronization")]
        [ShortDisplayString(ResourceKey = "SynchronizationShort")]
        Synchronization = 2
    }
}
