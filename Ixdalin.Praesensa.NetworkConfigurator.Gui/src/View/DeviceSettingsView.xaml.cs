using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.View
{
    /// <summary>
    /// Interaction logic for DeviceSettingsView.xaml
    /// </summary>
    public partial class DeviceSettingsView : Window
    {
        public DeviceSettingsView()
        {
            InitializeComponent();

            // Set the width of the IP fields inside the NetworkInterfaceControl to 27 pixels to fit the IP addresses
            SetIpFieldWidth(this.IpSettings, 27);
            // All three controls are named in the XAML, so each needs its own call; the
            // glitch-free control gets its widths set even when it is hidden.
            SetIpFieldWidth(this.SecondIpAddress, 27);
            SetIpFieldWidth(this.GlitchFreeSettings, 27);
        }

        private void SetIpFieldWidth(NetworkInterfaceControl networkInterfaceControl, int width)
        {
            SetIpFieldWidth(networkInterfaceControl.IpAddress, width);
            SetIpFieldWidth(networkInterfaceControl.Gateway, width);
            SetIpFieldWidth(networkInterfaceControl.Dns, width);
        }

        /// <summary>
        /// Assumes the IpField content is a Grid whose even columns hold the four octet boxes and
        /// whose odd columns hold the dots. For example, seven columns give boxes at 0, 2, 4 and 6.
        /// Any other content makes the cast yield null and the loop throw.
        /// </summary>
        private void SetIpFieldWidth(IPUserControls.IpField ipField, int width)
        {
            var ipFieldGrid = ipField.Content as Grid;

            for (int i = 0; i < ipFieldGrid.ColumnDefinitions.Count; i++)
            {
                // Set width of the dots to the default value and the width of the IPv4 digits to the defined value
                if (i % 2 == 0)
                {
                    ipFieldGrid.ColumnDefinitions[i].Width = new GridLength(width, GridUnitType.Pixel);
                }
            }
        }
    }
}
