using System;
using Ixdalin.Omneo.MelriRia.Domain;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
  /// <summary>
  /// User settings to be stored in persistent data storage.
  /// </summary>
  [Serializable]
  public class UserSettings
  {
    /// <summary>
    /// Inclusive bounds for UnicastToMulticastChangeoverAmount; any value outside 1..10 is not kept
    /// but replaced by the default.
    /// </summary>
    public const int minimumMulticastValue = 1;
    public const int maximumMulticastValue = 10;

    /// <summary>
    /// Fallback used when an out-of-range threshold is assigned, so 0 or 11 both end up as 3. It
    /// lies inside 1..10, so the fallback itself always passes the check.
    /// </summary>
    public const int defaultMinimumMulticastValue = 3;

    /// <summary>
    /// Defaults come from LoadDefaultSettings in the constructor, not from these field
    /// declarations.
    /// </summary>
    private bool m_automaticLinkLimitHandling;
    private UnicastMulticastEnum m_multicastChangeoverSetting;
    private int m_minUnicastChangeoverMulticast;
    private bool m_confirmAudioRecoveryOnStartup;
    /// <summary>
    /// Not set by LoadDefaultSettings, so a new instance starts with index 0.
    /// </summary>
    private int m_networkInterfaceIndex;
    private bool m_lockAudioPresets;
    private bool m_lockAudioPresetsDialog;

    /// <summary>
    /// Controls whether the application should determine the 
    /// unicast/multicast handling when links have reached the maximum
    /// number of unicast links allowed.
    /// </summary>
    public bool AutomaticLinkLimitHandling 
    {
      get
      {
        return this.m_automaticLinkLimitHandling;
      }
      set
      {
        this.m_automaticLinkLimitHandling = value;
      }
    }


    /// <summary>
    /// Indicates whether the user wishes to set all links to either 
    /// unicast or multicast (manual handling), or to determine this
    /// by the minimum unicast changeover setting (automatic handling).
    /// </summary>
    public UnicastMulticastEnum MulticastChangeoverSetting
    {
      get
      {
        return this.m_multicastChangeoverSetting;
      }
      set
      {
        this.m_multicastChangeoverSetting = value;
      }
    }


    /// <summary>
    /// Specifies the multicast changeover threshold for automatic unicast/
    /// multicast change over handling.
    /// </summary>
    public int UnicastToMulticastChangeoverAmount
    {
      get
      {
        return this.m_minUnicastChangeoverMulticast;
      }
      // Out-of-range input is never rejected with an exception; it silently becomes the default,
      // so a caller cannot tell from the stored value whether its own value was accepted.
      set
      {
        //check value boundaries
        if ((value < minimumMulticastValue) || (value > maximumMulticastValue))
        {
          this.m_minUnicastChangeoverMulticast = defaultMinimumMulticastValue;
        }
        else
        {
          this.m_minUnicastChangeoverMulticast = value;
        }
      }
    }

    /// <summary>
    /// Indicates whether the user is asked to confirm the audio recovery
    /// at application start up. This value is stored persistently.
    /// </summary>
    public bool ConfirmAudioRecoveryOnStartup
    {
      get
      {
        return this.m_confirmAudioRecoveryOnStartup;
      }
      set
      {
        this.m_confirmAudioRecoveryOnStartup = value;
      }
    }

    /// <summary>
    /// The name of the selected network interface is stored in the xml file,
    /// but the runtime varibale to store the index to the selected network 
    /// interface is stored in application settings and not in the
    /// userSettings.xml file.
    /// </summary>
    public int NetworkInterfaceIndex
    {
      get
      {
        return m_networkInterfaceIndex;
      }
      set
      {
        m_networkInterfaceIndex = value;
      }
    }


    /// <summary>
    /// This setting is used to determine whether to lock the operational device
    /// presets are locked, i.e. disallow user to edit the delay nor assigned
    /// presets (except recall feature) for the AMM Audio Matrix Manager or AMN AMN
    /// </summary>
    public bool LockAudioPresets
    {
      get
      {
        return m_lockAudioPresets;
      }
      set
      {
        m_lockAudioPresets = value;
      }
    }


    /// <summary>
    /// This setting is used to determine whether to lock the preset recall dialog
    /// for the AMM Audio Matrix Manager or the AMN AMN presets are locked
    /// </summary>
    public bool LockAudioPresetsDialog
    {
      get
      {
        return m_lockAudioPresetsDialog;
      }
      set
      {
        m_lockAudioPresetsDialog = value;
      }
    }


    /// <summary>
    /// Default constructor.
    /// </summary>
    public UserSettings()
    {
      // Runs before any deserializer assigns values, so a setting missing from stored data keeps
      // its default.
      this.LoadDefaultSettings();
    }


    /// <summary>
    /// Store all the persistent settings to their default values.
    /// </summary>
    private void LoadDefaultSettings()
    {
      this.AutomaticLinkLimitHandling = false;
      this.MulticastChangeoverSetting = UnicastMulticastEnum.MULTICAST;
      // Goes through the range-checked setter; this literal equals defaultMinimumMulticastValue,
      // so changing one without the other lets the two defaults drift apart.
      this.UnicastToMulticastChangeoverAmount = 3;
      this.ConfirmAudioRecoveryOnStartup = true;
      this.LockAudioPresets = false;
      this.LockAudioPresetsDialog = false;
    }

  }
}
