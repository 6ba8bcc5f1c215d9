namespace LanviTia.WpfHelpers.Interfaces
{
    /// <summary>
    /// Callers import this namespace but use none of its types; this marker only keeps the
    /// namespace present.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
