/*
 * Inserts text counted from the end: "12345".InsertFromEnd(2, ".") gives "123.45".
 */
namespace LanviTia.CommonData.Helpers
{
    public static class ExtensionMethods
    {
        public static string InsertFromEnd(this string str, int index, string value)
        {
            return str.Insert(str.Length - index, value);
        }
    }
}
