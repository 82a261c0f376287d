using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Management;

namespace Ixdalin.Omneo.DataTypes
{
    /// <summary>
    /// Model IDs of the manufacturer's products and the model GUIDs made from them.
    /// </summary>
    public static class OmneoModel
    {
        /// <summary>
        /// The manufacturer code in every model GUID made here.
        /// </summary>
        private static readonly byte[] MANUFACTURER_CODE = { 0x00, 0x1B, 0x2C };

        public const uint ArniDeviceCentosG1ModelId = 0x00000501;

        public const uint ArniDeviceCentosG2ModelId = 0x00000502;

        public const uint ArniConifgurationToolModelId = 0x00000510;

        /// <summary>
        /// The model GUID of one of the manufacturer's models
        /// </summary>
        public static OcaModelGUID CreateIxdalinModelGUID(uint modelId)
        {
            byte[] modelCode = { (byte)(modelId >> 24), (byte)(modelId >> 16), (byte)(modelId >> 8), (byte)modelId };
            return new OcaModelGUID(new OcaBlobFixedLen((OcaUint16)(ushort)MANUFACTURER_CODE.Length, MANUFACTURER_CODE),
                                    new OcaBlobFixedLen((OcaUint16)(ushort)modelCode.Length, modelCode));
        }
    }
}
