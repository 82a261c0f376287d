/*
 * Names the event codes as an int-backed enum, written in hex with the high byte grouping members
 * by name: call events under 0x01; evacuation, connection, user and configuration events under
 * 0x02; mixed supervision and state events under 0x03; mostly named faults under 0x04. The codes
 * have gaps, so casting an arbitrary int can give an unnamed value. UnknownDiagEventType is a
 * negative fallback outside every block.
 */
using Ixdalin.PRAESENSA.LoggingApplication.Library;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	/// <summary>
	/// No underlying type is given, so the enum is int, which allows UnknownDiagEventType to be -1
	/// and holds every code up to 0x044a.
	/// </summary>
	public enum EventType
	{
		/// <summary>
		/// The 0x01 block runs from 0x0105 to 0x010B, and codes below 0x0105 have no member.
		/// </summary>
		CallChangeResourceV2                = 0x0105,
		CallEndV2                           = 0x0106,
		CallStartV2                         = 0x0107,
		CallTimeOutV2                       = 0x0108,
		/// <summary>
		/// 0x010A is skipped, so (EventType)0x010A is an unnamed value whose ToString gives "266"
		/// and for which Enum.IsDefined returns false.
		/// </summary>
		CallRestart                         = 0x0109,
		CallReset                           = 0x010B,
		/// <summary>
		/// The 0x02 block is sparse: 0x0200 to 0x0203, 0x0207, 0x0208, 0x020C, 0x020D, 0x0211 and
		/// 0x0212 have no member.
		/// </summary>
		EvacAcknowledge                     = 0x0204,
		EvacReset                           = 0x0205,
		EvacSet                             = 0x0206,
		SCStartup                           = 0x0209,
		OpenInterfaceConnect                = 0x020A,
		OpenInterfaceDisconnect             = 0x020B,
		UnitConnect                         = 0x020E,
		CallLoggingSuspended                = 0x020F,
		CallLoggingResumed                  = 0x0210,
		UserLogIn                           = 0x0213,
		UserLogOut                          = 0x0214,
		UserLogInFailed                     = 0x0215,
		OpenInterfaceConnectFailed          = 0x0216,
		BackupPowerModeStart                = 0x0217,
		BackupPowerModeEnd                  = 0x0218,
		ConfigurationRestored               = 0x0219,
		/// <summary>
		/// Hex letters are mixed case here (0x021a against 0x010B), but C# reads both the same way,
		/// so only the numeric value matters.
		/// </summary>
		ConfigurationBackupCreated          = 0x021a,
		ConfigurationSaved                  = 0x021b,
		SecurityCertificateChanged          = 0x021c,
		/// <summary>
		/// The 0x03 block is the sparsest, running from 0x0308 to 0x033b with wide gaps such as
		/// 0x0320 to 0x0334.
		/// </summary>
		AudioPathSupervision                = 0x0308,
		CallStationExtension                = 0x030a,
		ConfigurationFile                   = 0x030d,
		ConfigurationVersion                = 0x030e,
		IllegalConfiguration                = 0x0312,
		MicrophoneSupervision               = 0x0315,
		PrerecordedMessagesNames            = 0x0319,
		ControlInputLineFault               = 0x031b,
		UnitMissing                         = 0x031c,
		UserInjectedFault                   = 0x0320,
		NoFaults                            = 0x0334,
		ZoneLineFault                       = 0x0335,
		PrerecordedMessagesCorrupt          = 0x0337,
		NetworkChange                       = 0x0339,
		DemoteToBackup                      = 0x033a,
		InControl                           = 0x033b,
		/// <summary>
		/// After 0x0403 and 0x0404 are skipped, the 0x04 block runs without gaps from 0x0405 to
		/// 0x044a, so the next free value in that run is 0x044b.
		/// </summary>
		Amp48VAFault                        = 0x0400,
		Amp48VBFault                        = 0x0401,
		AmpChannelFault                     = 0x0402,
		AmpShortCircuitLineAFault           = 0x0405,
		AmpShortCircuitLineBFault           = 0x0406,
		EolFailureLineAFault                = 0x0407,
		EolFailureLineBFault                = 0x0408,
		Fan1Fault                           = 0x0409,
		Fan2Fault                           = 0x040a,
		GroundShortFault                    = 0x040b,
		OverheatFault                       = 0x040c,
		UnitResetFault                      = 0x040d,
		/// <summary>
		/// IncompatibleFirmware sits inside the contiguous fault run although its name lacks the
		/// Fault suffix, so grouping by value range and grouping by name give different sets.
		/// </summary>
		IncompatibleFirmware                = 0x040e,
		PoESupplyFault                      = 0x040f,
		PowerSupplyAFault                   = 0x0410,
		PowerSupplyBFault                   = 0x0411,
		ExternalPowerFault                  = 0x0412,
		DcAux1Fault                         = 0x0413,
		DcAux2Fault                         = 0x0414,
		BatteryShortFault                   = 0x0415,
		BatteryRiFault                      = 0x0416,
		BatteryOverheatFault                = 0x0417,
		BatteryFloatChargeFault             = 0x0418,
		MainsAbsentChargerFault             = 0x0419,
		MainsAbsentPSU1Fault                = 0x041a,
		BackupAbsentPSU1Fault               = 0x041b,
		DcOut1PSU1Fault                     = 0x041c,
		DcOut2PSU1Fault                     = 0x041d,
		AudioLifelinePSU1Fault              = 0x041e,
		AccSupplyPSU1Fault                  = 0x041f,
		MainsAbsentPSU2Fault                = 0x0420,
		BackupAbsentPSU2Fault               = 0x0421,
		DcOut1PSU2Fault                     = 0x0422,
		DcOut2PSU2Fault                     = 0x0423,
		AudioLifelinePSU2Fault              = 0x0424,
		AccSupplyPSU2Fault                  = 0x0425,
		MainsAbsentPSU3Fault                = 0x0426,
		BackupAbsentPSU3Fault               = 0x0427,
		DcOut1PSU3Fault                     = 0x0428,
		DcOut2PSU3Fault                     = 0x0429,
		AudioLifelinePSU3Fault              = 0x042a,
		AccSupplyPSU3Fault                  = 0x042b,
		AmpAcc18VFault                      = 0x042c,
		AmpSpareInternalFault               = 0x042d,
		AmpChannelOverloadFault             = 0x042e,
		PowerMainsSupplyFault               = 0x042f,
		PowerBackupSupplyFault              = 0x0430,
		ChargerSupplyVoltageTooLowFault     = 0x0431,
		BatteryOvervoltageFault             = 0x0432,
		BatteryUndervoltageFault            = 0x0433,
		MediaClockFault                     = 0x0434,
		ChargerFault                        = 0x0435,
		Amp20VFault                         = 0x0436,
		AmpPsuFault                         = 0x0437,
		NetworkLatencyFault                 = 0x0438,
		SynchronizationFault                = 0x0439,
		AudioDelayFault                     = 0x043a,
		InternalPowerFault                  = 0x043b,
		InternalCommunicationFault          = 0x043c,
		VoIPFault                           = 0x043d,
		RemoteOutputFault                   = 0x043e,
		RemoteOutputLoopFault               = 0x043f,
		RemoteOutputConfigurationFault      = 0x0440,
		LicenseFault                        = 0x0441,
		RemoteSystemFault                   = 0x0442,
		RemoteMainPowerFault                = 0x0443,
		RemoteBackupPowerFault              = 0x0444,
		RemoteGroundFault                   = 0x0445,
		RemoteFault                         = 0x0446,
		PowerSupplyFault                    = 0x0447,
		StackedSwitchMismatchFault          = 0x0448,
		RedundantDataPathFault              = 0x0449,
		ControlOutputLineFault				= 0x044a,

		/// <summary>
		/// This is the only negative member, so it can never equal a real code, and because it is
		/// -1 rather than 0, default(EventType) is an unnamed 0 and not this member.
		/// </summary>
		UnknownDiagEventType                = -1,
	}
}
