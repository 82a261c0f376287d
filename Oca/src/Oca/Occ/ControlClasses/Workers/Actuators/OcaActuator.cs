namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Base of the workers that set a signal parameter.
    /// </summary>
    public abstract class OcaActuator : OcaWorker
    {
        protected OcaActuator() : base()
        {
        }
    }
}
