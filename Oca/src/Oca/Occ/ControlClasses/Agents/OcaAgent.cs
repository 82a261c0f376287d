namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// Base of the objects that control other objects rather than the signal.
    /// </summary>
    public abstract class OcaAgent : OcaRoot
    {
        protected OcaAgent() : base()
        {
        }
    }
}
