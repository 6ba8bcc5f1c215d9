namespace LanviTia.Gen7.Diving.Common.Extensions
{
    /// <summary>
    /// 025's MeetsViewModel imports this namespace but uses none of its types; this marker only
    /// keeps the namespace present.
    /// </summary>
    internal static class ExtensionsNamespaceMarker
    {
    }
}
