/*
 * Turns one diagnostic event from the open interface into a fault record for the logging server.
 * The base constructor runs first. This constructor then marks the group as Faults, translates the
 * event state, and copies the timestamp and originator for each stage the state has reached. Last,
 * it builds the extra-information text by switching on the inherited event type. Each case casts
 * the event to its specific DET class and formats its details, often through localized format
 * strings fetched from the server application. The acknowledge, resolve and reset details are then
 * exposed read-only, while Status stays settable.
 */
using System;
using System.ComponentModel;
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using Ixdalin.PRAESENSA.OpenInterface;
using System.Text;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// Holds a single fault event (DiagEvent and derived classes)
    /// </summary>
    class FaultEvent : DiagEvent
    {
        #region Constants
        /// <summary>
        /// These are resource keys. The text fetched for a key is used as a String.Format pattern,
        /// so its placeholders must match the arguments passed.
        /// </summary>
        private const string MUTED = "Muted";
        private const string CONNECTEDCONFIGURED = "ConnectedConfigured";
        private const string FAULTCODE = "FaultCode";
        private const string VERSIONEXPECTED = "VersionExpected";
        private const string VERSIONREQUIRED = "VersionRequired";
        private const string FLASH = "Flash";
        private const string EEPROM = "Eeprom";
        private const string FIRMWAREEXPECTED = "FirmwareExpected";
        #endregion

        #region Variables

        /// <summary>
        /// A time field keeps DateTime's default value, and its originator stays empty, when the
        /// event never reached that stage or its originator was null.
        /// </summary>
        private EventState status;
        private DateTime acknowledgeTime;
        private string acknowledgeOriginator = "";
        private DateTime resolveTime;
        private string resolveOriginator = "";
        private DateTime resetTime;
        private string resetOriginator = "";

        #endregion

        #region Contructors

        internal FaultEvent(Ixdalin.PRAESENSA.OpenInterface.DiagEvent diagEvent, TOIActionType actionType)
            : base(diagEvent, actionType)
        {
            group = EventGroup.Faults;
            // The stage checks below use value order. A status at or above Acknowledged captures
            // acknowledge data, at or above Resolved adds resolve data, and only Reset itself adds
            // reset data, so one event can fill several stages.
            status = TranslateEventItem.Status(diagEvent.EventState);
            if (status >= EventState.Acknowledged)
            {
                acknowledgeTime = TranslateEventItem.EventDateTime(diagEvent.AcknowledgeTimeStamp);
                // A null originator leaves the empty string, but the time is still taken.
                if (diagEvent.AcknowledgeEventOriginator != null)
                {
                    acknowledgeOriginator = getOriginator(diagEvent.AcknowledgeEventOriginator);
                }
            }
            if (status >= EventState.Resolved)
            {
                resolveTime = TranslateEventItem.EventDateTime(diagEvent.ResolveTimeStamp);
                if (diagEvent.ResolveEventOriginator != null)
                {
                    resolveOriginator = getOriginator(diagEvent.ResolveEventOriginator);
                }
            }
            if (status == EventState.Reset)
            {
                resetTime = TranslateEventItem.EventDateTime(diagEvent.ResetTimeStamp);
                if (diagEvent.ResetEventOriginator != null)
                {
                    resetOriginator = getOriginator(diagEvent.ResetEventOriginator);
                }
            }
            // This runs last, after status and times, through a virtual method, so a derived class
            // can supply its own text.
            extraInformation = getExtraInformation(diagEvent);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the String needed to be saved as a event, depending on different type of diagnostic events
        /// </summary>
        /// <param name="diagEvent">DiagEvent</param>
        /// <returns>Event as a string</returns>
        protected virtual string getExtraInformation(Ixdalin.PRAESENSA.OpenInterface.DiagEvent diagEvent)
        {
            // The result stays empty for IllegalConfiguration, for every type without details, and
            // for unknown types.
            string information = String.Empty;
            switch (type)
            {
                #region UDP diagnoses classes with extra parameters
                case EventType.CallStationExtension:
                    // Each cast relies on the reported type matching the event's runtime class; a
                    // mismatch throws InvalidCastException out of the constructor.
                    DET_CallStationExtension callstation = (DET_CallStationExtension)diagEvent;
                    // The resource pattern gets the connected count as {0} and the configured
                    // count as {1}, for example 3 and 4.
                    information = String.Format(ServerApplication.getInstance().GetResourceString(CONNECTEDCONFIGURED), callstation.NumberConnected.ToString(), callstation.NumberConfigured.ToString());
                    break;
                // This type carries no extra text, like the group of types further down.
                case EventType.IllegalConfiguration:
                    break;
                case EventType.ConfigurationVersion:
                    DET_ConfigurationVersion configuration = (DET_ConfigurationVersion)diagEvent;
                    // The loaded version fills {0} and the expected version fills {1}.
                    information = String.Format(ServerApplication.getInstance().GetResourceString(VERSIONEXPECTED), configuration.Loaded, configuration.Expected);
                    break;
                case EventType.PrerecordedMessagesNames:
                    // These types copy one string property unchanged.
                    information = ((DET_PrerecordedMessagesNames)diagEvent).MissingNames;
                    break;
                case EventType.UserInjectedFault:
                    information = ((DET_UserInjectedFault)diagEvent).ErrorDescription;
                    break;
                case EventType.ZoneLineFault:
                    information = ((DET_ZoneLineFault)diagEvent).ZoneNames;
                    break;
                case EventType.PrerecordedMessagesCorrupt:
                    information = ((DET_PrerecordedMessagesCorrupt)diagEvent).CorruptNames;
                    break;
                case EventType.NetworkChange:
                    DET_NetworkChange details = (DET_NetworkChange)diagEvent;
                    StringBuilder sb = new StringBuilder("");
                    // The count is read once and then used to index NetworkChanges, so that list
                    // must hold at least that many entries.
                    uint nrOfNetworkChanges = details.NrOfNetworkChanges;
                    // With a count of zero the loop never runs and the text stays empty, so the
                    // unsigned subtraction below is never evaluated.
                    for (uint i = 0; i < nrOfNetworkChanges; i++)
                    {
                        TNetworkChangeData nrc = details.NetworkChanges[(int)i];
                        string thisPort = nrc.LocalPortId;
                        string thisSystem = nrc.LocalSystemName;
                        string remotePort = nrc.RemotePortId;
                        string remoteSystem = nrc.RemoteSystemName;
                        // The local system and port fill {0} and {1}, and the remote system and
                        // port fill {2} and {3}.
                        sb.Append(String.Format(ServerApplication.getInstance().GetResourceString("NetworkChangeData"), thisSystem, thisPort, remoteSystem, remotePort));
                        // Line breaks go only between entries: three changes give three lines
                        // joined by two breaks, with none after the last.
                        if (i < nrOfNetworkChanges - 1)
                        {
                            sb.AppendLine();
                        }
                    }
                    information = sb.ToString();
                    break;
                case EventType.Amp48VAFault:
                    // Faults that carry a severity store only the translated severity text.
                    information = TranslateEventItem.Severity(((DET_Amp48VAFault)diagEvent).Severity);
                    break;
                case EventType.Amp48VBFault:
                    information = TranslateEventItem.Severity(((DET_Amp48VBFault)diagEvent).Severity);
                    break;
                case EventType.AmpChannelFault:
                    information = TranslateEventItem.Severity(((DET_AmpChannelFault)diagEvent).Severity);
                    break;
                case EventType.AmpShortCircuitLineAFault:
                    information = TranslateEventItem.Severity(((DET_AmpShortCircuitLineAFault)diagEvent).Severity);
                    break;
                case EventType.AmpShortCircuitLineBFault:
                    information = TranslateEventItem.Severity(((DET_AmpShortCircuitLineBFault)diagEvent).Severity);
                    break;
                case EventType.EolFailureLineAFault:
                    information = TranslateEventItem.Severity(((DET_EolFailureLineAFault)diagEvent).Severity);
                    break;
                case EventType.EolFailureLineBFault:
                    information = TranslateEventItem.Severity(((DET_EolFailureLineBFault)diagEvent).Severity);
                    break;
                case EventType.OverheatFault:
                    information = TranslateEventItem.Severity(((DET_OverheatFault)diagEvent).Severity);
                    break;
                case EventType.UnitResetFault:
                    information = ((DET_UnitResetFault)diagEvent).ChipType;
                    break;
                case EventType.IncompatibleFirmware:
                    DET_IncompatibleFirmware firm = (DET_IncompatibleFirmware)diagEvent;
                    // The current firmware fills {0} and the expected firmware fills {1}.
                    information = String.Format(ServerApplication.getInstance().GetResourceString(FIRMWAREEXPECTED), firm.Current, firm.Expected);
                    break;
                case EventType.AmpAcc18VFault:
                    information = TranslateEventItem.Severity(((DET_AmpAcc18VFault)diagEvent).Severity);
                    break;
                case EventType.AmpSpareInternalFault:
                    information = TranslateEventItem.Severity(((DET_AmpSpareInternalFault)diagEvent).Severity);
                    break;
                case EventType.AmpChannelOverloadFault:
                    information = TranslateEventItem.Severity(((DET_AmpChannelOverloadFault)diagEvent).Severity);
                    break;
                case EventType.Amp20VFault:
                    information = TranslateEventItem.Severity(((DET_Amp20VFault)diagEvent).Severity);
                    break;
                case EventType.AmpPsuFault:                    
                    information = TranslateEventItem.Severity(((DET_AmpPsuFault)diagEvent).Severity);
                    break;
                case EventType.NetworkLatencyFault:
                    information = TranslateEventItem.Severity(((DET_NetworkLatencyFault)diagEvent).Severity);
                    break;
                case EventType.AudioDelayFault:
                    information = TranslateEventItem.Severity(((DET_AudioDelayFault)diagEvent).Severity);
                    break;
                case EventType.InternalCommunicationFault:
                    information = ((DET_InternalCommunicationFault)diagEvent).Board;
                    break;
                case EventType.RemoteOutputFault:
                    information = TranslateEventItem.Severity(((DET_RemoteOutputFault)diagEvent).Severity);
                    break;
                case EventType.RemoteOutputLoopFault:
                    information = ((DET_RemoteOutputLoopFault)diagEvent).RemoteZoneGroupName;
                    break;
                case EventType.RemoteOutputConfigurationFault:
                    information = ((DET_RemoteOutputConfigurationFault)diagEvent).RemoteZoneGroupName;
                    break;
                case EventType.LicenseFault:
                    // The license type is translated to text rather than copied.
                    information = TranslateEventItem.License(((DET_LicenseFault)diagEvent).LicenseType);
                    break;
                #endregion

                #region UDP diagnoses classes without extra parameters
                // These types carry no parameters, so the text stays empty and nothing is logged.
                case EventType.AudioPathSupervision:
                case EventType.ConfigurationFile:
                case EventType.MicrophoneSupervision:
                case EventType.UnitMissing:
                case EventType.ControlInputLineFault:
                case EventType.NoFaults:
                case EventType.Fan1Fault:
                case EventType.Fan2Fault:
                case EventType.GroundShortFault:
                case EventType.PoESupplyFault:
                case EventType.PowerSupplyAFault:
                case EventType.PowerSupplyBFault:
                case EventType.ExternalPowerFault:
                case EventType.DcAux1Fault:
                case EventType.DcAux2Fault:
                case EventType.BatteryShortFault:
                case EventType.BatteryRiFault:
                case EventType.BatteryOverheatFault:
                case EventType.BatteryFloatChargeFault:
                case EventType.MainsAbsentChargerFault:
                case EventType.MainsAbsentPSU1Fault:
                case EventType.BackupAbsentPSU1Fault:
                case EventType.DcOut1PSU1Fault:
                case EventType.DcOut2PSU1Fault:
                case EventType.AudioLifelinePSU1Fault:
                case EventType.AccSupplyPSU1Fault:
                case EventType.MainsAbsentPSU2Fault:
                case EventType.BackupAbsentPSU2Fault:
                case EventType.DcOut1PSU2Fault:
                case EventType.DcOut2PSU2Fault:
                case EventType.AudioLifelinePSU2Fault:
                case EventType.AccSupplyPSU2Fault:
                case EventType.MainsAbsentPSU3Fault:
                case EventType.BackupAbsentPSU3Fault:
                case EventType.DcOut1PSU3Fault:
                case EventType.DcOut2PSU3Fault:
                case EventType.AudioLifelinePSU3Fault:
                case EventType.AccSupplyPSU3Fault:
                case EventType.PowerMainsSupplyFault:
                case EventType.PowerBackupSupplyFault:
                case EventType.ChargerSupplyVoltageTooLowFault:
                case EventType.BatteryOvervoltageFault:
                case EventType.BatteryUndervoltageFault:
                case EventType.MediaClockFault:
                case EventType.ChargerFault:
                case EventType.SynchronizationFault:
                case EventType.InternalPowerFault:
                case EventType.VoIPFault:
                case EventType.RemoteSystemFault:
                case EventType.RemoteMainPowerFault:
                case EventType.RemoteBackupPowerFault:
                case EventType.RemoteGroundFault:
                case EventType.RemoteFault:
                case EventType.PowerSupplyFault:
                case EventType.StackedSwitchMismatchFault:
                case EventType.RedundantDataPathFault:
                case EventType.ControlOutputLineFault:
                    break;
                #endregion

                // Any other type is logged and still yields an empty string, so an unhandled type
                // does not stop the event from being built.
                default:
                    // Unknown / wrong data
                    ServerApplication.getInstance().Log(String.Format("Unknown/unhandled fault event: type={0}", type.ToString()));
                    break;
            }
            return information;
        }

        #endregion

        #region Properties

        public EventState Status
        {
            get { return status; }
            // Setting Status changes only the state; the stage times and originators keep the
            // values set in the constructor.
            set { status = value; }
        }
        /// <summary>
        /// This holds the default DateTime unless the status had reached Acknowledged at
        /// construction.
        /// </summary>
        public DateTime AcknowledgeTime
        {
            get { return acknowledgeTime; }
        }
        public string AcknowledgeOriginator
        {
            get { return acknowledgeOriginator; }
        }
        /// <summary>
        /// This holds the default DateTime unless the status had reached Resolved at construction.
        /// </summary>
        public DateTime ResolveTime
        {
            get { return resolveTime; }
        }
        public string ResolveOriginator
        {
            get { return resolveOriginator; }
        }
        /// <summary>
        /// This is set only when the status was Reset at construction.
        /// </summary>
        public DateTime ResetTime
        {
            get { return resetTime; }
        }
        public string ResetOriginator
        {
            get { return resetOriginator; }
        }

        #endregion
    }
}
