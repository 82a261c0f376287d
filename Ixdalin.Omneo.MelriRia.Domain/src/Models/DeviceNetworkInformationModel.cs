/*
 * Holds a device's current network mode and the list of modes it supports, both fixed at
 * construction and exposed only through getters.
 */
using System.Collections.Generic;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Models
{
    /// <summary>
    /// Device information that is specific to the network interface
    /// </summary>
    public class DeviceNetworkInformationModel
    {
        private DeviceNetworkModeEnum m_deviceNetworkMode;
        /// <summary>
        /// The constructor keeps the caller's list reference, so later changes to that list show
        /// through here, and null is accepted without a check.
        /// </summary>
        private List<DeviceNetworkModeEnum> m_supportedNetworkModes;

        #region Properties

        public DeviceNetworkModeEnum DeviceNetworkMode
        {
            get { return m_deviceNetworkMode; }
        }

        public List<DeviceNetworkModeEnum> SupportedNetworkModes
        {
            get { return m_supportedNetworkModes; }
        }

        #endregion Properties

        #region Constructors

        public DeviceNetworkInformationModel( DeviceNetworkModeEnum currentNetworkMode,
                                              List<DeviceNetworkModeEnum> supportedNetworkModes )
        {
            this.m_deviceNetworkMode = currentNetworkMode;
            this.m_supportedNetworkModes = supportedNetworkModes; 
        }

        #endregion Constructors
        /// <summary>
        /// Returns the same list object as SupportedNetworkModes, not a copy, so edits through
        /// either one affect the model.
        /// </summary>
        public List<DeviceNetworkModeEnum> GetSupportedNetworkModes()
        {
            return this.SupportedNetworkModes;
        }
    }
}
