namespace Ixdalin.Omneo.MelriRia.Domain.Enums
{
    /// <summary>
    /// Network setting enum
    /// </summary>
    public enum NetworkSetting
    {
        /// <summary>
        /// Values are explicit so stored or transferred numbers keep their meaning.
        /// </summary>
        Unknown = 0,        
        LinkLocal = 1,
        Dhcp = 2,        
        Static = 3
        ,
        // Shown by the GUI as dynamic settings.
        Bootp = 4,
        NotDetermined = 5
    }

}
