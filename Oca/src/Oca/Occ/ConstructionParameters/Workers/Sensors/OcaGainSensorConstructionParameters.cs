/*
 * Adds lower and upper gain-reading bounds to the sensor construction parameters. Serialization
 * writes the base data first, then MinReading and MaxReading under their property names. The
 * native pointer reaches base-class code through the Native override.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Workers.Sensors
{
    [System.Serializable]
    public partial class OcaGainSensorConstructionParameters: OcaSensorConstructionParameters
    {
        #region Private fields
        /// <summary>
        /// Native parameters object, released by ReleaseNative when Dispose runs with disposing
        /// false.
        /// </summary>
        unsafe global::OcaNative.OcaGainSensorConstructionParameters* m_native;
        Oca.Occ.DataTypes.Worker.OcaDB m_minReading;
        Oca.Occ.DataTypes.Worker.OcaDB m_maxReading;
        #endregion

        #region Public methods
        /// <summary>
        /// The names given to AddValue are the keys a reader must use, so renaming MinReading or
        /// MaxReading changes the serialized form.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);

            {
                var proxyValue = MinReading;
                info.AddValue(nameof(MinReading), proxyValue);
            }

            {
                var proxyValue = MaxReading;
                info.AddValue(nameof(MaxReading), proxyValue);
            }
        }
        #endregion

        #region Protected property for accessing m_native
        /// <summary>
        /// Upcasts the pointer so base code sees the same native object as root construction
        /// parameters.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native { get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; } }
        #endregion

        #region Destructor
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Native release happens only when disposing is false; a call with true releases
            // nothing here.
            if (!disposing)
            {
                ReleaseNative();
            }
        }
        #endregion
    }
}
