/*
 * Reusable user control for one network interface. Its host sets the interface model, chooses
 * whether the domain, default gateway and DNS parts are shown, and supplies a title for the
 * address field. Each value is kept in a dependency property, so XAML can bind it, and each CLR
 * property only forwards to GetValue or SetValue.
 */
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Model;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.View
{
    /// <summary>
    /// Interaction logic for NetworkInterfaceControl.xaml
    /// </summary>
    public partial class NetworkInterfaceControl : UserControl
    {
        /// <summary>
        /// Registered under the name "Settings" to match the CLR property, not the field name, so
        /// XAML binds to it as Settings.
        /// </summary>
        public static readonly DependencyProperty NetworkInterfaceModelProperty =
            DependencyProperty.Register("Settings", typeof(NetworkInterfaceModel), typeof(NetworkInterfaceControl));

        /// <summary>
        /// None of these registrations passes metadata, so the bool flags start as false and the
        /// title starts as null until the host sets them.
        /// </summary>
        public static readonly DependencyProperty ShowDomainProperty =
            DependencyProperty.Register("ShowDomain", typeof(bool), typeof(NetworkInterfaceControl));

        public static readonly DependencyProperty ShowDefaultGatewayProperty =
            DependencyProperty.Register("ShowDefaultGateway", typeof(bool), typeof(NetworkInterfaceControl));

        public static readonly DependencyProperty ShowDnsProperty =
            DependencyProperty.Register("ShowDns", typeof(bool), typeof(NetworkInterfaceControl));

        public static readonly DependencyProperty IpAddressTitleProperty =
            DependencyProperty.Register("IpAddressTitle", typeof(string), typeof(NetworkInterfaceControl));


        public NetworkInterfaceModel Settings
        {
            // WPF bindings and XAML call SetValue directly and skip these wrappers, so logic added
            // to a getter or setter would not run for bound values.
            get => (NetworkInterfaceModel)GetValue(NetworkInterfaceModelProperty);
            set => SetValue(NetworkInterfaceModelProperty, value);
        }

        public bool ShowDomain
        {
            get => (bool)GetValue(ShowDomainProperty);
            set => SetValue(ShowDomainProperty, value);
        }

        public bool ShowDefaultGateway
        {
            get => (bool)GetValue(ShowDefaultGatewayProperty);
            set => SetValue(ShowDefaultGatewayProperty, value);
        }

        public bool ShowDns
        {
            get => (bool)GetValue(ShowDnsProperty);
            set => SetValue(ShowDnsProperty, value);
        }

        public string IpAddressTitle
        {
            get => (string)GetValue(IpAddressTitleProperty);
            set => SetValue(IpAddressTitleProperty, value);
        }

        public NetworkInterfaceControl()
        {
            InitializeComponent();
        }
    }
}
