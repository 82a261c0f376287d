/*
 * Abstract sensor derived straight from the sensor class, not the basic sensor; its static
 * property fetches the reading descriptor from the native library on every read, and the
 * constructor only chains.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaTimeIntervalSensor : OcaSensor
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ReadingPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaTimeIntervalSensor_GetReadingPropertyDescriptor();
            }
        }
    
    
        protected OcaTimeIntervalSensor() : base()
        {
            return;
        }
    
    }
}
