/*
 * Shows an IPv4 address as four text boxes of at most three characters, with dots between them,
 * and keeps them in step with the Address dependency property in both directions. A change of
 * Address is split at the dots into the boxes, and an edit in any box joins all four boxes back
 * into Address. The shared _updating flag stops each direction from setting off the other.
 */
using System.Windows;
using System.Windows.Controls;

namespace IPUserControls
{
    /// <summary>
    /// Entry field for an IPv4 address: four octet boxes with dots between them, in a Grid of
    /// seven columns. Address holds the dotted text.
    /// </summary>
    public class IpField : UserControl
    {
        /// <summary>
        /// Binds two-way by default, so a binding on Address receives the octet edits without
        /// asking for TwoWay mode.
        /// </summary>
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(string), typeof(IpField),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnAddressChanged));

        private readonly TextBox[] _octets = new TextBox[4];
        /// <summary>
        /// Without this guard, setting Address would refill the boxes, the boxes' TextChanged would
        /// set Address again, and so on.
        /// </summary>
        private bool _updating;

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public IpField()
        {
            var grid = new Grid();
            // Even columns hold the octet boxes and odd columns the dots, so i / 2 maps columns 0,
            // 2, 4 and 6 to octets 0 to 3.
            for (int i = 0; i < 7; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                UIElement element;
                if (i % 2 == 0)
                {
                    var octet = new TextBox { MaxLength = 3, MinWidth = 27 };
                    octet.TextChanged += OnOctetChanged;
                    _octets[i / 2] = octet;
                    element = octet;
                }
                else
                {
                    element = new TextBlock { Text = ".", VerticalAlignment = VerticalAlignment.Bottom };
                }
                Grid.SetColumn(element, i);
                grid.Children.Add(element);
            }
            Content = grid;
        }

        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var field = (IpField)d;
            if (field._updating)
            {
                return;
            }
            field._updating = true;
            // A null address becomes four empty boxes. Parts beyond the fourth are dropped and
            // missing ones leave their box empty, so "10.0.1" fills "10", "0", "1" and "".
            string[] parts = ((string)e.NewValue ?? "").Split('.');
            for (int i = 0; i < 4; i++)
            {
                field._octets[i].Text = i < parts.Length ? parts[i] : "";
            }
            field._updating = false;
        }

        private void OnOctetChanged(object sender, TextChangedEventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            // Always joins four parts, even empty ones, so the boxes "10", "", "1" and "" give
            // "10..1.".
            Address = string.Join(".", _octets[0].Text, _octets[1].Text, _octets[2].Text, _octets[3].Text);
            _updating = false;
        }
    }
}
