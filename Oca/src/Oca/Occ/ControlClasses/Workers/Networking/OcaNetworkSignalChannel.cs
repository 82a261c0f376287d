namespace Oca.Occ.ControlClasses.Workers.Networking
{
    /// <summary>
    /// Base of the workers that carry one signal channel to or from a media network.
    /// </summary>
    public abstract class OcaNetworkSignalChannel : OcaWorker
    {
        protected OcaNetworkSignalChannel() : base()
        {
        }
    }
}
