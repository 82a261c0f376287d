/*
 * Hands object number, lockability and role to the base constructor only; no native object is made
 * in this constructor.
 */
namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
    public partial class OcaBitstringSensorEventHandler
    {
        public unsafe OcaBitstringSensorEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role)
            : base(objectNumber, lockable, role)
        {
        }
    }
}
