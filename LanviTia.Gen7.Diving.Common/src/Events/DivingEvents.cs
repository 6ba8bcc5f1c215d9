using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using Prism.Events;

namespace LanviTia.Gen7.Diving.Common.Events
{
    /// <summary>
    /// An event arrived from meet management and was filed (or failed to arrive): the event, why
    /// it failed, whether the names differ from meet management's, and the protocol version.
    /// </summary>
    public class NewEventReceivedEvent : PubSubEvent<(DivingEvent divingEvent, IncomingDataFailure failureReason, bool namesNotMatched, int meetMgmtVersion)>
    {
    }

    /// <summary>Meet management started sending an event.</summary>
    public class IncomingDataStartedEvent : PubSubEvent
    {
    }

    /// <summary>The time of day to show on the scoreboards, already formatted.</summary>
    public class NewTimeOfDayEvent : PubSubEvent<string>
    {
    }

    /// <summary>Another meet was chosen (null: none).</summary>
    public class ChangeMeetEvent : PubSubEvent<DivingMeet>
    {
    }

    /// <summary>Another event was chosen (null: none).</summary>
    public class ChangeEventEvent : PubSubEvent<DivingEvent>
    {
    }

    /// <summary>Settings were saved; the payload names what changed.</summary>
    public class SettingsChangedEvent : PubSubEvent<string>
    {
    }

    public class ToggleDemoModeEvent : PubSubEvent<bool>
    {
    }

    public class ToggleAutoAdvanceEvent : PubSubEvent<bool>
    {
    }

    public class ToggleShowOvertakeEvent : PubSubEvent<bool>
    {
    }

    /// <summary>Asks the report generator for a report.</summary>
    public class PrintReport : PubSubEvent<PrintReportArgs>
    {
    }

    public class PrintReportArgs
    {
        public PrintReportArgs(bool isExport, ReportType reportType, bool sortByOrder, bool withResults)
        {
            IsExport = isExport;
            ReportType = reportType;
            SortByOrder = sortByOrder;
            WithResults = withResults;
        }

        public bool IsExport { get; }
        public ReportType ReportType { get; }
        public bool SortByOrder { get; }
        public bool WithResults { get; }
    }
}
