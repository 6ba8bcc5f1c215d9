/*
 * Shared help context, which must be assigned before anything reads it.
 */
namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public static class HelpRepo
{
    public static HelpDbContext HelpDb { get; set; } = null!;
}
