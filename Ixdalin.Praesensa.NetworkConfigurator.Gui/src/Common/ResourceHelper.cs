/*
 * Looks up a string resource in the running WPF application, or returns "-" when no application
 * exists, such as outside WPF.
 */
using System.Windows;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Common
{
    public static class ResourceHelper
    {
        public static string FindResource(string resourceId)
        {
            if (Application.Current != null)
            {
                // Application.FindResource throws if the key is missing, and the cast throws if
                // the resource is not a string.
                return (string)Application.Current.FindResource(resourceId);
            }

            return "-";
        }
    }
}
