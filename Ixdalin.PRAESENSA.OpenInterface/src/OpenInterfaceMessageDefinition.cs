namespace Ixdalin.PRAESENSA.OpenInterface
{
    using System.IO;

    #region UserEventOriginator
    /// <summary>
    /// Class defines an event originator created by a PRAESENSA user
    /// </summary>
    [ClassId(0x477009)]
    public class UserEventOriginator : UnitEventOriginator
    {   //0x477009
        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + OpenInterfaceMessage.StringLength(m_sUserName) + 4; } }
        /// <summary>
        /// Size adds the UTF-8 byte count of this name plus 4 for its length prefix; a "Desk" name
        /// adds 4 + 4 = 8 bytes to the base size.
        /// </summary>
        private string m_sUserName;

        /// <summary name="OriginatorName" returns="Name of the person that created the event"/>
        public string OriginatorName
        { get { return m_sUserName; } }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            // The base fields come first on the wire, so the base must be read before the name or
            // every later field is shifted.
            base.Unmarshal(r);
            // The name is a 4-byte length followed by that many UTF-8 bytes; the length is the
            // prefix counted in Size.
            m_sUserName = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region NetworkEventOriginator
    /// <summary>
    /// Class defines an event originator created by 3rd party software (other side of OpenInterface)
    /// </summary>
    [ClassId(0x47700A)]
    public class NetworkEventOriginator : EventOriginator
    {   //0x47700A
        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + OpenInterfaceMessage.StringLength(m_sUserName) + 8 + 2; } }
        /// <summary>
        /// Size counts 8 for this address plus the port, then 2 more for the port; the +8 covers
        /// the 4-byte address and the 4-byte string length prefix.
        /// </summary>
        private uint m_uIpAddress;

        /// <summary name="IpAddress" returns="Remote IP address of the originating source"/>
        public uint IpAddress
        { get { return m_uIpAddress; } }
        private ushort m_uPortNumber;

        /// <summary name="PortNumber" returns="Remote port number of the originating source"/>
        public ushort PortNumber
        { get { return m_uPortNumber; } }
        private string m_sUserName;

        /// <summary name="Username" returns="Username of the originating source"/>
        public string Username
        { get { return m_sUserName; } }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            // The read order base, address, port, name has to match the sender's layout exactly,
            // since no field carries a tag.
            base.Unmarshal(r);
            // The address arrives as a raw little-endian uint32, as BinaryReader always reads, and
            // is stored unconverted.
            m_uIpAddress = r.ReadUInt32();
            // The port is 2 bytes; reading it as 4 would swallow the first half of the name's
            // length prefix.
            m_uPortNumber = r.ReadUInt16();
            m_sUserName = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region ControlOutputEventOriginator
    /// <summary>
    /// Class defines an event originator created by the PRAESENSA control module.
    /// This class is specialized by any module which uses the control module to create an audio signal.
    /// </summary>
    [ClassId(0x47700C)]
    public class ControlOutputEventOriginator : UnitEventOriginator
    {   //0x47700C
        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + OpenInterfaceMessage.StringLength(m_sOriginatorName) + 4; } }
        /// <summary>
        /// Size adds this name's UTF-8 byte count plus 4 for its length prefix.
        /// </summary>
        private string m_sOriginatorName;

        /// <summary name="OriginatorName" returns="Name of the event originator"/>
        public string OriginatorName
        { get { return m_sOriginatorName; } }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            // Like the other originators, the base fields must be read before this class's own
            // name.
            base.Unmarshal(r);
            m_sOriginatorName = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_Login
    /// <summary>
    /// Class defines the command class to login a user to the PRAESENSA system.
    /// </summary>
    [ClassId(0x447002)]
    public class OIP_Login : OpenInterfaceCommandMessage
    {   //0x447002
        /// <summary name="Username" param="sUser" returns="Username of logging in user">
        /// <summary name="Username" param="value" returns="Username of logging in user"/>
        public string Username
        {
            get { return m_sUserName; }
            // A null value makes string.Copy throw, so Username can never be set to null through
            // this setter.
            set { m_sUserName = string.Copy(value); } //duplicated because copy is not object persistent!
        }
        /// <summary>
        /// Starting from the empty string keeps Size and Marshal working on an instance that was
        /// never given a username.
        /// </summary>
        private string m_sUserName = string.Empty;

        /// <summary name="Password" param="sPass" returns="Password of logging in user">
        /// <summary name="Password" param="value" returns="Password of logging in user"/>
        public string Password
        {
            get { return m_sPassword; }
            // A null password also throws here, which keeps Size and Marshal from ever seeing null
            // through this setter.
            set { m_sPassword = string.Copy(value); } //duplicated because copy is not object persistent!
        }
        /// <summary>
        /// The empty default means that a login built with the parameterless constructor still
        /// marshals as two zero-length strings.
        /// </summary>
        private string m_sPassword = string.Empty;

        /// <summary name="Size" returns="size of_class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + OpenInterfaceMessage.StringLength(m_sUserName) + OpenInterfaceMessage.StringLength(m_sPassword) + 8; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_Login() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sUser">The username to login with</param>
        /// <param name="sPass">The password to login with</param>
        public OIP_Login(string sUser, string sPass)
        {
            // Both arguments must be non-null, because string.Copy throws on null before anything
            // is stored.
            m_sUserName = string.Copy(sUser);
            m_sPassword = string.Copy(sPass);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            // The header written by the base includes Size, so both strings must be counted in
            // Size exactly as they are written below.
            base.Marshal(w);
            // The username goes first and the password second; the reader in Unmarshal depends on
            // that order.
            OpenInterfaceMessage.WriteString(w, m_sUserName);
            OpenInterfaceMessage.WriteString(w, m_sPassword);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            // The fields are read in the same order Marshal writes them, base fields first.
            base.Unmarshal(r);
            m_sUserName = OpenInterfaceMessage.ReadString(r);
            m_sPassword = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_StopCall
    /// <summary>
    /// Class defines the command class to Stop an Active Call from the PRAESENSA system.
    /// </summary>
    [ClassId(0x447004)]
    public class OIP_StopCall : OpenInterfaceCommandMessage
    {   // 0x447004
        /// <summary name="CallId" returns="Call id of the call that has to be stopped"/>
        public uint CallId
        { get { return m_callId; } }
        /// <summary>
        /// All bits set is the value of an instance that was never given a call id; a parameterless
        /// instance sends it unchanged.
        /// </summary>
        private uint m_callId = 0xFFFFFFFF;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_StopCall() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iCallId">The call id to stop</param>
        public OIP_StopCall(uint iCallId)
        {
            m_callId = iCallId;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The call id is 4 bytes, matching the +4 in Size.
            w.Write(m_callId);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // OIP_AbortCall inherits this layout, so the two messages differ only in their class
            // id.
            m_callId = r.ReadUInt32();
        }
    }
    #endregion

    #region OIP_AbortCall
    /// <summary>
    /// Class defines the command class to Abort an Active Call from the PRAESENSA system.
    /// </summary>
    [ClassId(0x447005)]
    public class OIP_AbortCall : OIP_StopCall
    {   // 0x447005
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iCallId">The call id to abort</param>
        public OIP_AbortCall(uint iCallId) : base(iCallId) { }
        /// <summary> 
        /// Constructor 
        /// </summary> 
        public OIP_AbortCall() : base() { } 
    }
    #endregion

    #region OIP_AddToCall
    /// <summary>
    /// Class defines the command class to Add an Output Resource to an Active Call from the PRAESENSA system.
    /// </summary>
    [ClassId(0x447006)]
    public class OIP_AddToCall : OpenInterfaceCommandMessage
    {   // 0x447006
        /// <summary name="CallId" returns="Call id of the call to add the resources to"/>
        public uint CallId
        { get { return m_callId; } }
        /// <summary>
        /// All bits set is what a parameterless instance sends as the call id.
        /// </summary>
        private uint m_callId = 0xFFFFFFFF;

        /// <summary name="Routing" returns="List of output resources that will be added to the Call."/>
        public string Routing
        { get { return m_sRouting; } }
        /// <summary>
        /// The empty default keeps Size and Marshal from reaching a null routing string.
        /// </summary>
        private string m_sRouting = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + 4 + OpenInterfaceMessage.StringLength(m_sRouting); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_AddToCall() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callId">The call id to add the resources to</param>
        /// <param name="resources">The output resources to add to the call</param>
        public OIP_AddToCall(uint callId, string resources)
        {
            // The id is stored as given; nothing here checks that the call exists.
            m_callId = callId;
            // A null resources argument makes string.Copy throw.
            m_sRouting = string.Copy(resources);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The call id is written before the routing string; Size counts 4 for it and 4 for the
            // string's length prefix.
            w.Write(m_callId);
            OpenInterfaceMessage.WriteString(w, m_sRouting);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The read order call id, then routing mirrors Marshal.
            m_callId = r.ReadUInt32();
            m_sRouting = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_RemoveFromCall
    /// <summary>
    /// Class defines the command class to Remove an Output Resource from an Active Call from the PRAESENSA system.
    /// </summary>
    [ClassId(0x447007)]
    public class OIP_RemoveFromCall : OpenInterfaceCommandMessage
    {   // 0x447007
        /// <summary name="CallId" returns="Call id of the call to remove the resources from"/>
        public uint CallId
        { get { return m_callId; } }
        /// <summary>
        /// A parameterless instance sends all bits set as the call id.
        /// </summary>
        private uint m_callId = 0xFFFFFFFF;

        /// <summary name="Routing" returns="List of output resources that will be removed from the Call"/>
        public string Routing
        { get { return m_sRouting; } }
        /// <summary>
        /// The empty default lets an unset instance marshal as a zero-length routing.
        /// </summary>
        private string m_sRouting = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + 4 + OpenInterfaceMessage.StringLength(m_sRouting); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_RemoveFromCall() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callId">The call id to remove the resources from</param>
        /// <param name="resources">The output resources to remove from the call</param>
        public OIP_RemoveFromCall(uint callId, string resources)
        {
            // The id is stored as given, with no check of its value.
            m_callId = callId;
            // A null resources argument makes string.Copy throw.
            m_sRouting = string.Copy(resources);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The layout is call id then routing string, counted in Size as 4 + 4 + UTF-8 bytes.
            w.Write(m_callId);
            OpenInterfaceMessage.WriteString(w, m_sRouting);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Fields are read in the order Marshal wrote them.
            m_callId = r.ReadUInt32();
            m_sRouting = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_AckAllFaults
    /// <summary>
    /// Class defines the command class to request the acknowledgement of all PRAESENSA faults from the PRAESENSA system.
    /// </summary>
    [ClassId(0x447008)]
    public class OIP_AckAllFaults : OpenInterfaceCommandMessage
    {   // 0x447008
    }
    #endregion

    #region OIP_ResetAllFaults
    /// <summary>
    /// Class defines the command class to request that all PRAESENSA faults will be reset.
    /// </summary>
    [ClassId(0x447009)]
    public class OIP_ResetAllFaults : OpenInterfaceCommandMessage
    {   // 0x447009
    }
    #endregion

    #region OIP_AckEvacAlarm
    /// <summary>
    /// Class defines the command class to request the acknowledgement of all active Evacuation alarms.
    /// </summary>
    [ClassId(0x44700a)]
    public class OIP_AckEvacAlarm : OpenInterfaceCommandMessage
    {   // 0x44700a
    }

    #endregion
    #region OIP_SetSubscriptionAlarm
    /// <summary>
    /// Class defines the command to (un)subscribe for a certain PRAESENSA event type
    /// </summary>
    [ClassId(0x44700d)]
    public class OIP_SetSubscriptionAlarm : OpenInterfaceCommandMessage
    {   //0x44700d
        /// <summary name="AlarmType" returns="The alarm type to subscribe to"/>
        public TOIAlarmType AlarmType
        { get { return m_alarmType; } }
        /// <summary>
        /// A parameterless instance leaves the enum at its zero value, and that value is what gets
        /// sent.
        /// </summary>
        private TOIAlarmType m_alarmType;
        /// <summary name="Subscription" returns="True if a subscription is requested"/>
        public bool Subscription
        { get { return m_bSubscription; } }
        /// <summary>
        /// Subscribing is the default for a parameterless instance.
        /// </summary>
        private bool m_bSubscription = true;
        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + 1; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetSubscriptionAlarm() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="alarm">The alarm type to subscribe to</param>
        /// <param name="bSub">Subscription state</param>
        public OIP_SetSubscriptionAlarm(TOIAlarmType alarm, bool bSub)
        {
            m_alarmType = alarm;
            m_bSubscription = bSub;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The enum goes on the wire as a 4-byte int, the 4 in Size.
            w.Write((int)m_alarmType);
            // BinaryWriter writes a bool as 1 byte, the 1 in Size.
            w.Write(m_bSubscription);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Any int is accepted here, including ones with no named enum member.
            m_alarmType = (TOIAlarmType)r.ReadInt32();
            // The flag is read as 1 byte, matching the writer.
            m_bSubscription = r.ReadBoolean();
        }
    }

    #endregion

    #region OIP_SetSubscriptionResources
    /// <summary>
    /// Class defines the command to (un)subscribe for resources state events in certain PRAESENSA zones/messages/chimes
    /// </summary>
    [ClassId(0x44700e)]
    public class OIP_SetSubscriptionResources : OpenInterfaceCommandMessage
    {   //0x44700e
        /// <summary name="Resources" returns="List of output resources to subscribe to"/>
        public string Resources
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sResources = string.Empty;
        /// <summary name="Subscription" returns="True if a subscription is requested"/>
        public bool Subscription
        { get { return m_bSubscription; } }
        /// <summary>
        /// Subscribing is the default when no flag is given.
        /// </summary>
        private bool m_bSubscription = true;
        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sResources) + 1; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetSubscriptionResources() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sRes">The output resources to add</param>
        /// <param name="bSub">Subscription state</param>
        public OIP_SetSubscriptionResources(string sRes, bool bSub)
        {
            // A null sRes makes string.Copy throw.
            m_sResources = string.Copy(sRes);
            m_bSubscription = bSub;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The string goes before the flag; Size counts 4 + UTF-8 bytes + 1.
            OpenInterfaceMessage.WriteString(w, m_sResources);
            w.Write(m_bSubscription);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Fields are read string then flag, mirroring Marshal.
            m_sResources = OpenInterfaceMessage.ReadString(r);
            m_bSubscription = r.ReadBoolean();
        }
    }
    #endregion

    #region OIP_GetNcoVersion
    /// <summary>
    /// Class defines the command to get the ncs mcp api version from the PRAESENSA system
    /// </summary>
    [ClassId(0x44700f)]
    public class OIP_GetNcoVersion : OpenInterfaceCommandMessage
    {   //0x44700f
    }
    #endregion

    #region OIP_IncrementBgmVolume
    /// <summary>
    /// Class defines the command to increment the BGM volume
    /// </summary>
    [ClassId(0x447010)]
    public class OIP_IncrementBgmVolume : OpenInterfaceCommandMessage
    {   //0x447010
        /// <summary name="Resources" returns="List of resources to increment the from"/>
        public string Resources
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default lets a parameterless instance marshal as a zero-length string.
        /// </summary>
        private string m_sResources = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sResources); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_IncrementBgmVolume() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sRes">The output resources to increment the volume from</param>
        public OIP_IncrementBgmVolume(string sRes)
        {
            // A null sRes makes string.Copy throw. OIP_DecrementBgmVolume reuses this whole
            // layout.
            m_sResources = string.Copy(sRes);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Size counts the 4-byte length prefix plus the UTF-8 bytes written here.
            OpenInterfaceMessage.WriteString(w, m_sResources);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_sResources = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_DecrementBgmVolume
    /// <summary>
    /// Class defines the command to decrement the BGM volume
    /// </summary>
    [ClassId(0x447011)]
    public class OIP_DecrementBgmVolume : OIP_IncrementBgmVolume
    {   //0x447011
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sRes">The output resources to decrement the volume from</param>
        public OIP_DecrementBgmVolume(string sRes) : base(sRes) { }
        /// <summary>
        /// The parameterless form is needed because incoming messages are created by reflection
        /// without arguments.
        /// </summary>
        public OIP_DecrementBgmVolume() : base() { }
    }
    #endregion

    #region OIP_SetBgmVolume
    /// <summary>
    /// Class defines the command to set the BGM volume
    /// </summary>
    [ClassId(0x447012)]
    public class OIP_SetBgmVolume : OpenInterfaceCommandMessage
    {   //0x447012
        /// <summary name="Volume" returns="The BGM volume to use"/>
        public int Volume
        { get { return m_iVolume; } }
        /// <summary>
        /// int.MaxValue is the volume an unset instance carries and sends.
        /// </summary>
        private int m_iVolume = int.MaxValue;
        
        /// <summary name="Routing" returns="List of output resources"/>
        public string Routing
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default keeps Size and Marshal working before any routing is set.
        /// </summary>
        private string m_sResources = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + 4 + OpenInterfaceMessage.StringLength(m_sResources); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetBgmVolume() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vol">The BGM volume</param>
        /// <param name="res">List of output resources</param>
        public OIP_SetBgmVolume(int vol, string res)
        {
            // The volume is stored as given, with no range check.
            m_iVolume = vol;
            // A null res makes string.Copy throw.
            m_sResources = string.Copy(res);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The volume comes before the routing; Size counts 4 for it and 4 for the string's
            // prefix.
            w.Write(m_iVolume);
            OpenInterfaceMessage.WriteString(w, m_sResources);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Fields are read volume then routing, mirroring Marshal.
            m_iVolume = r.ReadInt32();
            m_sResources = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_AddBgmRouting
    /// <summary>
    /// Class defines the command to Add a BGM routing to PRAESENSA system
    /// </summary>
    [ClassId(0x447013)]
    public class OIP_AddBgmRouting : OpenInterfaceCommandMessage
    {   //0x447013
        /// <summary name="Channel" returns="The BGM channel to use"/>
        public string Channel
        { get { return m_sChannel; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sChannel = string.Empty;

        /// <summary name="Resources" returns="List of output resources"/>
        public string Resources
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default lets an unset instance marshal both strings as zero length.
        /// </summary>
        private string m_sResources = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sChannel) + 4 + OpenInterfaceMessage.StringLength(m_sResources); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_AddBgmRouting() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel">The BGM channel</param>
        /// <param name="sRes">List of output resources</param>
        public OIP_AddBgmRouting(string channel, string sRes)
        {
            // Both arguments must be non-null, because string.Copy throws on null.
            m_sChannel = string.Copy(channel);
            m_sResources = string.Copy(sRes);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Channel first, then resources; each is a 4-byte prefix plus UTF-8 bytes in Size.
            OpenInterfaceMessage.WriteString(w, m_sChannel);
            OpenInterfaceMessage.WriteString(w, m_sResources);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Strings are read in the same order they were written.
            m_sChannel = OpenInterfaceMessage.ReadString(r);
            m_sResources = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_RemoveBgmRouting
    /// <summary>
    /// Class defines the command to Remove a BGM routing to PRAESENSA system
    /// </summary>
    [ClassId(0x447014)]
    public class OIP_RemoveBgmRouting : OpenInterfaceCommandMessage
    {   //0x447014
        /// <summary name="Channel" returns="The BGM channel to use"/>
        public string Channel
        { get { return m_sChannel; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sChannel = string.Empty;

        /// <summary name="Resources" returns="List of output resources"/>
        public string Resources
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default for resources as well.
        /// </summary>
        private string m_sResources = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sChannel) + 4 + OpenInterfaceMessage.StringLength(m_sResources); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_RemoveBgmRouting() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel">The BGM channel</param>
        /// <param name="sRes">List of output resources</param>
        public OIP_RemoveBgmRouting(string channel, string sRes)
        {
            // Both arguments must be non-null for string.Copy.
            m_sChannel = string.Copy(channel);
            m_sResources = string.Copy(sRes);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The layout matches OIP_AddBgmRouting; only the class id differs.
            OpenInterfaceMessage.WriteString(w, m_sChannel);
            OpenInterfaceMessage.WriteString(w, m_sResources);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Channel is read before resources, mirroring Marshal.
            m_sChannel = OpenInterfaceMessage.ReadString(r);
            m_sResources = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_SetBgmRouting
    /// <summary>
    /// Class defines the command to Set a BGM routing to PRAESENSA system
    /// </summary>
    [ClassId(0x447015)]
    public class OIP_SetBgmRouting : OpenInterfaceCommandMessage
    {   //0x447015
        /// <summary name="Channel" returns="The BGM channel to use"/>
        public string Channel
        { get { return m_sChannel; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sChannel = string.Empty;

        /// <summary name="Resources" returns="List of output resources"/>
        public string Resources
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default for resources as well.
        /// </summary>
        private string m_sResources = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sChannel) + 4 + OpenInterfaceMessage.StringLength(m_sResources); } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetBgmRouting() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel">The BGM channel</param>
        /// <param name="sRes">List of output resources</param>
        public OIP_SetBgmRouting(string channel, string sRes)
        {
            // Both arguments must be non-null for string.Copy.
            m_sChannel = string.Copy(channel);
            m_sResources = string.Copy(sRes);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The layout matches the add and remove routing messages; only the class id differs.
            OpenInterfaceMessage.WriteString(w, m_sChannel);
            OpenInterfaceMessage.WriteString(w, m_sResources);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Channel is read before resources, mirroring Marshal.
            m_sChannel = OpenInterfaceMessage.ReadString(r);
            m_sResources = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_SetSubscriptionBgmRouting
    /// <summary>
    /// Class defines the command to (un)subscribe to a certain PRAESENSA BGM channel
    /// </summary>
    [ClassId(0x447016)]
    public class OIP_SetSubscriptionBgmRouting : OpenInterfaceCommandMessage
    {   //0x447016
        /// <summary name="Channel" returns="The BGM channel to subscribe to"/>
        public string Channel
        { get { return m_channel; } }
        /// <summary>
        /// The empty default lets an unset instance marshal a zero-length channel.
        /// </summary>
        private string m_channel = string.Empty;

        /// <summary name="Subscription" returns="True if a subscription is requested"/>
        public bool Subscription
        { get { return m_bSubscription; } }
        /// <summary>
        /// Subscribing is the default.
        /// </summary>
        private bool m_bSubscription = true;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_channel) + 1; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetSubscriptionBgmRouting() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bSub">Subscription state</param>
        /// <param name="channel">The BGM channel</param>
        public OIP_SetSubscriptionBgmRouting(string channel, bool bSub)
        {
            // The argument order is channel then flag, which is also the wire order.
            m_channel = string.Copy(channel);
            m_bSubscription = bSub;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            OpenInterfaceMessage.WriteString(w, m_channel);
            // The flag is 1 byte, the +1 in Size.
            w.Write(m_bSubscription);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_channel = OpenInterfaceMessage.ReadString(r);
            // The flag is read after the string, as written.
            m_bSubscription = r.ReadBoolean();
        }
    }
    #endregion

    #region OIP_ReportFault
    /// <summary>
    /// Class defines the command to report a fault to the PRAESENSA system
    /// </summary>
    [ClassId(0x447017)]
    public class OIP_ReportFault : OpenInterfaceCommandMessage
    {   //0x447017
        /// <summary>
        /// This field has no default, so a parameterless instance holds null until Unmarshal runs;
        /// Size and Marshal need it non-null.
        /// </summary>
        private string m_sFaultDescription;

        /// <summary name="FaultDescription" returns="Description of the reported fault"/>
        public string FaultDescription
        { get { return m_sFaultDescription; } }

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + OpenInterfaceMessage.StringLength(m_sFaultDescription) + 4; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_ReportFault() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fault">string describing the fault</param>
        public OIP_ReportFault(string fault)
        {
            // A null fault argument makes string.Copy throw.
            m_sFaultDescription = string.Copy(fault);
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Size counts the description's UTF-8 bytes plus 4 for its prefix.
            OpenInterfaceMessage.WriteString(w, m_sFaultDescription);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The description is read after the base fields.
            m_sFaultDescription = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_ResolveFault
    /// <summary>
    /// Class defines the command to resolve a fault in the PRAESENSA system
    /// </summary>
    [ClassId(0x447018)]
    public class OIP_ResolveFault : OpenInterfaceCommandMessage
    {   //0x447018
        /// <summary name="EventId" returns="Event ID that needs to be resolved"/>
        public uint EventId
        { get { return m_uEventId; } }
        /// <summary>
        /// Defaults to 0 for a parameterless instance.
        /// </summary>
        private uint m_uEventId;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_ResolveFault() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventId">fault event id to resolve</param>
        public OIP_ResolveFault(uint eventId)
        {
            m_uEventId = eventId;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The event id is 4 bytes, the +4 in Size.
            w.Write(m_uEventId);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The event id is read after the base fields.
            m_uEventId = r.ReadUInt32();
        }
    }
    #endregion

    #region OIP_AckFault
    /// <summary>
    /// Class defines the command to acknowledge a fault in the PRAESENSA system
    /// </summary>
    [ClassId(0x447019)]
    public class OIP_AckFault : OpenInterfaceCommandMessage
    {   //0x447019
        /// <summary name="EventId" returns="Event ID that needs to be acknowledged"/>
        public uint EventId
        { get { return m_uEventId; } }
        /// <summary>
        /// Defaults to 0 for a parameterless instance.
        /// </summary>
        private uint m_uEventId;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_AckFault() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventId">fault event id to acknowledge</param>
        public OIP_AckFault(uint eventId)
        {
            m_uEventId = eventId;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The event id is 4 bytes, matching Size.
            w.Write(m_uEventId);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The event id is read after the base fields.
            m_uEventId = r.ReadUInt32();
        }
    }
    #endregion

    #region OIP_ResetFault
    /// <summary>
    /// Class defines the command to reset a fault in the PRAESENSA system
    /// </summary>
    [ClassId(0x44701a)]
    public class OIP_ResetFault : OpenInterfaceCommandMessage
    {   //0x44701a
        /// <summary name="EventId" returns="Event ID that needs to be reset"/>
        public uint EventId
        { get { return m_uEventId; } }
        /// <summary>
        /// Defaults to 0 for a parameterless instance.
        /// </summary>
        private uint m_uEventId;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_ResetFault() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventId">fault event id to reset</param>
        public OIP_ResetFault(uint eventId)
        {
            m_uEventId = eventId;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The event id is 4 bytes, matching Size.
            w.Write(m_uEventId);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The event id is read after the base fields.
            m_uEventId = r.ReadUInt32();
        }
    }
    #endregion

    #region OIP_SetSubscriptionEvents
    /// <summary>
    /// Class defines the command to (un)subscribe for a certain diagnostic event group.
    /// </summary>
    [ClassId(0x44701b)]
    public class OIP_SetSubscriptionEvents : OpenInterfaceCommandMessage
    {   //0x44701b
        /// <summary>
        /// The zero enum value is what a parameterless instance sends.
        /// </summary>
        private TOIDiagEventGroup m_diagEventGroup;
        /// <summary name="DiagEventGroup" returns="The event group to subscribe to"/>
        public TOIDiagEventGroup DiagEventGroup
        { get { return m_diagEventGroup; } }

        /// <summary>
        /// Unlike the other subscription messages this defaults to false, so a parameterless
        /// instance sends an unsubscribe.
        /// </summary>
        private bool m_bSubscription;
        /// <summary name="Subscription" returns="True if a subscription is requested"/>
        public bool Subscription
        { get { return m_bSubscription; } }

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + 1; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetSubscriptionEvents() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="group">The event group to subscribe to</param>
        /// <param name="bSubscribe">subscription state</param>
        public OIP_SetSubscriptionEvents(TOIDiagEventGroup group, bool bSubscribe)
        {
            m_diagEventGroup = group;
            m_bSubscription = bSubscribe;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The group is a 4-byte int, then a 1-byte flag, giving the 4 + 1 in Size.
            w.Write((int)m_diagEventGroup);
            w.Write(m_bSubscription);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Any int is accepted as the group, including values with no named member.
            m_diagEventGroup = (TOIDiagEventGroup)r.ReadInt32();
            m_bSubscription = r.ReadBoolean();
        }
    }
    #endregion

    #region OIP_KeepAlive
    /// <summary>
    /// Class defines the command to perform a keep-alive exchange
    /// </summary>
    [ClassId(0x447027)]
    public class OIP_KeepAlive : OpenInterfaceCommandMessage
    {   //0x447027
    }
    #endregion

    #region OIP_StartCreatedCall
    /// <summary>
    /// Class defines the command class to start an already created call.
    /// </summary>
    [ClassId(0x447029)]
    public class OIP_StartCreatedCall : OpenInterfaceCommandMessage
    {   //0x447029
        #region Attributes
        /// <summary>Holds the call's id</summary>
        private uint m_callId = 0xFFFFFFFF;

        /// <summary name="CallId" returns="Identification number of the call">
        public uint CallId
        { get { return m_callId; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_StartCreatedCall() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callid">Unique call id created by the API</param>
        public OIP_StartCreatedCall(uint callid)
        {
            // The id is stored as given; the parameterless form sends all bits set.
            m_callId = callid;
        }
        #endregion

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4; } }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The call id is 4 bytes, matching Size.
            w.Write(m_callId);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The call id is read after the base fields.
            m_callId = r.ReadUInt32();
        }
    }
    #endregion

    #region OIP_GetZoneNames
    /// <summary>
    /// Class defines the command to get the list with all zone names
    /// </summary>
    [ClassId(0x44702a)]
    public class OIP_GetZoneNames : OpenInterfaceCommandMessage
    {
        /// <summary name="ZoneGroupName" returns="Name of ZoneGroup">
        public string ZoneGroupName
        { get { return m_sZoneGroupName; } }
        /// <summary>
        /// An empty group name is sent when none is given.
        /// </summary>
        private string m_sZoneGroupName = string.Empty;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sZoneGroupName); } }

        /// <summary>
        /// This is the parameterless form that reflection uses to create incoming messages.
        /// </summary>
        public OIP_GetZoneNames()
        {
            m_sZoneGroupName = string.Empty;
        }
        /// <summary>
        /// A null name makes string.Copy throw.
        /// </summary>
        public OIP_GetZoneNames(string zonegroupname)
        {
            m_sZoneGroupName = string.Copy(zonegroupname);
        }


        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Size counts 4 for the prefix plus the name's UTF-8 bytes.
            OpenInterfaceMessage.WriteString(w, m_sZoneGroupName);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The name is read after the base fields.
            m_sZoneGroupName = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_GetAvailableZoneGroups
    /// <summary>
    /// Class defines the command to get the list with all zone group names
    /// </summary>
    [ClassId(0x44702b)]
    public class OIP_GetZoneGroupNames : OpenInterfaceCommandMessage
    {
    }
    #endregion

    #region OIP_GetMessageNames
    /// <summary>
    /// Class defines the command to get the list with all message names
    /// </summary>
    [ClassId(0x44702c)]
    public class OIP_GetMessageNames : OpenInterfaceCommandMessage
    {
    }
    #endregion

    #region OIP_GetChimeNames

    /// <summary>
    /// Class defines the command to get the list with all chime names
    /// </summary>
    [ClassId(0x44702d)]
    public class OIP_GetChimeNames : OpenInterfaceCommandMessage
    {
    }
    #endregion

    #region OIP_GetAudioInputNames
    /// <summary>
    /// Class defines the command to get the list of Audio inputs
    /// </summary>
    [ClassId(0x44702e)]
    public class OIP_GetAudioInputNames : OpenInterfaceCommandMessage
    {
    }

    #endregion

    #region OIP_GetBgmChannelNames
    /// <summary>
    /// Class defines the command to get the list of BGM channels
    /// </summary>
    [ClassId(0x44702f)]
    public class OIP_GetBgmChannelNames : OpenInterfaceCommandMessage
    {
    }

    #endregion

    #region OIP_GetConfigId
    /// <summary>
    /// Class defines the command to get the current configuration id.
    /// </summary>
    [ClassId(0x447030)]
    public class OIP_GetConfigId : OpenInterfaceCommandMessage
    {
    }

    #endregion

    #region OIP_SetSubscriptionBgmVolume
    /// <summary>
    /// Class defines the command to (un)subscribe to a certain PRAESENSA BGM volume
    /// </summary>
    [ClassId(0x447031)]
    public class OIP_SetSubscriptionBgmVolume : OpenInterfaceCommandMessage
    {   
        /// <summary name="Resources" returns="The BGM Resource to subscribe to"/>
        public string Resources
        { get { return m_sResources; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sResources = string.Empty;

        /// <summary name="Subscription" returns="True if a subscription is requested"/>
        public bool Subscription
        { get { return m_bSubscription; } }
        /// <summary>
        /// Subscribing is the default.
        /// </summary>
        private bool m_bSubscription = true;

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_SetSubscriptionBgmVolume() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bSub">Subscription state</param>
        /// <param name="sRes">The BGM routing channel</param>
        public OIP_SetSubscriptionBgmVolume(string sRes, bool bSub)
        {
            // Unlike the other constructors this stores the reference without copying, so a null
            // here only fails later in Size or Marshal.
            m_sResources = sRes;
            // The flag is stored as given.
            m_bSubscription = bSub;
        }

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sResources) + 1; } }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            OpenInterfaceMessage.WriteString(w, m_sResources);
            // The string then the 1-byte flag, matching 4 + UTF-8 bytes + 1 in Size.
            w.Write(m_bSubscription);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_sResources = OpenInterfaceMessage.ReadString(r);
            // Fields are read in the order Marshal wrote them.
            m_bSubscription = r.ReadBoolean();
        }
    }
    #endregion

    #region OIP_IncrementBgmChannelVolume
    /// <summary>
    /// Class defines the command to increment the BGM channel volume
    /// </summary>
    [ClassId(0x447035)]
    public class OIP_IncrementBgmChannelVolume : OpenInterfaceCommandMessage
    {   //0x447035
        /// <summary name="Channel" returns="The BGM channel to increment"/>
        public string Channel
        { get { return m_sChannel; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sChannel = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_IncrementBgmChannelVolume() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel">The BGM channel</param>
        public OIP_IncrementBgmChannelVolume(string channel)
        {
            // Stored without a copy; a null only surfaces later in Size or Marshal.
            m_sChannel = channel;
        }

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sChannel); } }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Size counts the 4-byte prefix plus the UTF-8 bytes written here.
            OpenInterfaceMessage.WriteString(w, m_sChannel);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The channel is read after the base fields.
            m_sChannel = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_DecrementBgmChannelVolume
    /// <summary>
    /// Class defines the command to decrement the BGM channel volume
    /// </summary>
    [ClassId(0x447036)]
    public class OIP_DecrementBgmChannelVolume : OpenInterfaceCommandMessage
    {   //0x447036
        /// <summary name="Channel" returns="The BGM channel to decrement"/>
        public string Channel
        { get { return m_sChannel; } }
        /// <summary>
        /// The empty default keeps an unset instance serialisable.
        /// </summary>
        private string m_sChannel = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public OIP_DecrementBgmChannelVolume() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="channel">The BGM channel</param>
        public OIP_DecrementBgmChannelVolume(string channel)
        {
            // Stored without a copy; a null only surfaces later in Size or Marshal.
            m_sChannel = channel;
        }

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + OpenInterfaceMessage.StringLength(m_sChannel); } }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Size counts the 4-byte prefix plus the UTF-8 bytes written here.
            OpenInterfaceMessage.WriteString(w, m_sChannel);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The channel is read after the base fields.
            m_sChannel = OpenInterfaceMessage.ReadString(r);
        }
    }
    #endregion

    #region OIP_CancelAll
    /// <summary>
    /// Class defines the command to cancel all messages and chimes
    /// </summary>
    [ClassId(0x447038)]
    public class OIP_CancelAll : OpenInterfaceCommandMessage
    {   //0x447038
    }
    #endregion

    #region OIP_CancelLast
    /// <summary>
    /// Class defines the command to cancel last message and chimes
    /// </summary>
    [ClassId(0x447039)]
    public class OIP_CancelLast : OpenInterfaceCommandMessage
    {   //0x447039
    }
    #endregion
}
