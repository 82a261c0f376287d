/*
 * Declares the Open Interface enumerations, an interface of the full client operations, and
 * OpenInterfaceNetClient, which handles login, event-group subscription, acknowledging and
 * resetting all faults, and diagnostic event notifications on top of OpenInterfaceNetConnection.
 * Connect comes first: it splits host and port, opens a TcpClient, wraps it in an SslStream when
 * secure, passes the stream to Initialize and waits for the OIP_Login reply. Later commands go
 * through SendCommand, which checks IsConnected, waits with SendMessageAndWait and maps the
 * reply's OI_ERROR to a TOIErrorCode. OIP_DiagEventNotification messages reach
 * HandleDiagEventNotification through the delegate registered in the constructor and are raised as
 * DiagEventNotification.
 */
namespace Ixdalin.PRAESENSA.OpenInterface
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// PRALSPRA and PRALSCRF take the implicit values 0 and 1, and each alias shares one of them.
    /// Converting 0 back to text may therefore give either name, since Enum.ToString does not say
    /// which of several equal names it picks.
    /// </summary>
    public enum License
    {
        PRALSPRA,
        PRALSCRF,
        // Spellings used by the logging server, as aliases of the same values.
        ZoneAnnouncements = PRALSPRA,
        CallStationExtension = PRALSCRF,
    }

    /// <summary>
    /// After the explicit 4513792 the members count up by one, so ERROR_INTERNAL is 4513793 and
    /// ERROR_CALL_NO_LONGER_EXISTS is 4513801; inserting a member in the middle would shift every
    /// later value. These values differ from TOIErrorCode, which is why ToErrorCode maps between
    /// them with a switch instead of a cast.
    /// </summary>
    public enum OI_ERROR
    {
        ERROR_OK = 0,
        ERROR_INVALID_PARAMETERS = 4513792,
        ERROR_INTERNAL, 
        ERROR_INVALID_MESSAGE_LENGTH,
        ERROR_UNEXPECTED_COMMAND_TYPE,
        ERROR_TOO_MUCH_UNMARSHAL_DATA,
        ERROR_MUST_LOGIN_FIRST,
        ERROR_INVALID_MESSAGETYPE,
        ERROR_STRING_TOO_LONG,
        ERROR_UNEXPECTED_END,
        ERROR_CALL_NO_LONGER_EXISTS,
    }

    /// <summary>
    /// Low is 0 and High is 1; the DET fault classes cast a raw UInt32 into this type without
    /// checking its range.
    /// </summary>
    public enum Severity
    {
        Low,
        High
    }

    /// <summary>
    /// The OIACT_ names take 0 to 7 in order and every later name is an alias; EA_RESET is a second
    /// alias of 3, alongside Reset.
    /// </summary>
    public enum TOIActionType
    {
        OIACT_NEW, // 0
        OIACT_ACKNOWLEDGED, // 1
        OIACT_RESOLVED, // 2
        OIACT_RESET, // 3
        OIACT_UPDATED, // 4
        OIACT_REMOVED, // 5
        OIACT_EXISTING, // 6
        OIACT_EXISTING_LAST, // 7
        // Spellings used by the logging server, as aliases of the same values.
        New = OIACT_NEW,
        Acknowledged = OIACT_ACKNOWLEDGED,
        Resolved = OIACT_RESOLVED,
        Reset = OIACT_RESET,
        Updated = OIACT_UPDATED,
        Removed = OIACT_REMOVED,
        Existing = OIACT_EXISTING,
        ExistingLast = OIACT_EXISTING_LAST,
        EA_RESET = OIACT_RESET,
    }

    /// <summary>
    /// Every value is explicit, so the order of the list and the gaps in it carry no meaning; the
    /// fault class attributes in DiagEvents use the same numbers, for example 4617229 for both
    /// OIDET_UnitResetFault and DET_UnitResetFault. The EM_SC2OI_ aliases mostly repeat the OIDET_
    /// name, but some differ, such as EM_SC2OI_CallStart for OIDET_CallStartV2 and
    /// EM_SC2OI_NetworkChange for OIDET_NetworkChangeDiagEvent.
    /// </summary>
    public enum TOIDiagEventType
    {
        OIDET_BaseDiagEvent = 4616192,
        OIDET_CallChangeResourceV2 = 4616453,
        OIDET_CallEndV2 = 4616454,
        OIDET_CallStartV2 = 4616455,
        OIDET_CallTimeoutV2 = 4616456,
        OIDET_CallRestart = 4616457,
        OIDET_CallComplete = 4616458,
        OIDET_CallReset = 4616459,
        OIDET_EvacAcknowledge = 4616708,
        OIDET_EvacReset = 4616709,
        OIDET_EvacSet = 4616710,
        OIDET_SCStartup = 4616713,
        OIDET_OpenInterfaceConnect = 4616714,
        OIDET_OpenInterfaceDisconnect = 4616715,
        OIDET_UnitConnect = 4616718,
        OIDET_CallLoggingSuspended = 4616719,
        OIDET_CallLoggingResumed = 4616720,
        OIDET_UserLogIn = 4616723,
        OIDET_UserLogOut = 4616724,
        OIDET_UserLogInFailed = 4616725,
        OIDET_OpenInterfaceConnectFailed = 4616726,
        OIDET_BackupPowerModeStart = 4616727,
        OIDET_BackupPowerModeEnd = 4616728,
        OIDET_ConfigurationRestored = 4616729,
        OIDET_ConfigurationBackupCreated = 4616730,
        OIDET_ConfigurationSaved = 4616731,
        OIDET_SecurityCertificateChanged = 4616732,
        OIDET_AudioPathSupervision = 4616968,
        OIDET_CallStationExtension = 4616970,
        OIDET_ConfigurationFile = 4616973,
        OIDET_ConfigurationVersion = 4616974,
        OIDET_IllegalConfiguration = 4616978,
        OIDET_MicrophoneSupervision = 4616981,
        OIDET_PrerecordedMessagesNames = 4616985,
        OIDET_ControlInputLineFault = 4616987,
        OIDET_UnitMissing = 4616988,
        OIDET_UserInjectedFault = 4616992,
        OIDET_NoFaults = 4617012,
        OIDET_ZoneLineFault = 4617013,
        OIDET_PrerecordedMessagesCorrupt = 4617015,
        OIDET_NetworkChangeDiagEvent = 4617017,
        OIDET_DemoteToBackup = 4617018,
        OIDET_InControl = 4617019,
        OIDET_Amp48VAFault = 4617216,
        OIDET_Amp48VBFault = 4617217,
        OIDET_AmpChannelFault = 4617218,
        OIDET_AmpShortCircuitLineAFault = 4617221,
        OIDET_AmpShortCircuitLineBFault = 4617222,
        OIDET_EolFailureLineAFault = 4617223,
        OIDET_EolFailureLineBFault = 4617224,
        OIDET_Fan1Fault = 4617225,
        OIDET_Fan2Fault = 4617226,
        OIDET_GroundShortFault = 4617227,
        OIDET_OverheatFault = 4617228,
        OIDET_UnitResetFault = 4617229,
        OIDET_IncompatibleFirmware = 4617230,
        OIDET_PoESupplyFault = 4617231,
        OIDET_PowerSupplyAFault = 4617232,
        OIDET_PowerSupplyBFault = 4617233,
        OIDET_ExternalPowerFault = 4617234,
        OIDET_DcAux1Fault = 4617235,
        OIDET_DcAux2Fault = 4617236,
        OIDET_BatteryShortFault = 4617237,
        OIDET_BatteryRiFault = 4617238,
        OIDET_BatteryOverheatFault = 4617239,
        OIDET_BatteryFloatChargeFault = 4617240,
        OIDET_MainsAbsentChargerFault = 4617241,
        OIDET_MainsAbsentPSU1Fault = 4617242,
        OIDET_BackupAbsentPSU1Fault = 4617243,
        OIDET_DcOut1PSU1Fault = 4617244,
        OIDET_DcOut2PSU1Fault = 4617245,
        OIDET_AudioLifelinePSU1Fault = 4617246,
        OIDET_AccSupplyPSU1Fault = 4617247,
        OIDET_MainsAbsentPSU2Fault = 4617248,
        OIDET_BackupAbsentPSU2Fault = 4617249,
        OIDET_DcOut1PSU2Fault = 4617250,
        OIDET_DcOut2PSU2Fault = 4617251,
        OIDET_AudioLifelinePSU2Fault = 4617252,
        OIDET_AccSupplyPSU2Fault = 4617253,
        OIDET_MainsAbsentPSU3Fault = 4617254,
        OIDET_BackupAbsentPSU3Fault = 4617255,
        OIDET_DcOut1PSU3Fault = 4617256,
        OIDET_DcOut2PSU3Fault = 4617257,
        OIDET_AudioLifelinePSU3Fault = 4617258,
        OIDET_AccSupplyPSU3Fault = 4617259,
        OIDET_AmpAcc18VFault = 4617260,
        OIDET_AmpSpareInternalFault = 4617261,
        OIDET_AmpChannelOverloadFault = 4617262,
        OIDET_PowerMainsSupplyFault = 4617263,
        OIDET_PowerBackupSupplyFault = 4617264,
        OIDET_ChargerSupplyVoltageTooLowFault = 4617265,
        OIDET_BatteryOvervoltageFault = 4617266,
        OIDET_BatteryUndervoltageFault = 4617267,
        OIDET_MediaClockFault = 4617268,
        OIDET_ChargerFault = 4617269,
        OIDET_Amp20VFault = 4617270,
        OIDET_AmpPsuFault = 4617271,
        OIDET_NetworkLatencyFault = 4617272,
        OIDET_SynchronizationFault = 4617273,
        OIDET_AudioDelayFault = 4617274,
        OIDET_InternalPowerFault = 4617275,
        OIDET_InternalCommunicationFault = 4617276,
        OIDET_VoIPFault = 4617277,
        OIDET_RemoteOutputFault = 4617278,
        OIDET_RemoteOutputLoopFault = 4617279,
        OIDET_RemoteOutputConfigurationFault = 4617280,
        OIDET_LicenseFault = 4617281,
        OIDET_RemoteSystemFault = 4617282,
        OIDET_RemoteMainPowerFault = 4617283,
        OIDET_RemoteBackupPowerFault = 4617284,
        OIDET_RemoteGroundFault = 4617285,
        OIDET_RemoteFault = 4617286,
        OIDET_PowerSupplyFault = 4617287,
        OIDET_StackedSwitchMismatchFault = 4617288,
        OIDET_RedundantDataPathFault = 4617289,
        OIDET_ControlOutputLineFault = 4617290,
        // Spellings used by the logging server, as aliases of the same values.
        EM_SC2OI_AccSupplyPSU1Fault = OIDET_AccSupplyPSU1Fault,
        EM_SC2OI_AccSupplyPSU2Fault = OIDET_AccSupplyPSU2Fault,
        EM_SC2OI_AccSupplyPSU3Fault = OIDET_AccSupplyPSU3Fault,
        EM_SC2OI_Amp20VFault = OIDET_Amp20VFault,
        EM_SC2OI_Amp48VAFault = OIDET_Amp48VAFault,
        EM_SC2OI_Amp48VBFault = OIDET_Amp48VBFault,
        EM_SC2OI_AmpAcc18VFault = OIDET_AmpAcc18VFault,
        EM_SC2OI_AmpChannelFault = OIDET_AmpChannelFault,
        EM_SC2OI_AmpChannelOverloadFault = OIDET_AmpChannelOverloadFault,
        EM_SC2OI_AmpPsuFault = OIDET_AmpPsuFault,
        EM_SC2OI_AmpShortCircuitLineAFault = OIDET_AmpShortCircuitLineAFault,
        EM_SC2OI_AmpShortCircuitLineBFault = OIDET_AmpShortCircuitLineBFault,
        EM_SC2OI_AmpSpareInternalFault = OIDET_AmpSpareInternalFault,
        EM_SC2OI_AudioDelayFault = OIDET_AudioDelayFault,
        EM_SC2OI_AudioLifelinePSU1Fault = OIDET_AudioLifelinePSU1Fault,
        EM_SC2OI_AudioLifelinePSU2Fault = OIDET_AudioLifelinePSU2Fault,
        EM_SC2OI_AudioLifelinePSU3Fault = OIDET_AudioLifelinePSU3Fault,
        EM_SC2OI_AudioPathSupervision = OIDET_AudioPathSupervision,
        EM_SC2OI_BackupAbsentPSU1Fault = OIDET_BackupAbsentPSU1Fault,
        EM_SC2OI_BackupAbsentPSU2Fault = OIDET_BackupAbsentPSU2Fault,
        EM_SC2OI_BackupAbsentPSU3Fault = OIDET_BackupAbsentPSU3Fault,
        EM_SC2OI_BackupPowerModeEnd = OIDET_BackupPowerModeEnd,
        EM_SC2OI_BackupPowerModeStart = OIDET_BackupPowerModeStart,
        EM_SC2OI_BatteryFloatChargeFault = OIDET_BatteryFloatChargeFault,
        EM_SC2OI_BatteryOverheatFault = OIDET_BatteryOverheatFault,
        EM_SC2OI_BatteryOvervoltageFault = OIDET_BatteryOvervoltageFault,
        EM_SC2OI_BatteryRiFault = OIDET_BatteryRiFault,
        EM_SC2OI_BatteryShortFault = OIDET_BatteryShortFault,
        EM_SC2OI_BatteryUndervoltageFault = OIDET_BatteryUndervoltageFault,
        EM_SC2OI_CallChangeResource = OIDET_CallChangeResourceV2,
        EM_SC2OI_CallEnd = OIDET_CallEndV2,
        EM_SC2OI_CallLoggingResumed = OIDET_CallLoggingResumed,
        EM_SC2OI_CallLoggingSuspended = OIDET_CallLoggingSuspended,
        EM_SC2OI_CallReset = OIDET_CallReset,
        EM_SC2OI_CallRestart = OIDET_CallRestart,
        EM_SC2OI_CallStart = OIDET_CallStartV2,
        EM_SC2OI_CallStationExtension = OIDET_CallStationExtension,
        EM_SC2OI_CallTimeOut = OIDET_CallTimeoutV2,
        EM_SC2OI_ChargerFault = OIDET_ChargerFault,
        EM_SC2OI_ChargerSupplyVoltageTooLowFault = OIDET_ChargerSupplyVoltageTooLowFault,
        EM_SC2OI_ConfigurationBackupCreated = OIDET_ConfigurationBackupCreated,
        EM_SC2OI_ConfigurationFile = OIDET_ConfigurationFile,
        EM_SC2OI_ConfigurationRestored = OIDET_ConfigurationRestored,
        EM_SC2OI_ConfigurationSaved = OIDET_ConfigurationSaved,
        EM_SC2OI_ConfigurationVersion = OIDET_ConfigurationVersion,
        EM_SC2OI_ControlInputLineFault = OIDET_ControlInputLineFault,
        EM_SC2OI_ControlOutputLineFault = OIDET_ControlOutputLineFault,
        EM_SC2OI_DcAux1Fault = OIDET_DcAux1Fault,
        EM_SC2OI_DcAux2Fault = OIDET_DcAux2Fault,
        EM_SC2OI_DcOut1PSU1Fault = OIDET_DcOut1PSU1Fault,
        EM_SC2OI_DcOut1PSU2Fault = OIDET_DcOut1PSU2Fault,
        EM_SC2OI_DcOut1PSU3Fault = OIDET_DcOut1PSU3Fault,
        EM_SC2OI_DcOut2PSU1Fault = OIDET_DcOut2PSU1Fault,
        EM_SC2OI_DcOut2PSU2Fault = OIDET_DcOut2PSU2Fault,
        EM_SC2OI_DcOut2PSU3Fault = OIDET_DcOut2PSU3Fault,
        EM_SC2OI_DemoteToBackup = OIDET_DemoteToBackup,
        EM_SC2OI_EolFailureLineAFault = OIDET_EolFailureLineAFault,
        EM_SC2OI_EolFailureLineBFault = OIDET_EolFailureLineBFault,
        EM_SC2OI_EvacAcknowledge = OIDET_EvacAcknowledge,
        EM_SC2OI_EvacReset = OIDET_EvacReset,
        EM_SC2OI_EvacSet = OIDET_EvacSet,
        EM_SC2OI_ExternalPowerFault = OIDET_ExternalPowerFault,
        EM_SC2OI_Fan1Fault = OIDET_Fan1Fault,
        EM_SC2OI_Fan2Fault = OIDET_Fan2Fault,
        EM_SC2OI_GroundShortFault = OIDET_GroundShortFault,
        EM_SC2OI_IllegalConfiguration = OIDET_IllegalConfiguration,
        EM_SC2OI_InControl = OIDET_InControl,
        EM_SC2OI_IncompatibleFirmware = OIDET_IncompatibleFirmware,
        EM_SC2OI_InternalCommunicationFault = OIDET_InternalCommunicationFault,
        EM_SC2OI_InternalPowerFault = OIDET_InternalPowerFault,
        EM_SC2OI_LicenseFault = OIDET_LicenseFault,
        EM_SC2OI_MainsAbsentChargerFault = OIDET_MainsAbsentChargerFault,
        EM_SC2OI_MainsAbsentPSU1Fault = OIDET_MainsAbsentPSU1Fault,
        EM_SC2OI_MainsAbsentPSU2Fault = OIDET_MainsAbsentPSU2Fault,
        EM_SC2OI_MainsAbsentPSU3Fault = OIDET_MainsAbsentPSU3Fault,
        EM_SC2OI_MediaClockFault = OIDET_MediaClockFault,
        EM_SC2OI_MicrophoneSupervision = OIDET_MicrophoneSupervision,
        EM_SC2OI_NetworkChange = OIDET_NetworkChangeDiagEvent,
        EM_SC2OI_NetworkLatencyFault = OIDET_NetworkLatencyFault,
        EM_SC2OI_NoFaults = OIDET_NoFaults,
        EM_SC2OI_OpenInterfaceConnect = OIDET_OpenInterfaceConnect,
        EM_SC2OI_OpenInterfaceConnectFailed = OIDET_OpenInterfaceConnectFailed,
        EM_SC2OI_OpenInterfaceDisconnect = OIDET_OpenInterfaceDisconnect,
        EM_SC2OI_OverheatFault = OIDET_OverheatFault,
        EM_SC2OI_PoESupplyFault = OIDET_PoESupplyFault,
        EM_SC2OI_PowerBackupSupplyFault = OIDET_PowerBackupSupplyFault,
        EM_SC2OI_PowerMainsSupplyFault = OIDET_PowerMainsSupplyFault,
        EM_SC2OI_PowerSupplyAFault = OIDET_PowerSupplyAFault,
        EM_SC2OI_PowerSupplyBFault = OIDET_PowerSupplyBFault,
        EM_SC2OI_PowerSupplyFault = OIDET_PowerSupplyFault,
        EM_SC2OI_PrerecordedMessagesCorrupt = OIDET_PrerecordedMessagesCorrupt,
        EM_SC2OI_PrerecordedMessagesNames = OIDET_PrerecordedMessagesNames,
        EM_SC2OI_RedundantDataPathFault = OIDET_RedundantDataPathFault,
        EM_SC2OI_RemoteBackupPowerFault = OIDET_RemoteBackupPowerFault,
        EM_SC2OI_RemoteFault = OIDET_RemoteFault,
        EM_SC2OI_RemoteGroundFault = OIDET_RemoteGroundFault,
        EM_SC2OI_RemoteMainPowerFault = OIDET_RemoteMainPowerFault,
        EM_SC2OI_RemoteOutputConfigurationFault = OIDET_RemoteOutputConfigurationFault,
        EM_SC2OI_RemoteOutputFault = OIDET_RemoteOutputFault,
        EM_SC2OI_RemoteOutputLoopFault = OIDET_RemoteOutputLoopFault,
        EM_SC2OI_RemoteSystemFault = OIDET_RemoteSystemFault,
        EM_SC2OI_SCStartup = OIDET_SCStartup,
        EM_SC2OI_SecurityCertificateChanged = OIDET_SecurityCertificateChanged,
        EM_SC2OI_StackedSwitchMismatchFault = OIDET_StackedSwitchMismatchFault,
        EM_SC2OI_SynchronizationFault = OIDET_SynchronizationFault,
        EM_SC2OI_UnitConnect = OIDET_UnitConnect,
        EM_SC2OI_UnitMissing = OIDET_UnitMissing,
        EM_SC2OI_UnitResetFault = OIDET_UnitResetFault,
        EM_SC2OI_UserInjectedFault = OIDET_UserInjectedFault,
        EM_SC2OI_UserLogIn = OIDET_UserLogIn,
        EM_SC2OI_UserLogInFailed = OIDET_UserLogInFailed,
        EM_SC2OI_UserLogOut = OIDET_UserLogOut,
        EM_SC2OI_VoIPFault = OIDET_VoIPFault,
        EM_SC2OI_ZoneLineFault = OIDET_ZoneLineFault,
    }

    public enum TOIAlarmState
    {
        OIAS_ACTIVE, // 0
        OIAS_ACKNOWLEDGED, // 1
        OIAS_INACTIVE, // 2
    }

    public enum TOIAlarmType
    {
        OIAT_EVAC,
        OIAT_FAULT
    }

    public enum TOICallOutputHandling
    {
        OICOH_PARTIAL, // 0
        OICOH_NON_PARTIAL, // 1
        OICOH_STACKED, // 2
    }

    /// <summary>
    /// Only the bounds of three ranges are named: 0 to 31, 32 to 223 and 224 to 255. A priority
    /// such as 100 lies in the second range but has no member of its own. OI_MIN_PRIORITY_BGM is 0
    /// because it is the first member and is not assigned.
    /// </summary>
    public enum TOICallPriority
    {
        OI_MIN_PRIORITY_BGM, // 0
        OI_MAX_PRIORITY_BGM = 31, // 0x0000001F
        OI_MIN_PRIORITY_CALL = 32, // 0x00000020
        OI_MAX_PRIORITY_CALL = 223, // 0x000000DF
        OI_MIN_PRIORITY_ALARM = 224, // 0x000000E0
        OI_MAX_PRIORITY_ALARM = 255, // 0x000000FF
    }

    public enum TOICallResetReason
    {
        OICRR_RESOURCE_LOST, // 0
        OICRR_SYSTEM, // 1
        OICRR_UNKNOWN, // 2
    }

    public enum TOICallStackingMode
    {
        OICSM_WAIT_FOR_ALL, // 0
        OICSM_WAIT_FOR_EACH, // 1
    }

    public enum TOICallState
    {
        OICS_START, // 0
        OICS_STARTCHIME, // 1
        OICS_MESSAGES, // 2
        OICS_LIVESPEECH, // 3
        OICS_ENDCHIME, // 4
        OICS_END, // 5
        OICS_ABORT, // 6
        OICS_IDLE, // 7
        OICS_REPLAY, // 8
    }

    public enum TOICallStopReason
    {
        OICSR_ORIGINATOR, // 0
        OICSR_RESOURCE_LOST, // 1
        OICSR_SYSTEM, // 2
        OICSR_STOPCOMMAND, // 3
        OICSR_UNKNOWN, // 4
    }

    public enum TOICallTiming
    {
        OICTM_IMMEDIATE, // 0
        OICTM_TIME_SHIFTED, // 1
        OICTM_MONITORED, // 2
    }

    /// <summary>
    /// OIDEG_UNKNOWNDIAGEVENTGROUP is -1, which the trailing comment writes as the 32-bit pattern
    /// 0xFFFFFFFF; the other names run from 0 to 2, and both alias sets map onto those three.
    /// </summary>
    public enum TOIDiagEventGroup
    {
        OIDEG_CALLEVENTGROUP, // 0
        OIDEG_GENERALEVENTGROUP, // 1
        OIDEG_FAULTEVENTGROUP, // 2
        OIDEG_UNKNOWNDIAGEVENTGROUP = -1, // 0xFFFFFFFF
        // Spellings used by the logging server, as aliases of the same values.
        DEG_CALLS = OIDEG_CALLEVENTGROUP,
        DEG_NORMALEVENTS = OIDEG_GENERALEVENTGROUP,
        DEG_FAULTS = OIDEG_FAULTEVENTGROUP,
        TOI_DIAG_EVENT_GROUP_CALL = OIDEG_CALLEVENTGROUP,
        TOI_DIAG_EVENT_GROUP_GENERAL = OIDEG_GENERALEVENTGROUP,
        TOI_DIAG_EVENT_GROUP_FAULT = OIDEG_FAULTEVENTGROUP,
    }

    /// <summary>
    /// Uses the same 0 to 3 numbering as the first four TOIActionType members, but it is a separate
    /// type, so converting between the two needs an explicit cast.
    /// </summary>
    public enum TOIDiagEventState
    {
        OIDES_NEW, // 0
        OIDES_ACKNOWLEDGED, // 1
        OIDES_RESOLVED, // 2
        OIDES_RESET, // 3
        // Spellings used by the logging server, as aliases of the same values.
        New = OIDES_NEW,
        Acknowledged = OIDES_ACKNOWLEDGED,
        Resolved = OIDES_RESOLVED,
        Reset = OIDES_RESET,
    }

    /// <summary>
    /// Values run from 0 to 12 in declaration order, as the trailing comments show. ToErrorCode
    /// yields only OK, INVALID_PARAMETERS, NOT_REGISTERED, PROTOCOL_ERROR_UNEXPECTED_END,
    /// CALL_NO_LONGER_EXISTS, INTERNAL_ERROR and NO_RESPONSE_RECEIVED. Connect, Disconnect and
    /// SendCommand add ALREADY_LOGGED_IN, BAD_CREDENTIALS, NO_CONNECTION, UNABLE_TO_MAKE_CONNECTION
    /// and CERTIFICATE_VALIDATION_FAILED.
    /// </summary>
    public enum TOIErrorCode
    {
        OIERROR_OK,
        OIERROR_ALREADY_LOGGED_IN, // 0x00000001
        OIERROR_BAD_CREDENTIALS, // 0x00000002
        OIERROR_INTERNAL_ERROR, // 0x00000003
        OIERROR_INVALID_PARAMETERS, // 0x00000004
        OIERROR_NO_CONNECTION, // 0x00000005
        OIERROR_NOT_REGISTERED, // 0x00000006
        OIERROR_UNABLE_TO_MAKE_CONNECTION, // 0x00000007
        OIERROR_FUNCTION_NOT_SUPPORTED_BY_SERVER, // 0x00000008
        OIERROR_CALL_NO_LONGER_EXISTS, // 0x00000009
        OIERROR_NO_RESPONSE_RECEIVED, // 0x0000000A
        OIERROR_PROTOCOL_ERROR_UNEXPECTED_END, // 0x0000000B
        OIERROR_CERTIFICATE_VALIDATION_FAILED, // 0x0000000C
        // Spellings used by the logging server, as aliases of the same values.
        EC_NO_ERROR = OIERROR_OK,
        /// <summary>
        /// Connect returns this value when the login reply carries ERROR_INVALID_PARAMETERS.
        /// </summary>
        EC_WRONG_PASSWORD = OIERROR_BAD_CREDENTIALS,
        EC_GENERAL_ERROR = OIERROR_INTERNAL_ERROR,
    }

    public enum TOIEventOriginatorType
    {
        OIEOT_NoEventOriginator = 4681730,
        OIEOT_UnitEventOriginator = 4681731,
        OIEOT_OpenInterfaceEventOriginator = 4681732,
        OIEOT_ControlInputEventOriginator = 4681733,
        OIEOT_AudioOutputEventOriginator = 4681734,
        OIEOT_AudioInputEventOriginator = 4681735,
        OIEOT_UserEventOriginator = 4681737,
        OIEOT_NetworkEventOriginator = 4681738,
        OIEOT_StackedUnitEventOriginator = 4681739,
        OIEOT_ControlOutputEventOriginator = 4681740,
        // Spellings used by the logging server, as aliases of the same values.
        TOI_EVENT_ORIGINATOR_TYPE_NONE = OIEOT_NoEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_UNIT = OIEOT_UnitEventOriginator,
        /// <summary>
        /// The alias for 4681732 says NETWORK_CONTROLLER where the base name says OpenInterface;
        /// both are the same value.
        /// </summary>
        TOI_EVENT_ORIGINATOR_TYPE_NETWORK_CONTROLLER = OIEOT_OpenInterfaceEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_CONTROL_INPUT = OIEOT_ControlInputEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_AUDIO_OUTPUT = OIEOT_AudioOutputEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_AUDIO_INPUT = OIEOT_AudioInputEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_USER = OIEOT_UserEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_NETWORK = OIEOT_NetworkEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_STACKED_UNIT = OIEOT_StackedUnitEventOriginator,
        TOI_EVENT_ORIGINATOR_TYPE_CONTROL_OUTPUT = OIEOT_ControlOutputEventOriginator,
    }

    public enum TOIResourceFaultState
    {
        OIRS_OK, // 0
        OIRS_FAULT, // 1
    }

    public enum TOIResourceState
    {
        OIRS_FREE, // 0
        OIRS_INUSE, // 1
    }

    /// <summary>
    /// The underlying type is byte rather than int, so every value takes one byte and casts from
    /// wider integers must fit in 0 to 255; TOISecurityCertificateType below is the same.
    /// </summary>
    public enum TOISecurityCertificateSignatureType : byte
    {
        OISCST_INVALID, // 0
        OISCST_SELF_SIGNED, // 1
        OISCST_CUSTOM, // 2
    }

    public enum TOISecurityCertificateType : byte
    {
        OISCT_INVALID, // 0
        OISCT_OPEN_INTERFACE, // 1
        OISCT_WEB_SERVER, // 2
    }

    public enum TOIVirtualControlInputDeactivation
    {
        OIVCI_STOP,
        OIVCI_ABORT
    }

    public enum TOIVirtualControlInputState
    {
        OIVCIS_INACTIVE, // 0
        OIVCIS_ACTIVE, // 1
    }

    /// <summary>
    /// Lists the whole client operation set together with its event notifications.
    /// OpenInterfaceNetClient below does not name this interface as a base, although its Connect,
    /// Disconnect, SetSubscriptionEvents, AckAllFaults, ResetAllFaults and DiagEventNotification
    /// match members declared here.
    /// </summary>
    public interface IOpenInterfaceNetClient
    {
        event EventHandler<OICallStateChangedEventArgs> CallStateChanged;

        event EventHandler<OIResourceStateEventArgs> ResourceStateChanged;

        event EventHandler<OIResourceFaultStateEventArgs> ResourceFaultStateChanged;

        event EventHandler<OIBgmRoutingChangedEventArgs> BgmRoutingChanged;

        event EventHandler<OIBgmVolumeChangedEventArgs> BgmVolumeChanged;

        event EventHandler<OIAlarmStateChangedEventArgs> AlarmUpdate;

        event EventHandler<OIUnitCountChangedEventArgs> UnitCountChanged;

        event EventHandler<OIDiagEventEventArgs> DiagEventNotification;

        event EventHandler<OIVirtualControlInputStateChangedEventArgs> VirtualControlInputStateChanged;

        /// <summary>
        /// secure defaults to true and strict to false, so a caller passing only three arguments
        /// gets TLS without certificate checks in the implementation below.
        /// </summary>
        TOIErrorCode Connect(string hostnameOrIP, string username, string password, bool secure = true, bool strict = false);

        TOIErrorCode Disconnect();

        TOIErrorCode GetNcoVersion(out string release);

        TOIErrorCode GetProtocolVersion(out int major, out int minor);

        TOIErrorCode CreateCallEx2(List<string> routing, uint priority, TOICallOutputHandling outputHandling, TOICallStackingMode stackingMode, uint stackingTimeout, string startchime, string endchime, bool livespeech, string audioinput, List<string> messages, uint repeat, TOICallTiming callTiming, string preMonitorDest, uint liveSpeechAttenuation, uint startChimeAttenuation, uint endChimeAttenuation, uint messageAttenuation, out uint callId);

        TOIErrorCode CreateCallEx3(List<string> routing, uint priority, TOICallOutputHandling outputHandling, TOICallStackingMode stackingMode, uint stackingTimeout, string startchime, string endchime, bool livespeech, string audioinput, List<string> messages, uint repeat, TOICallTiming callTiming, string preMonitorDest, uint liveSpeechAttenuation, uint startChimeAttenuation, uint endChimeAttenuation, uint messageAttenuation, bool restartCall, out uint callId);

        TOIErrorCode StartCreatedCall(uint callId);

        TOIErrorCode StopCall(uint callId);

        TOIErrorCode AbortCall(uint callId);

        TOIErrorCode CancelAll();

        TOIErrorCode CancelLast();

        TOIErrorCode AddToCall(uint callId, List<string> resources);

        TOIErrorCode RemoveFromCall(uint callId, List<string> resources);

        TOIErrorCode ReportFault(string faultname, out uint eventId);

        TOIErrorCode ResolveFault(uint eventid);

        TOIErrorCode AckFault(uint eventid);

        TOIErrorCode ResetFault(uint eventid);

        TOIErrorCode AckAllFaults();

        TOIErrorCode ResetAllFaults();

        TOIErrorCode AckEvacAlarm();

        TOIErrorCode ResetEvacAlarmEx(bool bAbortEvacCalls);

        TOIErrorCode AckFaultAlarm();

        TOIErrorCode ResetFaultAlarm();

        TOIErrorCode GetAudioInputNames(out List<string> names);

        TOIErrorCode GetBgmChannelNames(out List<string> names);

        TOIErrorCode GetChimeNames(out List<string> names);

        TOIErrorCode GetMessageNames(out List<string> names);

        TOIErrorCode GetZoneGroupNames(out List<string> names);

        TOIErrorCode GetZoneNames(string sZoneGroupName, out List<string> names);

        TOIErrorCode GetConfigId(out UInt32 configId);

        TOIErrorCode SetSubscriptionResources(bool bSub, List<string> resources);

        TOIErrorCode SetSubscriptionResourcesFaultState(bool bSub, List<string> resources);

        TOIErrorCode SetSubscriptionBgmVolume(bool bSub, List<string> resources);

        TOIErrorCode SetSubscriptionBgmRouting(bool bSub, string channel);

        TOIErrorCode SetSubscriptionEvents(bool bSubscribe, TOIDiagEventGroup eventGroup);

        TOIErrorCode SetSubscriptionAlarm(TOIAlarmType alarmType, bool bSub);

        TOIErrorCode SetSubscriptionUnitCount(bool bSub);

        TOIErrorCode IncrementBgmVolume(List<string> resources);

        TOIErrorCode DecrementBgmVolume(List<string> resources);

        TOIErrorCode IncrementBgmChannelVolume(string channelName);

        TOIErrorCode DecrementBgmChannelVolume(string channelName);

        TOIErrorCode SetBgmVolume(int volume, List<string> resources);

        TOIErrorCode AddBgmRouting(string channel, List<string> resources);

        TOIErrorCode RemoveBgmRouting(string channel, List<string> resources);

        TOIErrorCode ToggleBgmRouting(string channel, List<string> resources);

        TOIErrorCode SetBgmRouting(string channel, List<string> resources);

        TOIErrorCode ActivateVirtualControlInput(string virtualControlInput);

        TOIErrorCode DeactivateVirtualControlInput(string virtualControlInput, TOIVirtualControlInputDeactivation deactivationType);

        TOIErrorCode SetSubscriptionVirtualControlInputs(bool bSubscription, List<string> virtualControlInputs);

        TOIErrorCode GetVirtualControlInputNames(out List<string> names);

        TOIErrorCode GetConfiguredUnits(out List<string> units);

        TOIErrorCode GetConnectedUnits(out List<string> units);
    }

    public interface IOpenInterfaceNetConnection
    {
        /// <summary>
        /// A plain EventHandler, so subscribers receive no data about the cause of the break.
        /// </summary>
        event EventHandler ConnectionBroken;
    }

    /// <summary>
    /// Open Interface client: a framed connection to a system controller over TCP, with TLS when
    /// secure is asked. Only the operations the logging server uses are here: login, subscription
    /// to event groups, acknowledge and reset of all faults, and event notifications.
    /// </summary>
    public class OpenInterfaceNetClient : OpenInterfaceNetConnection
    {
        /// <summary>
        /// Raised from HandleDiagEventNotification, so handlers run inside the dispatch of an
        /// incoming message; each call passes on the notification's action type and event.
        /// </summary>
        public event EventHandler<OIDiagEventEventArgs> DiagEventNotification;

        /// <summary>
        /// Created anew on each Connect attempt and set back to null by CloseTcpClient; the stream
        /// taken from it, bare or wrapped in TLS, is what Initialize receives.
        /// </summary>
        private TcpClient m_tcpClient;

        public OpenInterfaceNetClient()
        {
            // The registration ties the OIP_DiagEventNotification message type to the handler in
            // the constructor, so it is already in place before Connect runs.
            RegisterMessageDelegate(typeof(OIP_DiagEventNotification), new MethodToInvoke(HandleDiagEventNotification));
        }

        /// <summary>
        /// Connects to hostnameOrIP (a "host:port" form picks another port than the default one),
        /// opens TLS when secure is set (strict also checks the controller's certificate) and logs in.
        /// </summary>
        public TOIErrorCode Connect(string hostnameOrIP, string username, string password, bool secure = true, bool strict = false)
        {
            // A second Connect on a live connection returns at once and leaves the current socket
            // and login untouched.
            if (IsConnected)
            {
                return TOIErrorCode.OIERROR_ALREADY_LOGGED_IN;
            }

            string host = hostnameOrIP;
            // The default port depends only on secure (GOBIPORT_SECURE or GOBIPORT_NONSECURE); a
            // port given in the text replaces it whatever secure is.
            int port = secure ? GOBIPORT_SECURE : GOBIPORT_NONSECURE;
            int colon = hostnameOrIP.LastIndexOf(':');
            // A port is split off only when there is exactly one colon and it is not the first
            // character. "sc1:5000" gives host "sc1" and port 5000. Text with several colons, such
            // as an IPv6 literal, is kept whole as the host with the default port, and ":5000" is
            // likewise used whole.
            if ((colon > 0) && (hostnameOrIP.IndexOf(':') == colon))
            {
                host = hostnameOrIP.Substring(0, colon);
                // A failed TryParse, or a number outside IPEndPoint.MinPort to MaxPort (0 to
                // 65535), ends the attempt before any socket exists. "sc1:70000" and "sc1:" both
                // fail here, while port 0 passes.
                if (!int.TryParse(hostnameOrIP.Substring(colon + 1), out port) || (port < IPEndPoint.MinPort) || (port > IPEndPoint.MaxPort))
                {
                    LogError(string.Format("No valid port in {0}", hostnameOrIP));
                    return TOIErrorCode.OIERROR_UNABLE_TO_MAKE_CONNECTION;
                }
            }

            Stream stream;
            try
            {
                // The field is assigned before Connect so the catch can close a half-made client.
                // Only SocketException is turned into an error code; any other exception from
                // these calls leaves the method.
                m_tcpClient = new TcpClient();
                m_tcpClient.Connect(host, port);
                stream = m_tcpClient.GetStream();
            }
            catch (SocketException e)
            {
                LogError(string.Format("Failed to connect to {0}:{1}: {2}", host, port, e.Message));
                CloseTcpClient();
                return TOIErrorCode.OIERROR_UNABLE_TO_MAKE_CONNECTION;
            }

            if (secure)
            {
                // The second argument, false, means closing the SslStream also closes the network
                // stream under it. The callback accepts any certificate when strict is false; with
                // strict it accepts only when SslPolicyErrors is None, so a name mismatch or an
                // untrusted chain is refused.
                SslStream sslStream = new SslStream(stream, false, delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
                {
                    return !strict || (errors == SslPolicyErrors.None);
                });
                try
                {
                    // The certificate is checked against the host part, not hostnameOrIP, so a
                    // port suffix never affects strict checking. A refused certificate surfaces as
                    // AuthenticationException and maps to OIERROR_CERTIFICATE_VALIDATION_FAILED.
                    // Other failures, such as an IOException from a dropped socket, map to
                    // OIERROR_UNABLE_TO_MAKE_CONNECTION.
                    sslStream.AuthenticateAsClient(host);
                }
                catch (Exception e)
                {
                    LogError(string.Format("TLS to {0}:{1} failed: {2}", host, port, e.Message));
                    CloseTcpClient();
                    return e is System.Security.Authentication.AuthenticationException ? TOIErrorCode.OIERROR_CERTIFICATE_VALIDATION_FAILED : TOIErrorCode.OIERROR_UNABLE_TO_MAKE_CONNECTION;
                }
                // From here on the TLS stream replaces the bare one, so Initialize below receives
                // the encrypted stream.
                stream = sslStream;
            }

            // Initialize comes before any SendMessageAndWait call in this method; the login reply
            // is awaited over the stream handed over here.
            Initialize(stream);

            // The login goes straight to SendMessageAndWait instead of through SendCommand, so no
            // IsConnected check stands in front of it.
            TOIErrorCode error = ToErrorCode(SendMessageAndWait(new OIP_Login(username, password)));
            // Only for the login reply is an invalid-parameters answer read as wrong credentials;
            // commands sent later keep OIERROR_INVALID_PARAMETERS.
            if (error == TOIErrorCode.OIERROR_INVALID_PARAMETERS)
            {
                error = TOIErrorCode.OIERROR_BAD_CREDENTIALS;
            }

            if (error == TOIErrorCode.OIERROR_OK)
            {
                // CanSendConnectionLost becomes true only after a successful login; Disconnect
                // clears it before calling Terminate.
                CanSendConnectionLost = true;
            }
            else
            {
                // On any failed or missing login reply, including OIERROR_NO_RESPONSE_RECEIVED,
                // the base connection is terminated first and the socket closed after it, and the
                // error is returned unchanged.
                Terminate();
                CloseTcpClient();
            }
            return error;
        }

        public TOIErrorCode Disconnect()
        {
            if (!IsConnected)
            {
                return TOIErrorCode.OIERROR_NO_CONNECTION;
            }
            // Clearing the flag before Terminate mirrors Connect, where it is set only after
            // login. Disconnect on an unconnected client returns OIERROR_NO_CONNECTION and changes
            // nothing.
            CanSendConnectionLost = false;
            Terminate();
            CloseTcpClient();
            return TOIErrorCode.OIERROR_OK;
        }

        public TOIErrorCode SetSubscriptionEvents(bool bSubscribe, TOIDiagEventGroup eventGroup)
        {
            // The message constructor takes the group first and the flag second, the reverse of
            // this method's parameter order.
            return SendCommand(new OIP_SetSubscriptionEvents(eventGroup, bSubscribe));
        }

        public TOIErrorCode AckAllFaults()
        {
            return SendCommand(new OIP_AckAllFaults());
        }

        public TOIErrorCode ResetAllFaults()
        {
            // Like AckAllFaults above, this sends a message with no arguments and returns only the
            // mapped status code.
            return SendCommand(new OIP_ResetAllFaults());
        }

        /// <summary>
        /// Writes an error of the library to the trace output.
        /// </summary>
        public static void LogError(string message)
        {
            // Static, so it can be called without a client instance; every message carries the
            // prefix OpenInterfaceNetLibrary: in the trace output.
            System.Diagnostics.Trace.TraceError("OpenInterfaceNetLibrary: {0}", message);
        }

        private TOIErrorCode SendCommand(OpenInterfaceCommandMessage command)
        {
            // An unconnected client gets OIERROR_NO_CONNECTION and nothing is sent. Otherwise the
            // reply, or null when none came, goes through ToErrorCode.
            if (!IsConnected)
            {
                return TOIErrorCode.OIERROR_NO_CONNECTION;
            }
            return ToErrorCode(SendMessageAndWait(command));
        }

        private static TOIErrorCode ToErrorCode(OpenInterfaceResponseMessage response)
        {
            // A null reply means no answer was received, and it becomes
            // OIERROR_NO_RESPONSE_RECEIVED rather than an exception.
            if (response == null)
            {
                return TOIErrorCode.OIERROR_NO_RESPONSE_RECEIVED;
            }
            // OI_ERROR and TOIErrorCode use different numbers (4513792 against 4 for invalid
            // parameters), so the mapping is explicit. Five codes have their own case, and
            // ERROR_MUST_LOGIN_FIRST becomes OIERROR_NOT_REGISTERED. Every other code, for example
            // ERROR_STRING_TOO_LONG or ERROR_INTERNAL, becomes OIERROR_INTERNAL_ERROR.
            switch (response.ErrorCode)
            {
                case OI_ERROR.ERROR_OK:
                    return TOIErrorCode.OIERROR_OK;
                case OI_ERROR.ERROR_INVALID_PARAMETERS:
                    return TOIErrorCode.OIERROR_INVALID_PARAMETERS;
                case OI_ERROR.ERROR_MUST_LOGIN_FIRST:
                    return TOIErrorCode.OIERROR_NOT_REGISTERED;
                case OI_ERROR.ERROR_UNEXPECTED_END:
                    return TOIErrorCode.OIERROR_PROTOCOL_ERROR_UNEXPECTED_END;
                case OI_ERROR.ERROR_CALL_NO_LONGER_EXISTS:
                    return TOIErrorCode.OIERROR_CALL_NO_LONGER_EXISTS;
                default:
                    return TOIErrorCode.OIERROR_INTERNAL_ERROR;
            }
        }

        private void HandleDiagEventNotification(OpenInterfaceMessage msg)
        {
            // The cast relies on the constructor registering this method only for
            // OIP_DiagEventNotification.
            OIP_DiagEventNotification notification = (OIP_DiagEventNotification)msg;
            // A notification without an event, or one that arrives while no handler is attached,
            // is dropped without a trace entry.
            if ((notification.Event != null) && (DiagEventNotification != null))
            {
                DiagEventNotification(this, new OIDiagEventEventArgs(notification.ActionType, notification.Event));
            }
        }

        private void CloseTcpClient()
        {
            // The null check makes repeated calls harmless, so Connect's error paths and
            // Disconnect can all call it. Close disposes the TcpClient, which also closes the
            // network stream taken from GetStream.
            if (m_tcpClient != null)
            {
                m_tcpClient.Close();
                m_tcpClient = null;
            }
        }
    }
}
