namespace Ixdalin.Omneo.MelriRia.Business.Helpers
{
    /// <summary>
    /// Enumeration for commands used in gui 
    /// </summary>
    public enum CommandsEnum
    {
        CreateSourceFlow,
        CreateSinkFlow,
        ModifySourceFlow,
        ModifySinkFlow,
        DeleteTxFlow,
        DeleteRxFlow,
        CreateLocalFlow,
        DeleteLocalFlow,
        /// <summary>
        /// Used to delete flow containers without direct IP-Flows
        /// </summary>
        DeleteLabelBased,
        /// <summary>
        /// Last member; inserting members before it changes the numeric values of the ones that
        /// follow.
        /// </summary>
        Unknown
    }

    /// <summary>
    /// Determines whether unicast or multicast is used
    /// </summary>
    public enum UnicastMulticastEnum
    {
        /// <summary>
        /// Values are persisted in the user settings XML, so renaming a member breaks reading files
        /// saved with the old name.
        /// </summary>
        UNICAST,
        MULTICAST
    }

}
