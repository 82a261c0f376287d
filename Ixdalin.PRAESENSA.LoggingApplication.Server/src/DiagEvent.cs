/*
 * Turns a diagnostic event received over the open interface into the server's own event record.
 * Create chooses a subclass from the event group (fault, general or call) and returns null for any
 * other group, so callers must check for null. The base constructor converts time, type and action
 * through TranslateEventItem and copies the event id. It also turns the event's originator object
 * into a display string. getOriginator builds that string by dispatching on the originator's class
 * id, using DeviceName and UserNameIpAddress for network sources.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    using System;
    using Ixdalin.PRAESENSA.OpenInterface;
    using Ixdalin.PRAESENSA.LoggingApplication.Library;
    using System.Net;
    using System.Globalization;

    class DiagEvent
    {
        private const string NETWORK_CONTROLLER = "SystemController";
        private const string AMPLIFIER = "Amplifier";
        private const string CALLSTATION = "CallStation";
        private const string FIBER_INTERFACE = "FiberInterface";
        private const string AUDIO_EXPANDER = "AudioExpander";
        private const string COBRANET_EXPANDER = "CobraNetExpander";
        private const string MULTI_CHANNEL_INTERFACE = "MultiChannelInterface";
        private const string CALL_STACKER = "CallStacker";
        /// <summary>
        /// Resource key for the label that UserNameIpAddress places before the IP address.
        /// </summary>
        private const string IP = "Ip";

        /// <summary>
        /// Diagnostic event group (function error, fault, call event)
        /// </summary>
        protected Ixdalin.PRAESENSA.LoggingApplication.Library.EventGroup group;
        /// <summary>
        /// Attribute to store the system name of the event
        /// </summary>
        protected string systemName;
        /// <summary>
        /// Time stamp of the event occurence, when the event was added to the database
        /// </summary>
        protected DateTime time;
        /// <summary>
        /// Type of the event (e.g. fire alarm, call cancellation).
        /// </summary>
        protected EventType type;
        /// <summary>
        /// Originator of the event (e.g. network, subsystem, amplifier)
        /// </summary>
        protected string originator;
        /// <summary>
        /// ExtraInformation.
        /// </summary>
        protected string extraInformation;

        /// <summary>
        /// ID of the event. When the event concerns a call, the ID can be used to identify a call
        /// </summary>
        protected int id;

        /// <summary>
        /// Attribute to store the action of the event
        /// </summary>
        protected EventAction action;

        public DiagEvent(Ixdalin.PRAESENSA.OpenInterface.DiagEvent diagEvent, TOIActionType actionType)
        {
            // Both the time and the originator are taken from the Add members of the incoming
            // event.
            this.time = TranslateEventItem.EventDateTime(diagEvent.AddTimeStamp);
            // ClassId is cast to the diagnostic event type enum before translation, so it selects
            // the specific event type.
            this.type = TranslateEventItem.Type((TOIDiagEventType)diagEvent.ClassId);

            EventOriginator eventOriginator = diagEvent.AddEventOriginator;
            // Without an originator the field stays null, unlike the None case in getOriginator,
            // which yields an empty string.
            if (eventOriginator != null)
            {
                this.originator = DiagEvent.getOriginator(eventOriginator);
            }
            // Always empty in this class; nothing shown here fills it in.
            this.extraInformation = string.Empty;

            this.id = (int)diagEvent.EventId;
            this.action = TranslateEventItem.Action(actionType);
        }

        public static DiagEvent Create(Ixdalin.PRAESENSA.OpenInterface.DiagEvent diagEvent, TOIActionType actionType)
        {
            DiagEvent newEvent;
            // Each listed group maps to one subclass built from the same two arguments; any other
            // group value gives null.
            switch (diagEvent.EventGroup)
            {
                case TOIDiagEventGroup.TOI_DIAG_EVENT_GROUP_FAULT:
                    newEvent = new FaultEvent(diagEvent, actionType);
                    break;
                case TOIDiagEventGroup.TOI_DIAG_EVENT_GROUP_GENERAL:
                    newEvent = new GeneralEvent(diagEvent, actionType);
                    break;
                case TOIDiagEventGroup.TOI_DIAG_EVENT_GROUP_CALL:
                    newEvent = new CallEvent(diagEvent, actionType);
                    break;
                default:
                    newEvent = null;
                    break;
            }
            return newEvent;
        }

        public Ixdalin.PRAESENSA.LoggingApplication.Library.EventGroup Group
        {
            get
            {
                return this.group;
            }
        }

        public string SystemName
        {
            get
            {
                return this.systemName;
            }
            // The constructor leaves this null; it holds a value only after a caller assigns one.
            set
            {
                this.systemName = value;
            }
        }

        public EventType Type
        {
            get
            {
                return this.type;
            }
        }

        public DateTime Time
        {
            get
            {
                return this.time;
            }
        }

        public string Originator
        {
            get
            {
                return this.originator;
            }
        }

        public string ExtraInformation
        {
            get
            {
                return this.extraInformation;
            }
        }

        public int Id
        {
            get
            {
                return this.id;
            }
        }

        public EventAction Action
        {
            get
            {
                return this.action;
            }
        }

        /// <summary>
        /// Port-like originators (audio input or output, control input or output, user) give
        /// UnitName_OriginatorName. A plain unit gives just its unit name, and a stacked unit gives
        /// UnitName/StackId. Network sources go through the helpers below, while none or an
        /// unrecognised id gives an empty string.
        /// </summary>
        protected static string getOriginator(EventOriginator originator)
        {
            string description = string.Empty;

            // Each cast assumes the object's runtime type matches its class id; a mismatch throws
            // InvalidCastException out of the DiagEvent constructor.
            switch ((TOIEventOriginatorType)originator.ClassId)
            {
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_AUDIO_INPUT:
                    AudioInputEventOriginator audioInputOriginator = (AudioInputEventOriginator)originator;
                    // Invariant culture keeps the text independent of the server's locale, e.g.
                    // unit Amp1 and originator Output3 give Amp1_Output3.
                    description = String.Format(CultureInfo.InvariantCulture, "{0}_{1}", audioInputOriginator.UnitName, audioInputOriginator.OriginatorName);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_AUDIO_OUTPUT:
                    AudioOutputEventOriginator audioOutuputOriginator = (AudioOutputEventOriginator)originator;
                    description = String.Format(CultureInfo.InvariantCulture, "{0}_{1}", audioOutuputOriginator.UnitName, audioOutuputOriginator.OriginatorName);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_CONTROL_INPUT:
                    ControlInputEventOriginator controlInputOriginator = (ControlInputEventOriginator)originator;
                    description = String.Format(CultureInfo.InvariantCulture, "{0}_{1}", controlInputOriginator.UnitName, controlInputOriginator.OriginatorName);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_NETWORK_CONTROLLER:
                    description = DiagEvent.DeviceName((OpenInterfaceEventOriginator)originator);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_UNIT:
                    UnitEventOriginator unitOriginator = (UnitEventOriginator)originator;
                    description = unitOriginator.UnitName;
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_USER:
                    UserEventOriginator userOriginator = (UserEventOriginator)originator;
                    description = String.Format(CultureInfo.InvariantCulture, "{0}_{1}", userOriginator.UnitName, userOriginator.OriginatorName);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_NETWORK:
                    NetworkEventOriginator networkOriginator = (NetworkEventOriginator)originator;
                    description = DiagEvent.UserNameIpAddress(networkOriginator.IpAddress, networkOriginator.Username);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_STACKED_UNIT:
                    StackedUnitEventOriginator stackedUnitOriginator = (StackedUnitEventOriginator)originator;
                    // A slash is used instead of an underscore here, e.g. unit CS1 with stack id 2
                    // gives CS1/2.
                    description = String.Format(CultureInfo.InvariantCulture, "{0}/{1}", stackedUnitOriginator.UnitName, stackedUnitOriginator.StackId);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_CONTROL_OUTPUT:
                    ControlOutputEventOriginator controlOutputOriginator = (ControlOutputEventOriginator)originator;
                    description = String.Format(CultureInfo.InvariantCulture, "{0}_{1}", controlOutputOriginator.UnitName, controlOutputOriginator.OriginatorName);
                    break;
                case TOIEventOriginatorType.TOI_EVENT_ORIGINATOR_TYPE_NONE:
                default:
                    // empty description for no originator
                    break;
            }
            return description;
        }

        /// <summary>
        /// Prefers the TCP/IP device name: user admin on device host1 gives admin (host1). Without
        /// a device name it falls back to the user name and IP form.
        /// </summary>
        protected static string DeviceName(OpenInterfaceEventOriginator originator)
        {
            string rawTcpIpName = originator.TcpIpDeviceName;
            string description = string.Empty;

            //  TCP/IP device name unavailable: use user name @ IP address
            if (string.IsNullOrEmpty(rawTcpIpName))
            {
                description = DiagEvent.UserNameIpAddress(originator.IpAddress, originator.Username);
            }
            else
            {
                // user name + TCP/IP device name
                description = String.Format(CultureInfo.InvariantCulture, "{0} ({1})", originator.Username, rawTcpIpName);
            }
            return description;
        }

        protected static string UserNameIpAddress(UInt32 address, string userName)
        {
            // BitConverter emits the 32-bit address in machine byte order. Reversing puts the
            // high-order byte first on little-endian machines, which is the order the IPAddress
            // byte constructor reads. The result looks like user (label a.b.c.d), with the label
            // taken from the Ip resource.
            byte[] bytes = BitConverter.GetBytes(address);
            Array.Reverse(bytes);
            IPAddress ipAddress = new IPAddress(bytes);
            return String.Format(CultureInfo.InvariantCulture, "{0} ({1} {2})",userName, ServerApplication.getInstance().GetResourceString(IP), ipAddress.ToString());
        }
    }
}
