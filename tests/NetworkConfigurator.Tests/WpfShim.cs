// Test shim of the few WPF classes (PresentationFramework) that the network configurator's non-view code uses:
// WPF does not run under Mono. Resources come from the program's own StringResources.xaml; dialogs and message
// boxes are handed to the test, which acts as the user.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Windows
{
    public enum WindowState { Normal, Minimized, Maximized }

    public enum WindowStartupLocation { Manual, CenterScreen, CenterOwner }

    public class RoutedEventArgs : EventArgs { }

    public class StartupEventArgs : EventArgs
    {
        public StartupEventArgs(string[] args) { Args = args; }
        public string[] Args { get; }
    }

    public class ExitEventArgs : EventArgs { }

    public class Application
    {
        private static Dictionary<string, string> s_strings;

        public Application() { Current = this; }

        public static Application Current { get; set; }

        public Window MainWindow { get; set; }

        public bool ShutdownCalled { get; private set; }

        public void Shutdown() { ShutdownCalled = true; }

        /// <summary>Like WPF: the string of the key, or an exception for a key that is not there.</summary>
        public object FindResource(object key)
        {
            if (s_strings == null)
            {
                XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
                Stream xaml = typeof(Application).Assembly.GetManifestResourceStream("StringResources.xaml");
                s_strings = XDocument.Load(xaml).Root.Elements().ToDictionary(e => (string)e.Attribute(x + "Key"), e => e.Value);
            }
            string value;
            if (!s_strings.TryGetValue((string)key, out value))
            {
                throw new InvalidOperationException(string.Format("Resource '{0}' not found.", key));
            }
            return value;
        }
    }

    public class Window
    {
        /// <summary>The test's user: called when a dialog is shown modally.</summary>
        public static Action<Window> ShowingDialog;

        public object DataContext { get; set; }
        public Window Owner { get; set; }
        public double Height { get; set; } = 450;
        public double Width { get; set; } = 800;
        public double Top { get; set; }
        public double Left { get; set; }
        public WindowState WindowState { get; set; }
        public WindowStartupLocation WindowStartupLocation { get; set; }
        public bool IsVisible { get; private set; }
        public bool? DialogResult { get; set; }

        public event CancelEventHandler Closing;

        public void Show() { IsVisible = true; }

        public bool? ShowDialog()
        {
            ShowingDialog?.Invoke(this);
            return DialogResult;
        }

        public void Close()
        {
            Closing?.Invoke(this, new CancelEventArgs());
            IsVisible = false;
        }
    }

    public static class MessageBox
    {
        public static readonly List<string> Shown = new List<string>();

        public static void Show(string text, string caption)
        {
            lock (Shown)
            {
                Shown.Add(caption + ": " + text);
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class PasswordBox
    {
        public string Password { get; set; }
    }
}
