using Ixdalin.Omneo.Gui;
using System;
using System.Linq;
using Ixdalin.Omneo.MelriRia.Business.Helpers;
using System.Xml.Serialization;
using System.IO;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Singleton used to store data in an XML file
  /// Main programs store their settings in the APP_Data directory and other UserSettings in the user directory,
  /// In this case the settings don't logically fall into either one of those categories, and additional
  /// classes (such as this one) will need to be created.
  /// </summary>
  public class SettingsRepository
  {
    private string m_settingsFilename = "MelriRia-UserSettings.xml";
    private UserSettings m_userSettings = new UserSettings();
    /// <summary>
    /// Created eagerly on first use of the type, which runs Load and reads the file at that time.
    /// </summary>
    private static SettingsRepository s_instance = new SettingsRepository();

    public static SettingsRepository Instance
    {
      get { return SettingsRepository.s_instance; }
    }

    private SettingsRepository()
    {
      // Missing or unreadable settings leave the defaults from the field initializer in place.
      Load();
    }

    public bool ToolAutomaticLinkLimitHandling
    {
      // Setters change memory only; nothing is written until Store is called.
      get { return m_userSettings.AutomaticLinkLimitHandling; }
      set { m_userSettings.AutomaticLinkLimitHandling = value; }
    }

    /// <summary>
    /// Gets or sets unicast multicast setting.</summary>
    /// <remarks>Setting this property has no effect on existing connections.
    /// Extended audio channels will always use multicast communication.
    /// </remarks>
    public UnicastMulticastEnum UnicastChangeoverMulticastSetting
    {
      get { return m_userSettings.MulticastChangeoverSetting; }
      set { m_userSettings.MulticastChangeoverSetting = value; }
    }

    /// <summary>
    /// Gets or sets auto generation changeover value.</summary>
    /// <remarks>This setting has no effect on existing connections.
    /// </remarks>
    public int UnicastToMulticastChangeoverAmount
    {
      get { return m_userSettings.UnicastToMulticastChangeoverAmount; }
      set { m_userSettings.UnicastToMulticastChangeoverAmount = value; }
    }

    public bool ConfirmAudioRecoveryOnStartup
    {
      get { return m_userSettings.ConfirmAudioRecoveryOnStartup; }
      set { m_userSettings.ConfirmAudioRecoveryOnStartup = value; }
    }

    public int NetworkInterfaceIndex
    {
      get { return m_userSettings.NetworkInterfaceIndex; }
      set { m_userSettings.NetworkInterfaceIndex = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating if audio presets should be locked from modification.
    /// </summary>
    public bool LockAudioPresets
    {
      get { return m_userSettings.LockAudioPresets; }
      set { m_userSettings.LockAudioPresets = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating if creation of audio presets should show confirmation dialogs.
    /// </summary>
    public bool LockAudioPresetsDialog
    {
      get { return m_userSettings.LockAudioPresetsDialog; }
      set { m_userSettings.LockAudioPresetsDialog = value; }
    }

    private void Load()
    {
      FileStream fs = null;
      try
      {
        fs = new FileStream(System.IO.Path.Combine(GuiConstants.UserDataFolder, m_settingsFilename), FileMode.Open, FileAccess.Read);
        XmlSerializer xs = new XmlSerializer(typeof(UserSettings));
        // If deserialization throws, the default UserSettings stays in effect and no error is
        // reported.
        m_userSettings = (UserSettings)xs.Deserialize(fs);
      }
      catch (FileNotFoundException)
      { }
      catch (DirectoryNotFoundException)
      { }
      catch (System.IO.PathTooLongException)
      { }
      catch (ArgumentException)
      { }
      catch (InvalidOperationException)
      { }
      catch (System.Security.SecurityException)
      { }
      catch (UnauthorizedAccessException)
      { }
      catch (System.IO.IOException)
      { }
      finally
      {
        if (null != fs)
        {
          fs.Close();
          fs = null;
        }
      }
    }

    public void Store()
    {
      FileStream fs = null;
      try
      {
        // Write failures are swallowed and Store gives no result, so callers cannot tell whether
        // settings were saved. Create truncates the existing file first.
        fs = new FileStream(System.IO.Path.Combine(GuiConstants.UserDataFolder, m_settingsFilename), FileMode.Create, FileAccess.Write);
        XmlSerializer xs = new XmlSerializer(typeof(UserSettings));
        xs.Serialize(fs, m_userSettings);
      }
      catch (DirectoryNotFoundException)
      {
      }
      catch (PathTooLongException)
      {
      }
      catch (ArgumentException)
      {
      }
      catch (System.Security.SecurityException)
      {
      }
      catch (UnauthorizedAccessException)
      {
      }
      catch (System.IO.IOException)
      {
      }
      finally
      {
        if (null != fs)
        {
          fs.Close();
          fs = null;
        }
      }
    }

  }
}
