namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Common
{
    /// <summary>
    /// Contains all possible praesensa devices that could be handled by this gui.
    /// </summary>
    public enum DeviceTypes
    {            
        PRACSxx,
        PRAMPS3,
        PRAAD60x,
        PRASCx,
        PRAANS,
        PRAIM2A2,
        PRAIM16C8,
        PRAWCP,
        /// <summary>
        /// Fallback for devices that match none of the known types.
        /// </summary>
        Unknown,
    }
}
