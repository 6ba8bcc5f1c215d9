// 024's RunEventViewModel parts and 031's views import these namespaces of the diving common library
// but use none of their types (the types they use live in Common.Events, Common.Helpers and
// Common.Models); each marker only keeps its namespace present.

namespace LanviTia.Gen7.Diving.Common.Constants
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.DTO
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.DataAccess
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.Dialogs
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.HelperServices
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.Definitions
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.Models.Penalties
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.EventMessages.CommonEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.EventMessages.DemoModeEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.EventMessages.ReloadEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.EventMessages.RunEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.EventMessages.SettingsEvents
{
    internal static class NamespaceMarker
    {
    }
}

namespace LanviTia.Gen7.Diving.Common.EventMessages.ToggleEvents
{
    internal static class NamespaceMarker
    {
    }
}
