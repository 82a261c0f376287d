/*
 * Substring test under a chosen StringComparison. It returns false if either string is null, and
 * true for an empty compareTo.
 */
namespace Ixdalin.Omneo.MelriRia.ViewModel
{
    public static class ExtentionMethods
    {
        public static bool Contains(this string source, string compareTo, System.StringComparison compareOptions)
        {
            return (source != null) && (compareTo != null) && !(source.IndexOf(compareTo, compareOptions) < 0);
        }
    }
}
