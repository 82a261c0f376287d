namespace Ixdalin.PRAESENSA.OpenInterface
{
    using System.IO;

    // The responses to the commands that OpenInterfaceNetClient sends, and the event notification.
    // Their class ids are this library's own choice: a response has the id of its command with
    // 0x1000 added, a notification lies in 0x4490xx.

    #region OIP_LoginResponse
    /// <summary>
    /// Class defines the response to OIP_Login. ERROR_INVALID_PARAMETERS means a wrong user name or password.
    /// </summary>
    [ClassId(0x448002)]
    public class OIP_LoginResponse : OpenInterfaceResponseMessage
    {   //0x448002
        public OIP_LoginResponse() { }
        public OIP_LoginResponse(OI_ERROR responseError) : base(responseError) { }
    }
    #endregion

    #region OIP_AckAllFaultsResponse
    /// <summary>
    /// Class defines the response to OIP_AckAllFaults.
    /// </summary>
    [ClassId(0x448008)]
    public class OIP_AckAllFaultsResponse : OpenInterfaceResponseMessage
    {   //0x448008
        public OIP_AckAllFaultsResponse() { }
        public OIP_AckAllFaultsResponse(OI_ERROR responseError) : base(responseError) { }
    }
    #endregion

    #region OIP_ResetAllFaultsResponse
    /// <summary>
    /// Class defines the response to OIP_ResetAllFaults.
    /// </summary>
    [ClassId(0x448009)]
    public class OIP_ResetAllFaultsResponse : OpenInterfaceResponseMessage
    {   //0x448009
        public OIP_ResetAllFaultsResponse() { }
        public OIP_ResetAllFaultsResponse(OI_ERROR responseError) : base(responseError) { }
    }
    #endregion

    #region OIP_SetSubscriptionEventsResponse
    /// <summary>
    /// Class defines the response to OIP_SetSubscriptionEvents.
    /// </summary>
    [ClassId(0x44801b)]
    public class OIP_SetSubscriptionEventsResponse : OpenInterfaceResponseMessage
    {   //0x44801b
        public OIP_SetSubscriptionEventsResponse() { }
        public OIP_SetSubscriptionEventsResponse(OI_ERROR responseError) : base(responseError) { }
    }
    #endregion

    #region OIP_DiagEventNotification
    /// <summary>
    /// Class defines the notification of a diagnostic event of a subscribed group: the action,
    /// then the event itself as [class id][size][fields].
    /// </summary>
    [ClassId(0x449001)]
    public class OIP_DiagEventNotification : OpenInterfaceNotifyMessage
    {   //0x449001
        private TOIActionType m_actionType;
        /// <summary name="ActionType" returns="What happened to the event"/>
        public TOIActionType ActionType
        { get { return m_actionType; } }

        private DiagEvent m_diagEvent;
        /// <summary name="Event" returns="The diagnostic event"/>
        public DiagEvent Event
        { get { return m_diagEvent; } }

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4 + m_diagEvent.Size; } }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_actionType = (TOIActionType)r.ReadUInt32();
            // The event is nested like an originator: its class id and size come first.
            m_diagEvent = OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r) as DiagEvent;
        }
    }
    #endregion
}
