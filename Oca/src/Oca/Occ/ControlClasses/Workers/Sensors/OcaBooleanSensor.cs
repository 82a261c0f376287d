/*
 * Abstract basic sensor for boolean readings; its static property fetches the reading property
 * descriptor from the native library on every read, and the constructor only chains.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaBooleanSensor : OcaBasicSensor
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ReadingPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaBooleanSensor_GetReadingPropertyDescriptor();
            }
        }
    
    
        protected OcaBooleanSensor() : base()
        {
            return;
        }
    
    }
}
