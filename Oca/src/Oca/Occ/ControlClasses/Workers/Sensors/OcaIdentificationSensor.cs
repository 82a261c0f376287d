/*
 * Abstract sensor derived straight from the sensor class with only a protected constructor and no
 * members of its own.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaIdentificationSensor : OcaSensor
    {
        protected OcaIdentificationSensor() : base()
        {
            return;
        }
    }
}
