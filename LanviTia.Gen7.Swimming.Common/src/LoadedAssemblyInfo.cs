namespace LanviTia.Gen7.Swimming.Common
{
    public record LoadedAssemblyInfo(string FileVersion, string Name, System.Version Version)
    {
    }
}
