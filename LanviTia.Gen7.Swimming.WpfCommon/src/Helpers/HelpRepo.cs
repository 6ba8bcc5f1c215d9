namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers
{
    /// <summary>
    /// The help index shared by the client; set at start-up before the help search opens.
    /// </summary>
    public static class HelpRepo
    {
        public static HelpDbContext HelpDb { get; set; } = null!;
    }
}
