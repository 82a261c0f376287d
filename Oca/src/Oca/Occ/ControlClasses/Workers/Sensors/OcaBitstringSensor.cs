/*
 * Abstract basic sensor whose own member is a static property that asks the native library for the
 * bitstring property descriptor on every read; its constructor only chains.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaBitstringSensor : OcaBasicSensor
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor BitstringPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaBitstringSensor_GetBitstringPropertyDescriptor();
            }
        }
    
    
        protected OcaBitstringSensor() : base()
        {
            return;
        }
    
    }
}
