/*
 * Base for view models that raises PropertyChanged; a caller that omits the name gets its own
 * member name through CallerMemberName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected Methods

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            // The null-conditional call skips raising when nothing is subscribed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
