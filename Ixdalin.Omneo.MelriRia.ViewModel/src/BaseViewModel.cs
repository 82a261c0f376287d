/*
 * Base class whose untyped data context derived view models cast as needed.
 */
namespace Ixdalin.Omneo.MelriRia.ViewModel
{
    public class BaseViewModel
    {
        internal object m_dataContext;
    }
}
