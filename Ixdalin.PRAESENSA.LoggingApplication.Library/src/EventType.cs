/*
 * Names the numbered event kinds as an integer-backed enum whose members carry explicit values
 * grouped in four ranges, plus one negative catch-all. Because every value is written out, members
 * can be added or reordered without moving the others. Casting an integer that matches no member
 * still gives an EventType value, but it has no name and Enum.IsDefined returns false for it.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    public enum EventType
    {
        /// <summary>
        /// Call events span 261 to 267; 266 is skipped, so casting 266 gives an unnamed value.
        /// </summary>
        CallChangeResourceV2 = 261,
        CallEndV2 = 262,
        CallStartV2 = 263,
        CallTimeOutV2 = 264,
        CallRestart = 265,
        CallReset = 267,
        /// <summary>
        /// The 516 to 537 range holds evacuation, startup, connection, log-in, call logging, backup
        /// power and configuration restore events, with gaps at 519, 520, 524, 525, 529 and 530.
        /// </summary>
        EvacAcknowledge = 516,
        EvacReset = 517,
        EvacSet = 518,
        SCStartup = 521,
        OpenInterfaceConnect = 522,
        OpenInterfaceDisconnect = 523,
        UnitConnect = 526,
        CallLoggingSuspended = 527,
        CallLoggingResumed = 528,
        UserLogIn = 531,
        UserLogOut = 532,
        UserLogInFailed = 533,
        OpenInterfaceConnectFailed = 534,
        BackupPowerModeStart = 535,
        BackupPowerModeEnd = 536,
        ConfigurationRestored = 537,
        /// <summary>
        /// The 776 to 827 range is sparse, jumping for example from 800 to 820.
        /// </summary>
        AudioPathSupervision = 776,
        CallStationExtension = 778,
        ConfigurationFile = 781,
        ConfigurationVersion = 782,
        IllegalConfiguration = 786,
        MicrophoneSupervision = 789,
        PrerecordedMessagesNames = 793,
        ControlInputLineFault = 795,
        UnitMissing = 796,
        UserInjectedFault = 800,
        NoFaults = 820,
        ZoneLineFault = 821,
        PrerecordedMessagesCorrupt = 823,
        NetworkChange = 825,
        DemoteToBackup = 826,
        InControl = 827,
        /// <summary>
        /// Fault values start at 1024; 1027 and 1028 are unused, and from 1029 to 1098 each integer
        /// has exactly one member.
        /// </summary>
        Amp48VAFault = 1024,
        Amp48VBFault = 1025,
        AmpChannelFault = 1026,
        AmpShortCircuitLineAFault = 1029,
        AmpShortCircuitLineBFault = 1030,
        EolFailureLineAFault = 1031,
        EolFailureLineBFault = 1032,
        Fan1Fault = 1033,
        Fan2Fault = 1034,
        GroundShortFault = 1035,
        OverheatFault = 1036,
        UnitResetFault = 1037,
        IncompatibleFirmware = 1038,
        PoESupplyFault = 1039,
        PowerSupplyAFault = 1040,
        PowerSupplyBFault = 1041,
        ExternalPowerFault = 1042,
        DcAux1Fault = 1043,
        DcAux2Fault = 1044,
        BatteryShortFault = 1045,
        BatteryRiFault = 1046,
        BatteryOverheatFault = 1047,
        BatteryFloatChargeFault = 1048,
        MainsAbsentChargerFault = 1049,
        /// <summary>
        /// The three PSU blocks list the same six conditions in the same order, so each PSU2 value
        /// is its PSU1 counterpart plus 6 and PSU3 plus 12: DcOut1PSU1Fault is 1052, PSU2 is 1058
        /// and PSU3 is 1064.
        /// </summary>
        MainsAbsentPSU1Fault = 1050,
        BackupAbsentPSU1Fault = 1051,
        DcOut1PSU1Fault = 1052,
        DcOut2PSU1Fault = 1053,
        AudioLifelinePSU1Fault = 1054,
        AccSupplyPSU1Fault = 1055,
        MainsAbsentPSU2Fault = 1056,
        BackupAbsentPSU2Fault = 1057,
        DcOut1PSU2Fault = 1058,
        DcOut2PSU2Fault = 1059,
        AudioLifelinePSU2Fault = 1060,
        AccSupplyPSU2Fault = 1061,
        MainsAbsentPSU3Fault = 1062,
        BackupAbsentPSU3Fault = 1063,
        DcOut1PSU3Fault = 1064,
        DcOut2PSU3Fault = 1065,
        AudioLifelinePSU3Fault = 1066,
        AccSupplyPSU3Fault = 1067,
        AmpAcc18VFault = 1068,
        AmpSpareInternalFault = 1069,
        AmpChannelOverloadFault = 1070,
        PowerMainsSupplyFault = 1071,
        PowerBackupSupplyFault = 1072,
        ChargerSupplyVoltageTooLowFault = 1073,
        BatteryOvervoltageFault = 1074,
        BatteryUndervoltageFault = 1075,
        MediaClockFault = 1076,
        ChargerFault = 1077,
        Amp20VFault = 1078,
        AmpPsuFault = 1079,
        NetworkLatencyFault = 1080,
        SynchronizationFault = 1081,
        AudioDelayFault = 1082,
        InternalPowerFault = 1083,
        InternalCommunicationFault = 1084,
        VoIPFault = 1085,
        RemoteOutputFault = 1086,
        RemoteOutputLoopFault = 1087,
        RemoteOutputConfigurationFault = 1088,
        LicenseFault = 1089,
        RemoteSystemFault = 1090,
        RemoteMainPowerFault = 1091,
        RemoteBackupPowerFault = 1092,
        RemoteGroundFault = 1093,
        RemoteFault = 1094,
        PowerSupplyFault = 1095,
        StackedSwitchMismatchFault = 1096,
        RedundantDataPathFault = 1097,
        ControlOutputLineFault = 1098,
        /// <summary>
        /// This is the only negative member, so it lies outside every range; default(EventType) is
        /// 0, which matches no member.
        /// </summary>
        UnknownDiagEventType = -1
    }
}
