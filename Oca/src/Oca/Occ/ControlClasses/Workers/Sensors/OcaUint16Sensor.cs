/*
 * Abstract basic sensor for 16-bit unsigned readings; its static property fetches the reading
 * descriptor natively on every read, and the constructor only chains to the base.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaUint16Sensor : OcaBasicSensor
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ReadingPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaUint16Sensor_GetReadingPropertyDescriptor();
            }
        }
    
    
        protected OcaUint16Sensor() : base()
        {
            return;
        }
    
    }
}
