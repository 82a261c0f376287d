using System;

namespace Oca.Occ.DataTypes.Management
{
    public sealed unsafe partial class OcaModelGUID
    {
        /// <summary>
        /// Builds the native GUID: the 3 manufacturer bytes and the 4 model bytes each go 4 bytes
        /// into their field, where the fixed-length converters read them.
        /// </summary>
        private void CreateNative(OcaBlobFixedLen mfrCode, OcaBlobFixedLen modelCode)
        {
            if (null == (object)mfrCode)
            {
                throw new ArgumentNullException("mfrCode");
            }
            if (null == (object)modelCode)
            {
                throw new ArgumentNullException("modelCode");
            }
            m_native = global::OcaNative.ManagedAdditionsNative.OcaModelGUID_Create();
            OcaUint8[] mfr = mfrCode.GetValue();
            OcaUint8[] model = modelCode.GetValue();
            byte* mfrBytes = (byte*)&m_native->MfrCode + 4;
            byte* modelBytes = (byte*)&m_native->ModelCode + 4;
            for (int i = 0; i < 3 && i < mfr.Length; i++)
            {
                mfrBytes[i] = mfr[i];
            }
            for (int i = 0; i < 4 && i < model.Length; i++)
            {
                modelBytes[i] = model[i];
            }
        }
    }
}
