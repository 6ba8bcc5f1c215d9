// RunEventViewModel's parts import these namespaces of the module but use none of their types;
// each marker only keeps its namespace present.

namespace LanviTia.Gen7.Diving.RunEventModule.Enums
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.RunEventModule.SoundResources
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.RunEventModule.Services
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.RunEventModule.Scoreboard
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.RunEventModule.ReportChoices
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.RunEventModule.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.RunEventModule.Commands
{
    internal static class NamespaceMarker
    {
    }
}
