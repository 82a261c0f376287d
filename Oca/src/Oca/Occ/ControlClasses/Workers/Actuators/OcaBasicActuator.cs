namespace Oca.Occ.ControlClasses.Workers.Actuators
{
    /// <summary>
    /// Base of the actuators that hold one value of a basic data type.
    /// </summary>
    public abstract class OcaBasicActuator : OcaActuator
    {
        protected OcaBasicActuator() : base()
        {
        }
    }
}
