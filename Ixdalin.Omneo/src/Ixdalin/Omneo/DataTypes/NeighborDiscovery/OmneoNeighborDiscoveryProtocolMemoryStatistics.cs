/*
 * Wraps a 48-byte native neighbor discovery memory statistics record held in unmanaged memory and
 * exposes its eighteen values as read-only properties: nine for the client side and nine for the
 * server side. Both constructors follow the same path: allocate an unmanaged block, fill it with
 * the native Construct routine, then keep the result in m_native. GetObjectData writes the same
 * eighteen named values that the deserialization constructor reads, so keys and types in the two
 * places must stay identical. Equals and the == operator defer to the native record's own Equals,
 * while GetHashCode XORs the hashes of all eighteen properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Runtime.Serialization;
using Ixdalin.Omneo.DataTypes.NeighborDiscovery;

namespace Ixdalin.Omneo.DataTypes.NeighborDiscovery {
[System.Serializable]
public sealed partial class OmneoNeighborDiscoveryProtocolMemoryStatistics : System.Runtime.Serialization.ISerializable
{
/// <summary>
/// Rebuilds an instance from serialized data by reading each value by name and passing all of them
/// to the native Construct routine in one call.
/// </summary>
protected OmneoNeighborDiscoveryProtocolMemoryStatistics(
    System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context)
    : base()
{
    unsafe
    { 
    // m_native is cleared before anything is read, so if a GetValue call below throws because a
    // name is missing, no unmanaged memory has been allocated yet.
    m_native = null;

    // Each name must match a key written by GetObjectData; the client group is read first, then
    // the server group, in the same order Construct takes its arguments.
    Oca.Occ.DataTypes.OcaUint16 nrSmallBlocksClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrSmallBlocksClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestSmallBlockClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestSmallBlockClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 nrMediumBlocksClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrMediumBlocksClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestMediumBlockClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestMediumBlockClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 nrLargeBlocksClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrLargeBlocksClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestLargeBlockClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestLargeBlockClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 nrBigBlocksClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrBigBlocksClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestBigBlockClient = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestBigBlockClient", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaBoolean allocatedDynamicallyClient = (Oca.Occ.DataTypes.OcaBoolean)info.GetValue("AllocatedDynamicallyClient", typeof(Oca.Occ.DataTypes.OcaBoolean));
    Oca.Occ.DataTypes.OcaUint16 nrSmallBlocksServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrSmallBlocksServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestSmallBlockServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestSmallBlockServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 nrMediumBlocksServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrMediumBlocksServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestMediumBlockServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestMediumBlockServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 nrLargeBlocksServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrLargeBlocksServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestLargeBlockServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestLargeBlockServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 nrBigBlocksServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("NrBigBlocksServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaUint16 highestBigBlockServer = (Oca.Occ.DataTypes.OcaUint16)info.GetValue("HighestBigBlockServer", typeof(Oca.Occ.DataTypes.OcaUint16));
    Oca.Occ.DataTypes.OcaBoolean allocatedDynamicallyServer = (Oca.Occ.DataTypes.OcaBoolean)info.GetValue("AllocatedDynamicallyServer", typeof(Oca.Occ.DataTypes.OcaBoolean));

    // Allocate a new native instance
    global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* target = (global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics*)System.Runtime.InteropServices.Marshal.AllocHGlobal(new System.IntPtr(48)).ToPointer();
    global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* constructed;
    // allocated becomes true only after Construct returns, so the finally block frees the
    // unmanaged block exactly when construction threw and nothing would otherwise own it.
    bool allocated = false;

    try
    {
        // A null target gives a null constructed pointer without calling Construct; the wrapper
        // values are converted to the ushort and bool arguments Construct expects.
        constructed = (target != null) ? global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics.Construct(target, (ushort)nrSmallBlocksClient, (ushort)highestSmallBlockClient, (ushort)nrMediumBlocksClient, (ushort)highestMediumBlockClient, (ushort)nrLargeBlocksClient, (ushort)highestLargeBlockClient, (ushort)nrBigBlocksClient, (ushort)highestBigBlockClient, (bool)allocatedDynamicallyClient, (ushort)nrSmallBlocksServer, (ushort)highestSmallBlockServer, (ushort)nrMediumBlocksServer, (ushort)highestMediumBlockServer, (ushort)nrLargeBlocksServer, (ushort)highestLargeBlockServer, (ushort)nrBigBlocksServer, (ushort)highestBigBlockServer, (bool)allocatedDynamicallyServer) : null;
        allocated = true;
    }
    finally
    {
        if (!allocated)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(target));
        }
    }
    // From here this object owns the block, and the success path never frees it.
    m_native = constructed;
    }
    // Keeps this object reachable until the constructor finishes, so nothing tied to its
    // collection can touch m_native while it is still being set up.
    GC.KeepAlive(this);
}

/// <summary>
/// Gives the new object its own unmanaged block, filled by the Construct overload that takes
/// source's native pointer; a null source throws ArgumentNullException before any allocation.
/// </summary>
public OmneoNeighborDiscoveryProtocolMemoryStatistics( OmneoNeighborDiscoveryProtocolMemoryStatistics source)
    : base()
{
    unsafe
    { 
    m_native = null;
    if (null == (object)source) {
        throw new System.ArgumentNullException("source");
    }
    
    // Allocate a new native instance
    global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* target = (global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics*)System.Runtime.InteropServices.Marshal.AllocHGlobal(new System.IntPtr(48)).ToPointer();
    global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* constructed;
    bool allocated = false;

    try
    {
        // source.m_native is read here, so source must hold a valid record when it is passed in.
        constructed = (target != null) ? global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics.Construct(target, source.m_native) : null;
        allocated = true;
    }
    finally
    {
        if (!allocated)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(target));
        }
    }
    m_native = constructed;
    }
    // source is kept alive as well, because its native pointer was used during Construct.
    GC.KeepAlive(source);
    GC.KeepAlive(this);
}

/// <summary>
/// Each getter reads one field straight from the native record, so it returns the record's value at
/// the time of the call; m_native must be non-null.
/// </summary>
public Oca.Occ.DataTypes.OcaUint16 NrSmallBlocksClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_small_blocks_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestSmallBlockClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_small_block_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 NrMediumBlocksClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_medium_blocks_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestMediumBlockClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_medium_block_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 NrLargeBlocksClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_large_blocks_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestLargeBlockClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_large_block_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 NrBigBlocksClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_big_blocks_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestBigBlockClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_big_block_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaBoolean AllocatedDynamicallyClient {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaBoolean returnObject = m_native->m_allocated_dynamically_client;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
/// <summary>
/// The server-side getters mirror the client-side ones above, reading the corresponding _server
/// fields.
/// </summary>
public Oca.Occ.DataTypes.OcaUint16 NrSmallBlocksServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_small_blocks_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestSmallBlockServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_small_block_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 NrMediumBlocksServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_medium_blocks_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestMediumBlockServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_medium_block_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 NrLargeBlocksServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_large_blocks_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestLargeBlockServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_large_block_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 NrBigBlocksServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_number_of_big_blocks_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaUint16 HighestBigBlockServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaUint16 returnObject = m_native->m_highest_big_block_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
public Oca.Occ.DataTypes.OcaBoolean AllocatedDynamicallyServer {
    get {
unsafe
{
        Oca.Occ.DataTypes.OcaBoolean returnObject = m_native->m_allocated_dynamically_server;
        GC.KeepAlive(this);
        return returnObject;
}
    }
}
/// <summary>
/// Returns false for null or any other type; otherwise it defers to operator ==, which compares the
/// native records.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
public sealed override bool Equals(object obj)
{
    OmneoNeighborDiscoveryProtocolMemoryStatistics other = obj as OmneoNeighborDiscoveryProtocolMemoryStatistics;
    bool result = null != other;
    if (result) {
        result = this == other;
    }
    return result;
}
public sealed override int GetHashCode()
{
    // Every one of the eighteen properties contributes through XOR, so a change in any single
    // value generally changes the result.
    int result = NrSmallBlocksClient.GetHashCode() ^ HighestSmallBlockClient.GetHashCode() ^ NrMediumBlocksClient.GetHashCode() ^ HighestMediumBlockClient.GetHashCode() ^ NrLargeBlocksClient.GetHashCode() ^ HighestLargeBlockClient.GetHashCode() ^ NrBigBlocksClient.GetHashCode() ^ HighestBigBlockClient.GetHashCode() ^ AllocatedDynamicallyClient.GetHashCode() ^ NrSmallBlocksServer.GetHashCode() ^ HighestSmallBlockServer.GetHashCode() ^ NrMediumBlocksServer.GetHashCode() ^ HighestMediumBlockServer.GetHashCode() ^ NrLargeBlocksServer.GetHashCode() ^ HighestLargeBlockServer.GetHashCode() ^ NrBigBlocksServer.GetHashCode() ^ HighestBigBlockServer.GetHashCode() ^ AllocatedDynamicallyServer.GetHashCode();
    GC.KeepAlive(this);
    return result;
}
/// <summary>
/// Writes all eighteen values under the keys the deserialization constructor reads; a null info
/// writes nothing and raises no error.
/// </summary>
[System.Security.SecurityCritical]
public void GetObjectData(
    System.Runtime.Serialization.SerializationInfo info,
    System.Runtime.Serialization.StreamingContext context)
{
    unsafe
    { 
    if (null != info) {
        Oca.Occ.DataTypes.OcaUint16 item = NrSmallBlocksClient;
        info.AddValue("NrSmallBlocksClient", item);
        Oca.Occ.DataTypes.OcaUint16 item0 = HighestSmallBlockClient;
        info.AddValue("HighestSmallBlockClient", item0);
        Oca.Occ.DataTypes.OcaUint16 item1 = NrMediumBlocksClient;
        info.AddValue("NrMediumBlocksClient", item1);
        Oca.Occ.DataTypes.OcaUint16 item2 = HighestMediumBlockClient;
        info.AddValue("HighestMediumBlockClient", item2);
        Oca.Occ.DataTypes.OcaUint16 item3 = NrLargeBlocksClient;
        info.AddValue("NrLargeBlocksClient", item3);
        Oca.Occ.DataTypes.OcaUint16 item4 = HighestLargeBlockClient;
        info.AddValue("HighestLargeBlockClient", item4);
        Oca.Occ.DataTypes.OcaUint16 item5 = NrBigBlocksClient;
        info.AddValue("NrBigBlocksClient", item5);
        Oca.Occ.DataTypes.OcaUint16 item6 = HighestBigBlockClient;
        info.AddValue("HighestBigBlockClient", item6);
        Oca.Occ.DataTypes.OcaBoolean item7 = AllocatedDynamicallyClient;
        info.AddValue("AllocatedDynamicallyClient", item7);
        Oca.Occ.DataTypes.OcaUint16 item8 = NrSmallBlocksServer;
        info.AddValue("NrSmallBlocksServer", item8);
        Oca.Occ.DataTypes.OcaUint16 item9 = HighestSmallBlockServer;
        info.AddValue("HighestSmallBlockServer", item9);
        Oca.Occ.DataTypes.OcaUint16 item10 = NrMediumBlocksServer;
        info.AddValue("NrMediumBlocksServer", item10);
        Oca.Occ.DataTypes.OcaUint16 item11 = HighestMediumBlockServer;
        info.AddValue("HighestMediumBlockServer", item11);
        Oca.Occ.DataTypes.OcaUint16 item12 = NrLargeBlocksServer;
        info.AddValue("NrLargeBlocksServer", item12);
        Oca.Occ.DataTypes.OcaUint16 item13 = HighestLargeBlockServer;
        info.AddValue("HighestLargeBlockServer", item13);
        Oca.Occ.DataTypes.OcaUint16 item14 = NrBigBlocksServer;
        info.AddValue("NrBigBlocksServer", item14);
        Oca.Occ.DataTypes.OcaUint16 item15 = HighestBigBlockServer;
        info.AddValue("HighestBigBlockServer", item15);
        Oca.Occ.DataTypes.OcaBoolean item16 = AllocatedDynamicallyServer;
        info.AddValue("AllocatedDynamicallyServer", item16);
    }
    
    }
    GC.KeepAlive(this);
}
/// <summary>
/// Returns the wrapped pointer itself rather than a new record, so the caller works on memory still
/// owned by this object.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
unsafe public global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* op_Implicit()
{
    return m_native;
}
/// <summary>
/// Wraps a native pointer by passing it to a constructor that takes that pointer.
/// </summary>
unsafe public static explicit operator OmneoNeighborDiscoveryProtocolMemoryStatistics( global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* value)
{
    return new OmneoNeighborDiscoveryProtocolMemoryStatistics(value);
}
/// <summary>
/// Two null references are equal, and one null is unequal to any instance. Two instances compare
/// their native records, so distinct objects holding the same values are equal.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
unsafe public static bool operator ==( OmneoNeighborDiscoveryProtocolMemoryStatistics lhs,  OmneoNeighborDiscoveryProtocolMemoryStatistics rhs)
{
    // null has to be handled explicitly for primitive type: Object
    bool result = false;
    if (null != (object)lhs) {
        if (null != (object)rhs) {
            // Both Native pointers are dereferenced, so each instance must hold a non-null record.
            result = lhs.Native->Equals(*(rhs.Native));
        }
    } else {
        result = (null == (object)rhs);
    }
    GC.KeepAlive(lhs);
    GC.KeepAlive(rhs);
    return result;
}
[return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
public static bool operator !=( OmneoNeighborDiscoveryProtocolMemoryStatistics lhs,  OmneoNeighborDiscoveryProtocolMemoryStatistics rhs)
{
    // Defined as the exact negation of ==, including the null cases.
    return !(lhs == rhs);
}
#region Implementation
    
/// <summary>
/// Protected accessor that lets == reach another instance's native record.
/// </summary>
unsafe protected global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* Native
{
    get {
        return m_native;
    }
}
    
[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
protected void Dispose([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool disposing)
{
    if (!disposing) {
        ReleaseNative();
    }
}
    
/// <summary>
/// Points to the unmanaged record allocated by the constructors; it stays null until construction
/// succeeds.
/// </summary>
[System.Security.SecurityCritical]
private unsafe global::OcaNative.OmneoNeighborDiscoveryProtocolMemoryStatistics* m_native;
#endregion
}
}
