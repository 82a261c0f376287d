/*
 * Abstract basic sensor for 64-bit float readings; its static property fetches the reading
 * descriptor natively on each read, and the protected constructor only chains to the base.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaFloat64Sensor : OcaBasicSensor
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ReadingPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaFloat64Sensor_GetReadingPropertyDescriptor();
            }
        }
    
    
        protected OcaFloat64Sensor() : base()
        {
            return;
        }
    
    }
}
