/*
 * Builds the handler by passing its object number, lockability and role straight to the base
 * constructor, with no further setup.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
    public partial class OcaPowerManagerEventHandler
    {
        public unsafe OcaPowerManagerEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role)
            : base(objectNumber, lockable, role)
        {
        }
    }
}
