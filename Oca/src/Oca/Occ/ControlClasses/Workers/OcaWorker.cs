namespace Oca.Occ.ControlClasses.Workers
{
    /// <summary>
    /// Base of the signal-processing objects (actuators, sensors, blocks) of this device.
    /// </summary>
    public abstract class OcaWorker : OcaRoot
    {
        protected OcaWorker() : base()
        {
        }
    }
}
