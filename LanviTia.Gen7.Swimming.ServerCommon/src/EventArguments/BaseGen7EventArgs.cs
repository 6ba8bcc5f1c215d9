/*
 * Holds the course and timing end shared by every Gen7 event-argument type derived from it.
 */
#region Using

using LanviTia.Gen7.Swimming.Common.Enums;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.EventArguments;

public abstract class BaseGen7EventArgs : EventArgs
{
    #region Properties

    public int CourseId { get; set; }

    public TimingEventEnd EventEnd { get; set; }

    #endregion
}
