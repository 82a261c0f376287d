using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    /// <summary>
    /// Implementation of OcaImpedanceSensor.
    /// </summary>
    public abstract class OcaImpedanceSensor : OcaSensor
    {
        /// <summary>
        /// Gets a class property descriptor.
        /// </summary>
        public static OcaPropertyDescriptor ReadingPropertyDescriptor => new OcaPropertyDescriptor(new OcaProperty(OcaPropertyIDs.Reading, "Reading"),
            new OcaNumericRange<float>(float.MinValue, float.MaxValue, 0f), true);
    }
}
