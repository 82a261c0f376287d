/*
 * Abstract base that adds only a protected constructor between its sensor parent and the typed
 * sensors below it.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaBasicSensor : OcaSensor
    {
        protected OcaBasicSensor() : base()
        {
            return;
        }
    }
}
