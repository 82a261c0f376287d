namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    /// <summary>
    /// Base of the workers that report a signal value.
    /// </summary>
    public abstract class OcaSensor : OcaWorker
    {
        protected OcaSensor() : base()
        {
        }
    }
}
