/*
 * Exposes the gain reading's property descriptor, fetched from the native stub and converted to
 * the managed descriptor type on every get.
 */
namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaGainSensor : OcaSensor
    {
        #region Properties
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ReadingPropertyDescriptor
        {
          get { return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)(global::OcaNative.AESStub.Internal.OCC.ControlClasses.Workers.Sensors.OcaGainSensor.ReadingPropertyDescriptor()); }
        }
        #endregion
    }
}
