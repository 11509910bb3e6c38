/*
 * Adds a string extension that is true for null, empty or whitespace-only text.
 */
namespace StringExtensionMethodsEx
{
    public static class StringExtensionMethods
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return value == null || value.Trim().Length == 0;
        }
    }
}
