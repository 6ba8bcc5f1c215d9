// 024's RunEventViewModel parts import these namespaces of this library but use none of their
// types; each marker only keeps its namespace present. "Wpfcommon" is spelt as 024's .7 file
// spells it.

namespace LanviTia.Gen7.Diving.WpfCommon.EventMessages
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.WpfCommon.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.WpfCommon.Views.Dialogs.MeetReport
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.WpfCommon.Views.Dialogs.Results
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Wpfcommon.Commands
{
    internal static class NamespaceMarker
    {
    }
}
