/*
 * Converts diagnostic event data received from the OpenInterface library into the logging
 * application's own enums and into display text. Status, Type and Action each map an OpenInterface
 * enum onto EventState, EventType or EventAction with a switch, and each has a fallback for values
 * it does not list. The string overloads of Status and Type then turn those local enums into
 * localized text, using the enum member name as the resource key. Severity and License produce
 * text directly, and EventDateTime turns a raw event time into local time or DateTime.MinValue.
 * Every member is static, and all of them share one ResourceManager and one culture captured when
 * the type is first used.
 */
using System;
using System.Resources;
using System.Threading;
using System.Globalization;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
  /// <summary>
  /// Class to translate an OpenInterface message into a text string
  /// </summary>
  internal class TranslateEventItem
  {
    /// <summary>
    /// These are resource keys, not display text; each is passed to a resource lookup. SEVERITY
    /// names the format template, the three other severity keys name the word inserted into that
    /// template, and LICENSEUNKNOWN names the fallback text for licenses with no fixed code.
    /// </summary>
    private const string SEVERITY = @"Severity";
    private const string SEVERITYLOW = @"SeverityLow";
    private const string SEVERITYHIGH = @"SeverityHigh";
    private const string SEVERITYUNKNOWN = @"SeverityUnknown";
    private const string LICENSEUNKNOWN = @"LicenseUnknown";

    /// <summary>
    /// Shared lookup for the localized strings in this class. It reads the
    /// LoggingApplicationServerStrings resources embedded in the assembly that contains
    /// ServerApplication, so renaming that resource set or moving it to another assembly breaks
    /// these lookups. ResourceManager.GetString returns null for a key that is absent.
    /// </summary>
    private static readonly System.Resources.ResourceManager resourceMgr =
        new System.Resources.ResourceManager("Ixdalin.PRAESENSA.LoggingApplication.Server.LoggingApplicationServerStrings", typeof(ServerApplication).Assembly);
    /// <summary>
    /// Read once, on the thread that first touches this type, because a static initializer runs a
    /// single time. A later change of CurrentUICulture on that thread or any other does not change
    /// the language used by the lookups in this class.
    /// </summary>
    private static System.Globalization.CultureInfo resourceCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
    /// <summary>
    /// Only the date part of this value is used, in EventDateTime, to recognise an event time that
    /// carries no real timestamp.
    /// </summary>
    private static readonly DateTime NULL_DATE_TIME = new DateTime(1970, 1, 1, 0, 0, 0, 0);

    /// <summary>
    /// private constructor for static class
    /// </summary>
    private TranslateEventItem()
    {
    }

    /// <summary>
    /// Translate OpenInterface event status to the logging application definition
    /// </summary>
    /// <param name="eventState">OpenInterface event status</param>
    /// <returns>Logging application status</returns>
    public static EventState Status(Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventState eventState)
    {
      // Fallback result: an OpenInterface state that matches no case below is reported as New
      // rather than raising an error.
      EventState status = EventState.New;

      // Each case maps one-to-one by name. A state value without a case here does not fail; it
      // silently becomes New.
      switch (eventState)
      {
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventState.New:
          status = EventState.New;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventState.Acknowledged:
          status = EventState.Acknowledged;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventState.Resolved:
          status = EventState.Resolved;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventState.Reset:
          status = EventState.Reset;
          break;
      }

      // The result is always one of the four EventState members, even for an out-of-range input.
      return status;
    }

    /// <summary>
    /// Translate logging application status to string
    /// </summary>
    /// <param name="eventState">Logging application status</param>
    /// <returns>String representing status</returns>
    public static string Status(EventState eventState)
    {
      // The enum member name is the resource key, so EventState.Acknowledged looks up the key
      // Acknowledged. Renaming an EventState member therefore requires renaming its resource
      // entry, and a missing entry yields null rather than an exception.
      string status = resourceMgr.GetString(eventState.ToString(), resourceCulture);

      // Callers receive null when the key is absent from the resources for resourceCulture and
      // from every fallback culture.
      return status;
    }

    /// <summary>
    /// Translate OpenInterface event type to the logging application definition
    /// </summary>
    /// <param name="eventType">OpenInterface event type</param>
    /// <returns>Logging application event type</returns>
    public static EventType Type(Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType eventType)
    {
      // Each case returns directly, so there is no shared result variable. The mapping goes by
      // name, apart from the call events noted below.
      switch (eventType)
      {
        // CallChangeResource, CallEnd, CallStart and CallTimeOut map to V2-suffixed EventType
        // members, whereas the neighbouring CallRestart and CallReset map to members with no
        // suffix.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallChangeResource:
          return EventType.CallChangeResourceV2;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallEnd:
          return EventType.CallEndV2;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallStart:
          return EventType.CallStartV2;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallTimeOut:
          return EventType.CallTimeOutV2;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallRestart:
          return EventType.CallRestart;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallReset:
          return EventType.CallReset;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_EvacAcknowledge:
          return EventType.EvacAcknowledge;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_EvacReset:
          return EventType.EvacReset;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_EvacSet:
          return EventType.EvacSet;
        // These cases and the following ones up to the configuration events cover system,
        // connection, login and power-mode events rather than hardware faults.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_SCStartup:
          return EventType.SCStartup;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_OpenInterfaceConnect:
          return EventType.OpenInterfaceConnect;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_OpenInterfaceDisconnect:
          return EventType.OpenInterfaceDisconnect;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UnitConnect:
          return EventType.UnitConnect;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallLoggingResumed:
          return EventType.CallLoggingResumed;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallLoggingSuspended:
          return EventType.CallLoggingSuspended;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UserLogIn:
          return EventType.UserLogIn;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UserLogOut:
          return EventType.UserLogOut;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UserLogInFailed:
          return EventType.UserLogInFailed;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_OpenInterfaceConnectFailed:
          return EventType.OpenInterfaceConnectFailed;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BackupPowerModeStart:
          return EventType.BackupPowerModeStart;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BackupPowerModeEnd:
          return EventType.BackupPowerModeEnd;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ConfigurationRestored:
          return EventType.ConfigurationRestored;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ConfigurationBackupCreated:
          return EventType.ConfigurationBackupCreated;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ConfigurationSaved:
          return EventType.ConfigurationSaved;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_SecurityCertificateChanged:
          return EventType.SecurityCertificateChanged;
        // From here on the cases map supervision, configuration and fault types. Each name is
        // identical on both sides apart from the EM_SC2OI_ prefix.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AudioPathSupervision:
          return EventType.AudioPathSupervision;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_CallStationExtension:
          return EventType.CallStationExtension;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ConfigurationFile:
          return EventType.ConfigurationFile;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ConfigurationVersion:
          return EventType.ConfigurationVersion;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_IllegalConfiguration:
          return EventType.IllegalConfiguration;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_MicrophoneSupervision:
          return EventType.MicrophoneSupervision;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PrerecordedMessagesNames:
          return EventType.PrerecordedMessagesNames;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ControlInputLineFault:
          return EventType.ControlInputLineFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UnitMissing:
          return EventType.UnitMissing;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UserInjectedFault:
          return EventType.UserInjectedFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_NoFaults:
          return EventType.NoFaults;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ZoneLineFault:
          return EventType.ZoneLineFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PrerecordedMessagesCorrupt:
          return EventType.PrerecordedMessagesCorrupt;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_NetworkChange:
          return EventType.NetworkChange;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DemoteToBackup:
          return EventType.DemoteToBackup;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_InControl:
          return EventType.InControl;
        // This is the start of the amplifier fault cases. The A and B line variants map to
        // separate EventType members and must stay paired when edited.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_Amp48VAFault:
          return EventType.Amp48VAFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_Amp48VBFault:
          return EventType.Amp48VBFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpChannelFault:
          return EventType.AmpChannelFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpShortCircuitLineAFault:
          return EventType.AmpShortCircuitLineAFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpShortCircuitLineBFault:
          return EventType.AmpShortCircuitLineBFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_EolFailureLineAFault:
          return EventType.EolFailureLineAFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_EolFailureLineBFault:
          return EventType.EolFailureLineBFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_Fan1Fault:
          return EventType.Fan1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_Fan2Fault:
          return EventType.Fan2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_GroundShortFault:
          return EventType.GroundShortFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_OverheatFault:
          return EventType.OverheatFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_UnitResetFault:
          return EventType.UnitResetFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_IncompatibleFirmware:
          return EventType.IncompatibleFirmware;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PoESupplyFault:
          return EventType.PoESupplyFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PowerSupplyFault:
          return EventType.PowerSupplyFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PowerSupplyAFault:
          return EventType.PowerSupplyAFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PowerSupplyBFault:
          return EventType.PowerSupplyBFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ExternalPowerFault:
          return EventType.ExternalPowerFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcAux1Fault:
          return EventType.DcAux1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcAux2Fault:
          return EventType.DcAux2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BatteryShortFault:
          return EventType.BatteryShortFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BatteryRiFault:
          return EventType.BatteryRiFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BatteryOverheatFault:
          return EventType.BatteryOverheatFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BatteryFloatChargeFault:
          return EventType.BatteryFloatChargeFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_MainsAbsentChargerFault:
          return EventType.MainsAbsentChargerFault;
        // The PSU1, PSU2 and PSU3 groups each map the same six fault kinds (mains absent, backup
        // absent, DcOut1, DcOut2, audio lifeline, acc supply) to the matching numbered EventType
        // member. Keep the three groups in step when editing any one of them.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_MainsAbsentPSU1Fault:
          return EventType.MainsAbsentPSU1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BackupAbsentPSU1Fault:
          return EventType.BackupAbsentPSU1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcOut1PSU1Fault:
          return EventType.DcOut1PSU1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcOut2PSU1Fault:
          return EventType.DcOut2PSU1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AudioLifelinePSU1Fault:
          return EventType.AudioLifelinePSU1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AccSupplyPSU1Fault:
          return EventType.AccSupplyPSU1Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_MainsAbsentPSU2Fault:
          return EventType.MainsAbsentPSU2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BackupAbsentPSU2Fault:
          return EventType.BackupAbsentPSU2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcOut1PSU2Fault:
          return EventType.DcOut1PSU2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcOut2PSU2Fault:
          return EventType.DcOut2PSU2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AudioLifelinePSU2Fault:
          return EventType.AudioLifelinePSU2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AccSupplyPSU2Fault:
          return EventType.AccSupplyPSU2Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_MainsAbsentPSU3Fault:
          return EventType.MainsAbsentPSU3Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BackupAbsentPSU3Fault:
          return EventType.BackupAbsentPSU3Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcOut1PSU3Fault:
          return EventType.DcOut1PSU3Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_DcOut2PSU3Fault:
          return EventType.DcOut2PSU3Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AudioLifelinePSU3Fault:
          return EventType.AudioLifelinePSU3Fault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AccSupplyPSU3Fault:
          return EventType.AccSupplyPSU3Fault;
        // These amplifier, charger and battery voltage faults follow the per-PSU groups. Each one
        // is a plain one-to-one name match like the rest.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpAcc18VFault:
          return EventType.AmpAcc18VFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpSpareInternalFault:
          return EventType.AmpSpareInternalFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpChannelOverloadFault:
          return EventType.AmpChannelOverloadFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PowerMainsSupplyFault:
          return EventType.PowerMainsSupplyFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_PowerBackupSupplyFault:
          return EventType.PowerBackupSupplyFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ChargerSupplyVoltageTooLowFault:
          return EventType.ChargerSupplyVoltageTooLowFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BatteryOvervoltageFault:
          return EventType.BatteryOvervoltageFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_BatteryUndervoltageFault:
          return EventType.BatteryUndervoltageFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_MediaClockFault:
          return EventType.MediaClockFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ChargerFault:
          return EventType.ChargerFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_Amp20VFault:
          return EventType.Amp20VFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AmpPsuFault:
          return EventType.AmpPsuFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_NetworkLatencyFault:
          return EventType.NetworkLatencyFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_SynchronizationFault:
          return EventType.SynchronizationFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_AudioDelayFault:
          return EventType.AudioDelayFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_InternalPowerFault:
          return EventType.InternalPowerFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_InternalCommunicationFault:
          return EventType.InternalCommunicationFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_VoIPFault:
          return EventType.VoIPFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteOutputFault:
          return EventType.RemoteOutputFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteOutputLoopFault:
          return EventType.RemoteOutputLoopFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteOutputConfigurationFault:
          return EventType.RemoteOutputConfigurationFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_LicenseFault:
          return EventType.LicenseFault;
        // The Remote* cases map the remote-system fault family one-to-one, with RemoteFault as the
        // general member alongside the specific power and ground variants.
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteSystemFault:
          return EventType.RemoteSystemFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteMainPowerFault:
          return EventType.RemoteMainPowerFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteBackupPowerFault:
          return EventType.RemoteBackupPowerFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteGroundFault:
          return EventType.RemoteGroundFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RemoteFault:
          return EventType.RemoteFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_StackedSwitchMismatchFault:
          return EventType.StackedSwitchMismatchFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_RedundantDataPathFault:
          return EventType.RedundantDataPathFault;
        case Ixdalin.PRAESENSA.OpenInterface.TOIDiagEventType.EM_SC2OI_ControlOutputLineFault:
          return EventType.ControlOutputLineFault;
        // This branch handles any type without a case, so the switch never throws for an unmapped
        // value.
        default:
          // Logs through the ServerApplication singleton with the enum's name. The invariant
          // culture is used for formatting, so the log line does not depend on regional settings.
          ServerApplication.getInstance().Log(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unknown diagnostic event: type = {0}", eventType.ToString()));
          // The caller still receives a value and can keep processing the event under this
          // placeholder type.
          return EventType.UnknownDiagEventType;
      }
    }

    /// <summary>
    /// Translate logging application event type to string
    /// </summary>
    /// <param name="eventType">Logging application event type</param>
    /// <returns>String representing type</returns>
    public static string Type(EventType eventType)
    {
      // Uses the same scheme as the string overload of Status: the EventType member name is the
      // resource key, so UnknownDiagEventType also needs its own entry, and a missing key yields
      // null.
      string type = resourceMgr.GetString(eventType.ToString(), resourceCulture);

      return type;
    }

    /// <summary>
    /// Translate OpenInterface event action to the logging application definition
    /// </summary>
    /// <param name="eventAction">OpenInterface event action</param>
    /// <returns>Logging application event action</returns>
    public static EventAction Action(Ixdalin.PRAESENSA.OpenInterface.TOIActionType eventAction)
    {
      // Fallback result: an action that matches no case below becomes New.
      EventAction action = EventAction.New;

      // There are eight cases, matched name for name. Removed, Updated, Existing and ExistingLast
      // exist only in EventAction and have no counterpart in EventState.
      switch (eventAction)
      {
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.New:
          action = EventAction.New;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.Acknowledged:
          action = EventAction.Acknowledged;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.Resolved:
          action = EventAction.Resolved;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.Reset:
          action = EventAction.Reset;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.Removed:
          action = EventAction.Removed;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.Updated:
          action = EventAction.Updated;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.Existing:
          action = EventAction.Existing;
          break;
        case Ixdalin.PRAESENSA.OpenInterface.TOIActionType.ExistingLast:
          action = EventAction.ExistingLast;
          break;
      }

      // The result is always an EventAction member. For an unlisted input the caller cannot tell
      // it apart from a genuine New.
      return action;
    }

    /// <summary>
    /// Translate OpenInterface event severity to string
    /// </summary>
    /// <param name="severity">OpenInterface event severity</param>
    /// <returns>String representing the severity</returns>
    public static string Severity(Ixdalin.PRAESENSA.OpenInterface.Severity severity)
    {
      // This initial value only satisfies definite assignment; every branch of the switch,
      // including default, overwrites it.
      string parameter = "";

      // Only Low and High get their own wording. Every other severity value uses the
      // SeverityUnknown text.
      switch (severity)
      {
        case Ixdalin.PRAESENSA.OpenInterface.Severity.Low:
          // The severity word is looked up through resourceMgr with resourceCulture, while the
          // enclosing template comes from a different lookup at the end.
          parameter = resourceMgr.GetString(SEVERITYLOW, resourceCulture);
          break;
        case Ixdalin.PRAESENSA.OpenInterface.Severity.High:
          parameter = resourceMgr.GetString(SEVERITYHIGH, resourceCulture);
          break;
        default:
          parameter = resourceMgr.GetString(SEVERITYUNKNOWN, resourceCulture);
          break;
      }

      // The severity word replaces {0} in the template fetched under the Severity key. That
      // template comes from ServerApplication.GetResourceString rather than resourceMgr. If the
      // template were "Severity: {0}" and the word "Low", the result would be "Severity: Low"; a
      // template without {0} drops the word.
      return String.Format(ServerApplication.getInstance().GetResourceString(SEVERITY), parameter);
    }

    /// <summary>
    /// Translate OpenInterface license to string
    /// </summary>
    /// <param name="license">OpenInterface event license</param>
    /// <returns>String representing the license</returns>
    public static string License(Ixdalin.PRAESENSA.OpenInterface.License license)
    {
      // Two licenses map to fixed codes that are returned verbatim, with no resource lookup or
      // translation. Any other license value gets the localized LicenseUnknown text.
      switch (license)
      {
        case Ixdalin.PRAESENSA.OpenInterface.License.ZoneAnnouncements:
          {
            return @"PRA-LSPRA";
          }
        case Ixdalin.PRAESENSA.OpenInterface.License.CallStationExtension:
          {
            return @"PRA-LSCRF";
          }
        default:
          {
            return resourceMgr.GetString(LICENSEUNKNOWN, resourceCulture);
          }
      }
    }

    /// <summary>
    /// Translate OpenInterface event datetime to DateTime
    /// </summary>
    /// <param name="eventDateTime">OpenInterface event time</param>
    /// <returns>DateTime representing the event datetime</returns>
    public static DateTime EventDateTime(DateTime eventDateTime)
    {
      // This is the result when the input carries no usable timestamp, so callers can compare
      // against DateTime.MinValue to detect that case.
      DateTime parameter = DateTime.MinValue;
      // Only the calendar date is compared. Any time of day on the NULL_DATE_TIME day, for example
      // 05:30 on that day, still counts as empty and yields DateTime.MinValue.
      DateTime date = eventDateTime.Date;
      // DateTime equality compares ticks only and ignores Kind, so a Utc, Local or Unspecified
      // value on that day matches in the same way.
      if (!date.Equals(NULL_DATE_TIME.Date))
      {
        // ToLocalTime treats an Unspecified value as UTC and converts it, converts a Utc value,
        // and returns a Local value unchanged. For example, 12:00 Utc on a host one hour ahead of
        // UTC becomes 13:00 Local.
        parameter = eventDateTime.ToLocalTime();
      }

      // The returned value is either DateTime.MinValue or a value of Kind Local.
      return parameter;
    }
  }
}
