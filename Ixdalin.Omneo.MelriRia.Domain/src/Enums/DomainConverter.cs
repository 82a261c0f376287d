/*
 * Translates network modes both ways between the device layer's OmneoDeviceType values and the
 * domain's DeviceNetworkModeEnum, as extension methods. Four pairs map one to one, with None
 * paired with EthernetNoRapid. Each of the four named domain modes therefore comes back unchanged
 * after converting one way and back again.
 */
namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    public static class DomainConverter
    {
        #region Public methods

        /// <summary>
        /// EthernetNoRapid and every device type not named below both give None, so a None result
        /// cannot tell them apart.
        /// </summary>
        public static DeviceNetworkModeEnum ToDomainEnum(this DataTypes.OmneoDeviceType value)
        {
            DeviceNetworkModeEnum result = DeviceNetworkModeEnum.None;

            switch ( value )
            {
                case DataTypes.OmneoDeviceType.EthernetGlitchFreeAudio:
                    result = DeviceNetworkModeEnum.GlitchFreeAudio;
                    break;
                case DataTypes.OmneoDeviceType.EthernetNoRapid:
                    result = DeviceNetworkModeEnum.None;
                    break;
                case DataTypes.OmneoDeviceType.EthernetRapidSpanningTree:
                    result = DeviceNetworkModeEnum.RapidSpanningTree;
                    break;
                case DataTypes.OmneoDeviceType.EthernetSimpleTransparentClock:
                    result = DeviceNetworkModeEnum.Transparent;
                    break;
                default:
                    result = DeviceNetworkModeEnum.None;
                    break;
            }
            return result;
        }

        public static DataTypes.OmneoDeviceType ToOmneoEnum( this DeviceNetworkModeEnum value )
        {
            DataTypes.OmneoDeviceType result = DataTypes.OmneoDeviceType.EthernetNoRapid;

            switch ( value )
            {
                case DeviceNetworkModeEnum.None:
                    result = DataTypes.OmneoDeviceType.EthernetNoRapid;
                    break;
                case DeviceNetworkModeEnum.Transparent:
                    result = DataTypes.OmneoDeviceType.EthernetSimpleTransparentClock;
                    break;
                case DeviceNetworkModeEnum.RapidSpanningTree:
                    result = DataTypes.OmneoDeviceType.EthernetRapidSpanningTree;
                    break;
                case DeviceNetworkModeEnum.GlitchFreeAudio:
                    result = DataTypes.OmneoDeviceType.EthernetGlitchFreeAudio;
                    break;
            }
            return result;
        }

        #endregion Public methods
    }
}
