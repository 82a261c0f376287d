using System.Windows.Data;
using System.Windows.Media.Imaging;
using System;
using System.Globalization;
using System.Windows;
using System.Linq;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Converters
{
    /// <summary>
    /// Picks one frame from a multi-size icon file, using the binding parameter as the largest
    /// allowed width.
    /// </summary>
    public class IconFileConverter : IValueConverter
    {
        /// <summary>
        /// Automatically chooses the right icon size for the current windows scaling factor and returns it.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is the target width; a null parameter gives 0.
            var size = System.Convert.ToInt32(parameter);
            var fileName = value.ToString();
            // The value must be an absolute URI string, otherwise the Uri constructor throws.
            var uri = new Uri(fileName);
            var decoder = BitmapDecoder.Create(uri, BitmapCreateOptions.None, BitmapCacheOption.Default);
            // Takes the widest frame that still fits, for example frames 16, 32 and 48 with size
            // 40 give 32. First() throws when every frame is wider than size.
            var selectedFrame = decoder.Frames.Where(f => f.Width <= size).OrderByDescending(f => f.Width).First();

            return selectedFrame;
        }

        /// <summary>
        /// Converts the other way around. This is not needed in this case.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way binding only; nothing is ever converted back.
            return null;
        }


    }
}
