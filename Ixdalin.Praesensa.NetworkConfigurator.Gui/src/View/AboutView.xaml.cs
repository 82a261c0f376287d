using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;
using System.Windows;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.View
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : Window
    {
        public AboutView()
        {
            InitializeComponent();

            // The view model reads application resources in its constructor, so it is built after
            // InitializeComponent has loaded the window.
            DataContext = new AboutViewModel();
        }
    }
}
