namespace LanviTia.Gen7.Swimming.MMConnections.Services;

public static class ByteArrayExtensions
{
    /// <summary>
    /// A shallow copy of the array, so a resend cannot be changed through the original.
    /// </summary>
    public static byte[] QuickClone(this byte[] data)
    {
        return (byte[])data.Clone();
    }
}
