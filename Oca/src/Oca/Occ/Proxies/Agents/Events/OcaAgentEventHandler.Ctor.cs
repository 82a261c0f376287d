/*
 * Passes object number, lockability and role to the base constructor; the body itself creates no
 * native object.
 */
namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaAgentEventHandler
    {
        public unsafe OcaAgentEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role)
            : base(objectNumber, lockable, role)
        {
        }
    }
}
