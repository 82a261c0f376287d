namespace Oca.Occ.Proxies.Agents.Events
{
    public partial class OcaGrouperEventHandler
    {
        /// <summary>
        /// Hands object number, lockability and role to the base constructor; nothing else happens
        /// in the body.
        /// </summary>
        public unsafe OcaGrouperEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role)
            : base(objectNumber, lockable, role)
        {
        }
    }
}
