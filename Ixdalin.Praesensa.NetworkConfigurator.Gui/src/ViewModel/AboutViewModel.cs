using System;
using System.Configuration;
using System.Reflection;
using System.Windows;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel
{
    public class AboutViewModel : ViewModelBase
    {
        public string IconResource
        {
            get => "pack://application:,,,/App.ico";
        }

        public string WindowTitle
        {
            get
            {
                var baseWindowTitle = (string)Application.Current.FindResource("aboutview_title");
                var applicationName = (string)Application.Current.FindResource("mainwindow_txt_title");
                // The "aboutview_title" resource is a format string; the application title fills
                // its first placeholder.
                return String.Format(baseWindowTitle, applicationName);
            }
        }

        public string ApplicationName { get; }

        public string Copyright { get; }

        public string CompanyInfo
        {
            get => (string)Application.Current.FindResource("aboutview_company_info");
        }

        public string BusinessUnit
        {
            get => (string)Application.Current.FindResource("aboutview_business_unit");
        }

        public AboutViewModel()
        {
            // The config value replaces this default. If reading the config throws
            // ConfigurationErrorsException, "v0.0.0" remains, and the assembly version is used
            // instead.
            var version = "v0.0.0";
            try
            {
                version = ConfigurationManager.AppSettings["release"];
            }
            catch (ConfigurationErrorsException) {}
            var executingAssembly = Assembly.GetExecutingAssembly();
            if (version == "v0.0.0")
            {
                version = executingAssembly.GetName().Version.ToString();
            }
            ApplicationName = (string)Application.Current.FindResource("mainwindow_txt_title") + " " + version;
            Object[] attribs = executingAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attribs.Length > 0)
            {
                var attribute = (AssemblyCopyrightAttribute)attribs[0];
                if (!string.IsNullOrEmpty(attribute.Copyright))
                {
                    Copyright = attribute.Copyright;
                }
            }
        }
    }
}
