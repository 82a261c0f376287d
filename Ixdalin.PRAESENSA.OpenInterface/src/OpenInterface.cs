/*
 * Defines the objects handed to Open Interface event handlers, plus a tree of diagnostic-event and
 * event-originator types that decode themselves from a BinaryReader. Each Unmarshal override calls
 * base.Unmarshal before reading its own fields, so a derived type's bytes follow its parent's
 * bytes, and the read order is the wire layout. Size mirrors that layout by adding each level's
 * byte count to base.Size, so it depends on string fields known only after Unmarshal has run.
 * DiagEvent decodes four nested originators through OpenInterfaceClassMarshaller.GetMessage. The
 * event-argument constructors that take lists copy them, so handlers see a snapshot that is
 * independent of the caller's collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixdalin.PRAESENSA.OpenInterface;

namespace Ixdalin.PRAESENSA.OpenInterface {
	/// <summary>
	/// Argument for the OICallStateChanged event
	/// </summary>
	public class OICallStateChangedEventArgs : EventArgs	
	{
		/// <summary>
		/// Both properties are read-only with no setters, so an instance keeps the call id and
		/// state it was built with.
		/// </summary>
		public uint CallId {get {return m_callId;}}
		public TOICallState State{get {return m_callState;}}
		/// <summary>
		/// The only constructor assigns both fields, so these initial values (uint.MaxValue and
		/// OICS_ABORT) are overwritten before any handler can read them.
		/// </summary>
		private uint m_callId =uint.MaxValue;
		private TOICallState m_callState=TOICallState.OICS_ABORT;

		public OICallStateChangedEventArgs(uint callId, TOICallState state){m_callId=callId; m_callState=state;}
	}
	

	/// <summary>
	/// Argument for the OIResourceState event
	/// </summary>
	public class OIResourceStateEventArgs : EventArgs	
	{
		/// <summary>
		/// Holds the copy made in the constructor, so later edits to the caller's list do not show
		/// up here. The getter hands out this same list object, so a handler that edits it changes
		/// what later handlers see.
		/// </summary>
		private List<string> m_resources;

		public List<string> Resources {get {return m_resources;}}
		public uint CallId {get {return m_callId;}}
		public uint Priority {get {return m_priority;}}
		public TOIResourceState State {get {return m_state;}}
		/// <summary>
		/// Like the call-state arguments, these uint.MaxValue defaults are always replaced by the
		/// constructor and are never observed.
		/// </summary>
		private uint m_callId=uint.MaxValue;
		private uint m_priority=uint.MaxValue;
		private TOIResourceState m_state;

		/// <summary>
		/// new List&lt;string&gt;(res) copies the entries and throws ArgumentNullException when res
		/// is null. Callers must therefore pass a list, though it may be empty.
		/// </summary>
		public OIResourceStateEventArgs(List<string> res, uint call, uint prio, TOIResourceState state){m_resources=new List<string>(res); m_callId=call; m_priority=prio; m_state = state;}
	}
	

	/// <summary>
	/// Argument for the OIResourceFaultState event
	/// </summary>
	public class OIResourceFaultStateEventArgs : EventArgs	
	{
		/// <summary>
		/// Same ownership rule as the resource-state arguments: a private copy that is exposed by
		/// reference through Resources.
		/// </summary>
		private List<string> m_resources;

		public List<string> Resources {get {return m_resources;}}
		public TOIResourceFaultState FaultState {get {return m_faultState;}}
		private TOIResourceFaultState m_faultState;

		/// <summary>
		/// A null list throws ArgumentNullException; an empty list gives an empty Resources.
		/// </summary>
		public OIResourceFaultStateEventArgs(List<string> res, TOIResourceFaultState faultState){m_resources=new List<string>(res); m_faultState = faultState;}
	}
	

	/// <summary>
	/// Argument for the OIBgmRoutingChanged event
	/// </summary>
	public class OIBgmRoutingChangedEventArgs : EventArgs	
	{
		private string m_sChannel;
		private List<string> m_routing;
		private bool m_bAdded;

		public string Channel {get {return m_sChannel;}}
		public List<string> Routing {get {return m_routing;}}
		public bool Added {get {return m_bAdded;}}

		/// <summary>
		/// string.Copy throws ArgumentNullException for a null channel, and the list copy throws
		/// for a null routing, so both must be non-null. The added flag is stored unchanged.
		/// </summary>
		public OIBgmRoutingChangedEventArgs(string channel, List<string> routing, bool added){m_sChannel = string.Copy(channel); m_routing=new List<string>(routing); m_bAdded=added;}
	}
	

	/// <summary>
	/// Argument for the OIBgmVolumeChanged event
	/// </summary>
	public class OIBgmVolumeChangedEventArgs : EventArgs	
	{
		/// <summary>
		/// Both initialisers are overwritten by the constructor; string.Copy there rejects a null
		/// routing with ArgumentNullException.
		/// </summary>
		private string m_sRouting = string.Empty;
		private int m_volume = int.MaxValue;

		public string Routing {get {return m_sRouting;}}
		public int Volume {get {return m_volume;}}

		public OIBgmVolumeChangedEventArgs(string routing, int volume){m_sRouting = string.Copy(routing); m_volume=volume;}
	}
	

	/// <summary>
	/// Argument for the OIAlarmStateChanged event
	/// </summary>
	public class OIAlarmStateChangedEventArgs : EventArgs	
	{
		private TOIAlarmType m_type;

		public TOIAlarmType Type {get {return m_type;}}
		public TOIAlarmState State {get {return m_state;}}
		/// <summary>
		/// The OIAS_ACKNOWLEDGED default is replaced by the constructor argument, so it is never
		/// observed.
		/// </summary>
		private TOIAlarmState m_state=TOIAlarmState.OIAS_ACKNOWLEDGED;

		public OIAlarmStateChangedEventArgs(TOIAlarmType type, TOIAlarmState state){m_type=type; m_state=state;}
	}
	

	/// <summary>
	/// Argument for the OIDiagEvent event
	/// </summary>
	public class OIDiagEventEventArgs : EventArgs	
	{
		private TOIActionType m_actionType;
		/// <summary>
		/// Stores the decoded event reference as given rather than a copy. Every handler therefore
		/// sees the same instance, including the settable Handled flag when the event is a
		/// CallDiagEventV2.
		/// </summary>
		private DiagEvent m_diagEvent;

		public TOIActionType ActionType {get {return m_actionType;}}
		public DiagEvent Event {get {return m_diagEvent;}}

		public OIDiagEventEventArgs(TOIActionType action, DiagEvent cDE){m_actionType=action; m_diagEvent=cDE;}
	}
	

	/// <summary>
	/// Argument for the OIUnitCountChanged event
	/// </summary>
	public class OIUnitCountChangedEventArgs : EventArgs	
	{
		private uint m_unitCount;

		public uint UnitCount {get {return m_unitCount;}}

		public OIUnitCountChangedEventArgs(uint unitCount){m_unitCount = unitCount;}
	}
	

	/// <summary>
	/// Argument for the OIVirtualControlInputStateChanged event
	/// </summary>
	public class OIVirtualControlInputStateChangedEventArgs : EventArgs	
	{
		/// <summary>
		/// Unlike the BGM arguments, the constructor stores sVCI without copying or checking it, so
		/// a null argument replaces this string.Empty default with null.
		/// </summary>
		private string m_sVirtualControlInputs=string.Empty;
		private TOIVirtualControlInputState m_virtualControlInputState;

		public string VirtualControlInputs {get {return m_sVirtualControlInputs;}}
		public TOIVirtualControlInputState State {get {return m_virtualControlInputState;}}

		public OIVirtualControlInputStateChangedEventArgs(string sVCI, TOIVirtualControlInputState state){m_sVirtualControlInputs=sVCI; m_virtualControlInputState=state;}
	}
	

	/// <summary>
	///External representation of DiagEvent
	/// </summary>
	public class DiagEvent : OpenInterfaceClassMarshaller	
	{
		/// <summary>
		/// These fields are filled only by Unmarshal. Until it runs, the originators are null and
		/// every timestamp is DateTime.MinValue.
		/// </summary>
		private TOIDiagEventGroup m_diagEventGroup;
		private UInt32 m_uDiagEventId;
		private TOIDiagEventState m_diagEventState;
		private DateTime m_tAddTime;
		private DateTime m_tAcknowledgeTime;
		private DateTime m_tResolveTime;
		private DateTime m_tResetTime;
		private EventOriginator m_addEventOriginator;
		private EventOriginator m_acknowledgeEventOriginator;
		private EventOriginator m_resolveEventOriginator;
		private EventOriginator m_resetEventOriginator;

		public TOIDiagEventGroup EventGroup{get {return m_diagEventGroup;}}
		public UInt32 EventId{get {return m_uDiagEventId;}}
		public TOIDiagEventState EventState{get {return m_diagEventState;}}
		public DateTime AddTimeStamp{get {return m_tAddTime;}}
		public DateTime AcknowledgeTimeStamp{get {return m_tAcknowledgeTime;}}
		public DateTime ResolveTimeStamp{get {return m_tResolveTime;}}
		public DateTime ResetTimeStamp{get {return m_tResetTime;}}
		public EventOriginator AddEventOriginator{get {return m_addEventOriginator;}}
		public EventOriginator AcknowledgeEventOriginator{get {return m_acknowledgeEventOriginator;}}
		public EventOriginator ResolveEventOriginator{get {return m_resolveEventOriginator;}}
		public EventOriginator ResetEventOriginator{get {return m_resetEventOriginator;}}

		/// <summary>
		/// Adds 28 bytes for the seven 4-byte values (group, id, state and four timestamps) plus
		/// each originator's own Size. It dereferences all four originators, so it can only be
		/// evaluated after Unmarshal has set them to non-null objects.
		/// </summary>
		public override int Size {get {return base.Size + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 		(int)m_addEventOriginator.Size + (int)m_acknowledgeEventOriginator.Size + (int)m_resolveEventOriginator.Size + (int)m_resetEventOriginator.Size;}}

		/// <summary>
		/// Reads group, id, state, four timestamps and four originators in the order the stream
		/// carries them. Moving any read shifts every later field, including all subclass fields
		/// that follow.
		/// </summary>
		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_diagEventGroup = (TOIDiagEventGroup)r.ReadInt32();
			m_uDiagEventId = r.ReadUInt32();
			m_diagEventState = (TOIDiagEventState)r.ReadInt32();
			// Each timestamp is an unsigned count of seconds added to the 1970 base in the code,
			// giving a DateTime of kind Unspecified with no time-zone conversion. For example, 90
			// decodes to 1 minute 30 seconds past midnight of the base day, and 0 decodes to the
			// base instant itself.
			m_tAddTime = new System.DateTime(1970,1,1).AddSeconds(r.ReadUInt32());
			m_tAcknowledgeTime = new System.DateTime(1970,1,1).AddSeconds(r.ReadUInt32());
			m_tResolveTime = new System.DateTime(1970,1,1).AddSeconds(r.ReadUInt32());
			m_tResetTime = new System.DateTime(1970,1,1).AddSeconds(r.ReadUInt32());
			// C# evaluates arguments left to right, so the first ReadUInt32 supplies GetMessage's
			// first argument and the second read supplies its second; GetMessage then receives r
			// to continue reading. The as-cast yields null when the returned object is not an
			// EventOriginator.
			m_addEventOriginator = OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r) as EventOriginator;
			m_acknowledgeEventOriginator = OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r) as EventOriginator;
			m_resolveEventOriginator = OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r) as EventOriginator;
			m_resetEventOriginator = OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r) as EventOriginator;
		}
	}
	

	/// <summary>
	///General Diagnose Event
	/// </summary>
	public class GeneralEvent : DiagEvent	
	{
	}
	

	/// <summary>
	///Unit acknowledged evacuation
	/// </summary>
	[ClassId((uint)0x467204)]
	public class DET_EvacAcknowledge : GeneralEvent	
	{
	}
	

	/// <summary>
	///Unit resolved evacuation
	/// </summary>
	[ClassId((uint)0x467205)]
	public class DET_EvacReset : GeneralEvent	
	{
	}
	

	/// <summary>
	///Unit raised evacuation
	/// </summary>
	[ClassId((uint)0x467206)]
	public class DET_EvacSet : GeneralEvent	
	{
	}
	

	/// <summary>
	///Unit connected to system controller
	/// </summary>
	[ClassId((uint)0x46720E)]
	public class DET_UnitConnect : GeneralEvent	
	{
	}
	

	/// <summary>
	///System controller demotion to backup
	/// </summary>
	[ClassId((uint)0x46733A)]
	public class DET_DemoteToBackup : GeneralEvent	
	{
	}
	

	/// <summary>
	///SC booted successfully 
	/// </summary>
	[ClassId((uint)0x467209)]
	public class DET_SCStartup : GeneralEvent	
	{
	}
	

	/// <summary>
	///Open Interface connect 
	/// </summary>
	[ClassId((uint)0x46720A)]
	public class DET_OpenInterfaceConnect : GeneralEvent	
	{
	}
	

	/// <summary>
	///OpenInterface disconnect  
	/// </summary>
	[ClassId((uint)0x46720B)]
	public class DET_OpenInterfaceDisconnect : GeneralEvent	
	{
	}
	

	/// <summary>
	///Open Interface connection failure  
	/// </summary>
	[ClassId((uint)0x467216)]
	public class DET_OpenInterfaceConnectFailed : GeneralEvent	
	{
	}
	

	/// <summary>
	///Enter the battery backup power mode  
	/// </summary>
	[ClassId((uint)0x467217)]
	public class DET_BackupPowerModeStart : GeneralEvent	
	{
	}
	

	/// <summary>
	///Exit the battery backup power mode  
	/// </summary>
	[ClassId((uint)0x467218)]
	public class DET_BackupPowerModeEnd : GeneralEvent	
	{
	}
	

	/// <summary>
	///Call logging is suspended  
	/// </summary>
	[ClassId((uint)0x46720F)]
	public class DET_CallLoggingSuspended : GeneralEvent	
	{
	}
	

	/// <summary>
	///Call logging is resumed  
	/// </summary>
	[ClassId((uint)0x467210)]
	public class DET_CallLoggingResumed : GeneralEvent	
	{
	}
	

	/// <summary>
	///User has logged in  
	/// </summary>
	[ClassId((uint)0x467213)]
	public class DET_UserLogIn : GeneralEvent	
	{
	}
	

	/// <summary>
	///User has logged out  
	/// </summary>
	[ClassId((uint)0x467214)]
	public class DET_UserLogOut : GeneralEvent	
	{
	}
	

	/// <summary>
	///User has failed to log in  
	/// </summary>
	[ClassId((uint)0x467215)]
	public class DET_UserLogInFailed : GeneralEvent	
	{
	}
	

	/// <summary>
	///Configuration restored  
	/// </summary>
	[ClassId((uint)0x467219)]
	public class DET_ConfigurationRestored : GeneralEvent	
	{
		private bool m_bConfigurationSettingsRestored;
		private bool m_bSecuritySettingsRestored;
		private bool m_bMessagesRestored;

		public bool ConfigurationSettingsRestored {get {return m_bConfigurationSettingsRestored;}}
		public bool SecuritySettingsRestored {get {return m_bSecuritySettingsRestored;}}
		public bool MessagesRestored {get {return m_bMessagesRestored;}}

		/// <summary>
		/// Each flag counts 1 byte because BinaryReader.ReadBoolean consumes a single byte, adding
		/// 3 bytes after the DiagEvent part.
		/// </summary>
		public override int Size {get {return base.Size + 1 + 1 + 1;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// The three flags follow the DiagEvent bytes in this fixed order: configuration,
			// security, messages.
			m_bConfigurationSettingsRestored = r.ReadBoolean();
			m_bSecuritySettingsRestored = r.ReadBoolean();
			m_bMessagesRestored = r.ReadBoolean();
		}
	}
	

	/// <summary>
	///Backup of configuration created
	/// </summary>
	[ClassId((uint)0x46721A)]
	public class DET_ConfigurationBackupCreated : GeneralEvent	
	{
		private bool m_bConfigurationBackedUp;
		private bool m_bSecurityConfigurationBackedUp;
		private bool m_bMessagesBackedUp;
		private uint m_bConfigurationId;

		public bool ConfigurationBackedUp {get {return m_bConfigurationBackedUp;}}
		public bool SecurityConfigurationBackedUp {get {return m_bSecurityConfigurationBackedUp;}}
		public bool MessagesBackedUp {get {return m_bMessagesBackedUp;}}
		public uint ConfigurationId {get {return m_bConfigurationId;}}

		/// <summary>
		/// Three 1-byte flags plus one 4-byte identifier, 7 bytes beyond the DiagEvent part.
		/// </summary>
		public override int Size {get {return base.Size + 1 + 1 + 1 + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_bConfigurationBackedUp = r.ReadBoolean();
			m_bSecurityConfigurationBackedUp = r.ReadBoolean();
			m_bMessagesBackedUp = r.ReadBoolean();
			// The identifier comes after all three flags, so reading it earlier would misplace
			// every value.
			m_bConfigurationId = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///New configuration installed  
	/// </summary>
	[ClassId((uint)0x46721B)]
	public class DET_ConfigurationSaved : GeneralEvent	
	{
		private uint m_bConfigurationId;

		public uint ConfigurationId {get {return m_bConfigurationId;}}

		/// <summary>
		/// Only the 4-byte identifier follows the DiagEvent part.
		/// </summary>
		public override int Size {get {return base.Size + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_bConfigurationId = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///New client certificate installed  
	/// </summary>
	[ClassId((uint)0x46721C)]
	public class DET_SecurityCertificateChanged : GeneralEvent	
	{
		private TOISecurityCertificateType m_type;
		private TOISecurityCertificateSignatureType m_signatureType;

		public TOISecurityCertificateType Type {get {return m_type;}}
		public TOISecurityCertificateSignatureType SignatureType {get {return m_signatureType;}}

		/// <summary>
		/// Two single bytes, one per enum.
		/// </summary>
		public override int Size {get {return base.Size + 1 + 1;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// Each byte is cast straight to its enum without a range check, so an unknown value
			// becomes an unnamed enum value rather than an error.
			m_type = (TOISecurityCertificateType)r.ReadByte();
			m_signatureType = (TOISecurityCertificateSignatureType)r.ReadByte();
		}
	}
	

	/// <summary>
	///Diag Event for call station being in control
	/// </summary>
	[ClassId((uint)0x46733B)]
	public class DET_InControl : GeneralEvent	
	{
		private string m_sCallStationGroupName;

		public string CallStationGroupName {get {return m_sCallStationGroupName;}}

		/// <summary>
		/// Counts 4 bytes plus StringLength for the group name, the same per-string accounting used
		/// by the other string fields here.
		/// </summary>
		public override int Size {get {return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sCallStationGroupName);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_sCallStationGroupName = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///CallDiagEvent for all V2 messages 
	/// </summary>
	public class CallDiagEventV2 : DiagEvent	
	{
		/// <summary>
		/// Read right after the DiagEvent fields, so every call diagnostic event shares a prefix
		/// that ends with this call id.
		/// </summary>
		private UInt32 m_callId;
		/// <summary>
		/// Handled is neither read from the stream nor counted in Size. It starts false on every
		/// decoded instance and is left for consumers to set.
		/// </summary>
		private bool m_handled = false;

		public UInt32 CallId {get {return m_callId;}}
		/// <summary>
		/// Adds only the 4-byte call id; Handled contributes nothing.
		/// </summary>
		public override int Size { get {return base.Size + 4;} }

		public bool Handled
		{
			get { return m_handled; }
			set { m_handled = value; }
		}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_callId = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///Diagevent for CallChangeResource  
	/// </summary>
	[ClassId((uint)0x467105)]
	public class DET_CallChangeResourceDiagEventV2 : CallDiagEventV2	
	{
		private string m_sAddedResources;
		private string m_sRemovedResources;

		public string Removed {get {return m_sRemovedResources;}}
		public string Added {get {return m_sAddedResources;}}

		/// <summary>
		/// Two strings at 4 bytes plus their StringLength each, 8 fixed bytes in total.
		/// </summary>
		public override int Size {get {return base.Size + 4 + 4 + OpenInterfaceMessage.StringLength(m_sRemovedResources) + OpenInterfaceMessage.StringLength(m_sAddedResources);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// The stream carries removed resources before added ones; swapping these reads would
			// swap what Removed and Added return.
			m_sRemovedResources = OpenInterfaceMessage.ReadString(r);
			m_sAddedResources = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diagevent for CallEnd  
	/// </summary>
	[ClassId((uint)0x467106)]
	public class DET_CallEndDiagEventV2 : CallComplete	
	{
		/// <summary>
		/// Deriving from CallComplete places these bytes after the DiagEvent part, the call id and
		/// the completed state.
		/// </summary>
		private bool m_bAborted;
		private TOICallStopReason m_stopReason;
		public uint m_bogus;

		public bool Aborted {get {return m_bAborted;}}
		public TOICallStopReason StopReason {get {return m_stopReason;}}

		/// <summary>
		/// 1 byte for the abort flag, 4 for the stop reason and 4 for the trailing value kept in
		/// m_bogus: 9 bytes beyond CallComplete.
		/// </summary>
		public override int Size {get {return base.Size + 4 + 4 + 1;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_bAborted = r.ReadBoolean();
			// The stop reason is a raw uint cast to the enum without checking.
			m_stopReason = (TOICallStopReason)r.ReadUInt32();
			// Reading this last uint leaves the reader positioned after the whole message; the
			// value is exposed only through the public field.
			m_bogus = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///Diagevent for CallStart  
	/// </summary>
	[ClassId((uint)0x467107)]
	public class DET_CallStartDiagEventV2 : CallDiagEventV2	
	{
		/// <summary>
		/// Fields are declared in a different order from how they are read; only the Unmarshal
		/// sequence defines the layout.
		/// </summary>
		private string m_sAudioInput;
		private string m_sEndChime;
		private bool m_bLiveSpeech;
		private string m_sMessageNames;
		private string m_sOutputNames;
		private uint m_uPriority;
		private string m_sStartChime;
		private uint m_uMessageRepeat;
		private string m_sMacroName;
		private uint m_uOriginalCallId;
		private TOICallOutputHandling m_uOutputHandling;
		private TOICallTiming m_uTiming;
		public uint m_bogus;

		public string AudioInput {get {return m_sAudioInput;}}
		public string EndChime {get {return m_sEndChime;}}
		public bool LiveSpeech {get {return m_bLiveSpeech;}}
		public string MessageNames {get {return m_sMessageNames;}}
		public string OutputNames {get {return m_sOutputNames;}}
		public uint Priority {get {return m_uPriority;}}
		public string StartChime {get {return m_sStartChime;}}
		public uint MessageRepeat {get {return m_uMessageRepeat;}}
		public string MacroName {get {return m_sMacroName;}}
		public uint OriginalCallId {get {return m_uOriginalCallId;}}
		public TOICallOutputHandling OutputHandling {get {return m_uOutputHandling;}}
		public TOICallTiming CallTiming {get {return m_uTiming;}}

		/// <summary>
		/// Six strings at 4 bytes plus StringLength each, 1 byte for LiveSpeech, and six 4-byte
		/// values (priority, repeat, original call id, output handling, timing and the trailing
		/// value). That is 24 + 1 + 24 = 49 fixed bytes plus the six string lengths.
		/// </summary>
		public override int Size {get {return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sAudioInput) + 4 + OpenInterfaceMessage.StringLength(m_sEndChime) + 4 + OpenInterfaceMessage.StringLength(m_sMessageNames) + 4 + OpenInterfaceMessage.StringLength(m_sOutputNames) + 4 + 4 + OpenInterfaceMessage.StringLength(m_sStartChime) + 4 + 4 + OpenInterfaceMessage.StringLength(m_sMacroName) + 4 + 1 + 4 + 4 + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_sAudioInput = OpenInterfaceMessage.ReadString(r);
			m_sEndChime = OpenInterfaceMessage.ReadString(r);
			// LiveSpeech is a single byte between the end chime and the message names, so it
			// shifts every later field by one byte.
			m_bLiveSpeech = r.ReadBoolean();
			m_sMessageNames = OpenInterfaceMessage.ReadString(r);
			m_sOutputNames = OpenInterfaceMessage.ReadString(r);
			m_uPriority = r.ReadUInt32();
			m_sStartChime = OpenInterfaceMessage.ReadString(r);
			m_uMessageRepeat = r.ReadUInt32();
			m_sMacroName = OpenInterfaceMessage.ReadString(r);
			m_uOriginalCallId = r.ReadUInt32();
			// Both enum values arrive as raw uints cast without checks, so unknown values pass
			// through unnamed.
			m_uOutputHandling = (TOICallOutputHandling)r.ReadUInt32();
			m_uTiming = (TOICallTiming)r.ReadUInt32();
			// The final 4 bytes of this layout are stored in the public m_bogus field.
			m_bogus = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///Diagevent for CallTimeout  
	/// </summary>
	[ClassId((uint)0x467108)]
	public class DET_CallTimeoutDiagEventV2 : CallDiagEventV2	
	{
		private string m_sUnreachedResources;

		public string Unreached {get {return m_sUnreachedResources;}}

		/// <summary>
		/// 4 bytes plus the length of the unreached-resources string.
		/// </summary>
		public override int Size {get {return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sUnreachedResources);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_sUnreachedResources = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diagevent for CallRestart  
	/// </summary>
	[ClassId((uint)0x467109)]
	public class DET_CallRestartDiagEvent : DET_CallStartDiagEventV2	
	{
		/// <summary>
		/// Both overrides only defer to the start event, so a restart decodes exactly like a start
		/// and differs only in its ClassId.
		/// </summary>
		public override int Size {get {return base.Size;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
		}
	}
	

	/// <summary>
	///Diagevent for CallComplete  
	/// </summary>
	[ClassId((uint)0x46710A)]
	public class CallComplete : CallDiagEventV2	
	{
		/// <summary>
		/// Stored as a raw uint cast to TOICallState. It precedes the fields of the end and reset
		/// events that derive from this class.
		/// </summary>
		private TOICallState m_stateCompleted;

		public TOICallState StateCompleted {get {return m_stateCompleted;}}

		/// <summary>
		/// Adds the 4-byte completed state to the call id prefix.
		/// </summary>
		public override int Size {get {return base.Size + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_stateCompleted = (TOICallState)r.ReadUInt32();
		}
	}
	

	/// <summary>
	///Diagevent for CallReset  
	/// </summary>
	[ClassId((uint)0x46710B)]
	public class DET_CallResetDiagEvent : CallComplete	
	{
		/// <summary>
		/// The reset reason follows the completed state, giving the chain DiagEvent part, call id,
		/// completed state, reset reason.
		/// </summary>
		private TOICallResetReason m_resetReason;

		public TOICallResetReason ResetReason {get {return m_resetReason;}}

		public override int Size {get {return base.Size + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// Raw uint cast to the enum with no range check.
			m_resetReason = (TOICallResetReason)r.ReadUInt32();
		}
	}
	

	/// <summary>
	///External representation of FaultEvent
	/// </summary>
	public class FaultEvent : DiagEvent	
	{
	}
	

	/// <summary>
	///Audio Path Supervision Events
	/// </summary>
	[ClassId((uint)0x467308)]
	public class DET_AudioPathSupervision : FaultEvent	
	{
	}
	

	/// <summary>
	///Diag Event for microphone supervision failure events
	/// </summary>
	[ClassId((uint)0x467315)]
	public class DET_MicrophoneSupervision : FaultEvent	
	{
	}
	

	/// <summary>
	///Diag Event for call station extension failure
	/// </summary>
	[ClassId((uint)0x46730A)]
	public class DET_CallStationExtension : FaultEvent	
	{
		/// <summary>
		/// Two 4-byte counts follow the DiagEvent part, configured first and connected second.
		/// </summary>
		private uint m_uNumberConfigured;
		private uint m_uNumberConnected;

		public uint NumberConfigured {get {return m_uNumberConfigured;}}
		public uint NumberConnected {get {return m_uNumberConnected;}}

		public override int Size {get {return base.Size + 4 + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// The order of these two reads fixes which value NumberConfigured and NumberConnected
			// report.
			m_uNumberConfigured = r.ReadUInt32();
			m_uNumberConnected = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///Diag Event for configuration file unavailability
	/// </summary>
	[ClassId((uint)0x46730D)]
	public class DET_ConfigurationFile : FaultEvent	
	{
	}
	

	/// <summary>
	///Diag Event for configuration version mismatch
	/// </summary>
	[ClassId((uint)0x46730E)]
	public class DET_ConfigurationVersion : FaultEvent	
	{
		private string m_sExpected;
		private string m_sLoaded;

		public string Expected {get {return m_sExpected;}}
		public string Loaded {get {return m_sLoaded;}}

		/// <summary>
		/// Each version string counts 4 bytes plus its StringLength.
		/// </summary>
		public override int Size {get {return base.Size + 4 + 4 + OpenInterfaceMessage.StringLength(m_sExpected) + OpenInterfaceMessage.StringLength(m_sLoaded);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// Expected comes before loaded in the stream.
			m_sExpected = OpenInterfaceMessage.ReadString(r);
			m_sLoaded = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diag Event for illegal configuration installation
	/// </summary>
	[ClassId((uint)0x467312)]
	public class DET_IllegalConfiguration : FaultEvent	
	{
		private uint m_errorCode;

		/// <summary>
		/// The error code is passed through as a raw uint and is not interpreted here.
		/// </summary>
		public uint ErrorCode {get {return m_errorCode;}}

		public override int Size {get {return base.Size + 4;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_errorCode = r.ReadUInt32();
		}
	}
	

	/// <summary>
	///Diag Event for missing prerecorded messages
	/// </summary>
	[ClassId((uint)0x467319)]
	public class DET_PrerecordedMessagesNames : FaultEvent	
	{
		private string m_sMissingNames;

		public string MissingNames {get {return m_sMissingNames;}}

		/// <summary>
		/// 4 bytes plus the length of the missing-names string.
		/// </summary>
		public override int Size {get {return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sMissingNames);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_sMissingNames = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diag Event for missing Unit
	/// </summary>
	[ClassId((uint)0x46731C)]
	public class DET_UnitMissing : FaultEvent	
	{
	}
	

	/// <summary>
	///Diag Event for a user errors injected
	/// </summary>
	[ClassId((uint)0x467320)]
	public class DET_UserInjectedFault : FaultEvent	
	{
		private string m_sErrorDescription;

		public string ErrorDescription {get {return m_sErrorDescription;}}

		/// <summary>
		/// 4 bytes plus the length of the description string.
		/// </summary>
		public override int Size {get {return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sErrorDescription);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_sErrorDescription = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diag Event for all faults resolved  
	/// </summary>
	[ClassId((uint)0x467334)]
	public class DET_NoFaults : FaultEvent	
	{
	}
	

	/// <summary>
	///Diag Event for zone line fault  
	/// </summary>
	[ClassId((uint)0x467335)]
	public class DET_ZoneLineFault : FaultEvent	
	{
		private string m_sZoneNames;
		private string m_sControlInputName;

		public string ZoneNames {get {return m_sZoneNames;}}
		public string ControlInputName {get {return m_sControlInputName;}}

		public override int Size {get {return base.Size + 4 + 4 + 4 + 4 + OpenInterfaceMessage.StringLength(m_sZoneNames) + 4 + OpenInterfaceMessage.StringLength(m_sControlInputName);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// The leading count says how many 4-byte values follow; the loop reads and discards
			// them, then one more uint is discarded before the two names. For example, a count of
			// 2 consumes 4 + 8 + 4 = 16 bytes before the zone names.
			UInt32 count = r.ReadUInt32();
			for(UInt32 i = 0; i < count; i++) {
				r.ReadUInt32();
			}
			r.ReadUInt32();
			// Zone names are read before the control input name.
			m_sZoneNames = OpenInterfaceMessage.ReadString(r);
			m_sControlInputName = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diag Event for corrupt prerecorded messages
	/// </summary>
	[ClassId((uint)0x467337)]
	public class DET_PrerecordedMessagesCorrupt : FaultEvent	
	{
		private string m_sCorruptNames;

		public string CorruptNames {get {return m_sCorruptNames;}}

		/// <summary>
		/// 4 bytes plus the length of the corrupt-names string.
		/// </summary>
		public override int Size {get {return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sCorruptNames);}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			m_sCorruptNames = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Diag Event for network change  
	/// </summary>
	[ClassId((uint)0x467339)]
	public class DET_NetworkChange : FaultEvent	
	{
		private uint m_uNrOfNetworkChanges;
		private TNetworkChangeData[] m_networkChangeArray;

		public uint NrOfNetworkChanges {get {return m_uNrOfNetworkChanges;}}
		public TNetworkChangeData[] NetworkChanges {get {return m_networkChangeArray;}}

		/// <summary>
		/// Requires Unmarshal to have run, because the foreach needs a non-null array. Adds the
		/// 4-byte count plus the Size each entry reports.
		/// </summary>
		public override int Size {get {
			int size = base.Size + 4;
			foreach(TNetworkChangeData e in m_networkChangeArray) {
			size += e.Size;
			}

			return size;}}

		public override void Unmarshal (BinaryReader r) {

			base.Unmarshal(r);
			// The count drives the loop directly. A count of 0 yields an empty array; a count
			// larger than the remaining data makes BinaryReader throw EndOfStreamException partway
			// through.
			m_uNrOfNetworkChanges = r.ReadUInt32();
			List<TNetworkChangeData> networkChanges = new List<TNetworkChangeData>();
			for(uint i = 0; i < m_uNrOfNetworkChanges; i++) {
				TNetworkChangeData change = new TNetworkChangeData();
				// Each entry is four strings in this order: local port, local system name, remote
				// port, remote system name.
				change.LocalPortId = OpenInterfaceMessage.ReadString(r);
				change.LocalSystemName = OpenInterfaceMessage.ReadString(r);
				change.RemotePortId = OpenInterfaceMessage.ReadString(r);
				change.RemoteSystemName = OpenInterfaceMessage.ReadString(r);
				networkChanges.Add(change);
			}
			// Converting to an array gives NetworkChanges a fixed length equal to
			// NrOfNetworkChanges.
			m_networkChangeArray = networkChanges.ToArray();
		}
	}
	

	/// <summary>
	///Originator for a DiagEvent
	/// </summary>
	public class EventOriginator : OpenInterfaceClassMarshaller	
	{
	}
	

	/// <summary>
	///Has no originator (pre-loaded)
	/// </summary>
	[ClassId((uint)0x477002)]
	public class NoEventOriginator : EventOriginator	
	{
	}
	

	/// <summary>
	///Unit Event originator
	/// </summary>
	[ClassId((uint)0x477003)]
	public class UnitEventOriginator : EventOriginator	
	{
		private string m_sUnitName;
		/// <summary>
		/// Counts 4 bytes plus StringLength for the unit name on top of the marshaller's base size.
		/// </summary>
		public override int Size { get { return base.Size + OpenInterfaceMessage.StringLength(m_sUnitName) + 4; } }
		public string UnitName {get {return m_sUnitName;}}
		public override void Unmarshal (BinaryReader r) {
			   base.Unmarshal(r);
			// The unit name comes right after the base data; the stacked and control-input
			// originators read their own fields after it.
			m_sUnitName = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///Stacked Unit Event originator
	/// </summary>
	[ClassId((uint)0x47700B)]
	public class StackedUnitEventOriginator : UnitEventOriginator	
	{
		private byte m_stackId;
		/// <summary>
		/// Adds the single stack-id byte read after the inherited unit name.
		/// </summary>
		public override int Size {get{return base.Size+1;}}
		public byte StackId{get {return m_stackId;}}
		public override void Unmarshal (BinaryReader r) {
			   base.Unmarshal(r);
			m_stackId = r.ReadByte();
		}
	}
	

	/// <summary>
	///OpenInterface Event originator
	/// </summary>
	[ClassId((uint)0x477004)]
	public class OpenInterfaceEventOriginator : EventOriginator	
	{
		private string m_sTcpIpDeviceName;
		private uint m_uIpAddress;
		private ushort m_uPortNumber;
		private string m_sUserName;
		/// <summary>
		/// Two strings at 4 bytes plus StringLength each, 4 bytes for the address and 2 for the
		/// port: 14 fixed bytes. The stream order is device name, address, port, user name.
		/// </summary>
		public override int Size {get { return base.Size + OpenInterfaceMessage.StringLength(m_sTcpIpDeviceName) + OpenInterfaceMessage.StringLength(m_sUserName) + 4 + 4 + 4 + 2; }}
		public string TcpIpDeviceName {get {return m_sTcpIpDeviceName;}}
		public uint IpAddress {get {return m_uIpAddress;}}
		public ushort PortNumber {get {return m_uPortNumber;}}
		public string Username {get {return m_sUserName;}}
		public override void Unmarshal (BinaryReader r) {
			   base.Unmarshal(r);
			m_sTcpIpDeviceName = OpenInterfaceMessage.ReadString(r);
			// Address and port are taken as BinaryReader's little-endian decoding, with no
			// byte-order conversion here.
			m_uIpAddress = r.ReadUInt32();
			m_uPortNumber = r.ReadUInt16();
			m_sUserName = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///ControlInput Event originator
	/// </summary>
	[ClassId((uint)0x477005)]
	public class ControlInputEventOriginator : UnitEventOriginator	
	{
		private string m_sOriginatorName;
		/// <summary>
		/// Adds 4 bytes plus StringLength for the originator name after the inherited unit-name
		/// bytes, so both strings count.
		/// </summary>
		public override int Size { get { return base.Size + OpenInterfaceMessage.StringLength(m_sOriginatorName) + 4; } }
		public string OriginatorName {get {return m_sOriginatorName;}}
		public override void Unmarshal (BinaryReader r) {
			   base.Unmarshal(r);
			// The unit name is read by the base first, then this originator name; the audio-output
			// originator inherits this layout unchanged.
			m_sOriginatorName = OpenInterfaceMessage.ReadString(r);
		}
	}
	

	/// <summary>
	///AudioOutput Event originator
	/// </summary>
	[ClassId((uint)0x477006)]
	public class AudioOutputEventOriginator : ControlInputEventOriginator	
	{
	}
}
