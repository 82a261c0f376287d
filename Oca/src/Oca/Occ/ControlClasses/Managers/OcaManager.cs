namespace Oca.Occ.ControlClasses.Managers
{
    /// <summary>
    /// Base of the device-wide managers; each manager exists once per device at a fixed object number.
    /// </summary>
    public abstract class OcaManager : OcaRoot
    {
        protected OcaManager() : base()
        {
        }
    }
}
