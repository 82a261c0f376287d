using System.ComponentModel;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Base of the domain models: notifies listeners of property changes.
    /// </summary>
    public class BaseDomainModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged; public so that the business layer can signal changes it makes.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
