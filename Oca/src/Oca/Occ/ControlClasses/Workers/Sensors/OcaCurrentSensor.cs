using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    /// <summary>
    /// Implementation of OcaCurrentSensor.
    /// </summary>
    public abstract class OcaCurrentSensor : OcaSensor
    {
        /// <summary>
        /// Gets a class property descriptor.
        /// </summary>
        public static OcaPropertyDescriptor ReadingPropertyDescriptor => new OcaPropertyDescriptor(new OcaProperty(OcaPropertyIDs.Reading, "Reading"),
            new OcaNumericRange<float>(float.MinValue, float.MaxValue, 0f), true);
    }
}
