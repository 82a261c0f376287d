using System;

namespace Oca.Occ.Proxies.Managers
{
  
  /// <summary>
  /// Managed proxy for OcaLibraryManager.
  /// </summary>
  public partial class OcaLibraryManagerProxy : Oca.Occ.Proxies.Managers.OcaManagerProxy
  {
    /// <summary>
    /// Delete the Library whose Ono is specified.
    /// </summary>
    /// <param name="id"></param>
    /// <returns>Status code</returns>
    public Oca.Occ.DataTypes.Framework.OcaStatus DeleteLibrary(Oca.Occ.DataTypes.Framework.OcaONo id)
    {
      // The session id is narrowed to 16 bits and the native status to one byte before it is
      // mapped to OcaStatus.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.DeleteLibrary((ushort)this.SessionID, (uint)id);
    }
    
    /// <summary>
    /// Delete a Library finish method
    /// </summary>
    /// <param name="handle"> This parameter is a value that was returned from the Begin method</param>
    /// <returns>Result of end method.</returns>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndDeleteLibrary(Oca.Occ.DataTypes.OcaUint32 handle)
    {
      // handle must be the value returned by the matching begin call for this session.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.EndDeleteLibrary((ushort)this.SessionID, (uint)handle);
    }
    
    /// <summary>
    /// Set the CurrentPatch to the Library Volume identified in the proxy method
    /// </summary>
    /// <param name="id">The OcaLibVolIdentifier of the new current patch.</param>
    /// <returns>Status code</returns>
    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetCurrentPatch(Oca.Occ.DataTypes.Library.OcaLibVolIdentifier id)
    {
      // Throws ArgumentNullException here, before the native pointer is taken, instead of failing
      // inside op_Implicit.
      if ((object)id == null)
        throw new global::System.ArgumentNullException("id");
      global::OcaNative.OcaStatus status = global::OcaNative.NativeMethods.SetCurrentPatch((ushort)this.SessionID, id.op_Implicit());
      // id is passed only as a raw pointer, so it must stay reachable until the native call
      // returns.
      global::System.GC.KeepAlive((object)id);
      return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)status;
    }
    
    /// <summary>
    /// SetCurrentPatch finish method
    /// </summary>
    /// <param name="handle">Value returned from SetCurrentPatch begin method.</param>
    /// <returns>Result of SetCurrentPatch.</returns>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndSetCurrentPatch(Oca.Occ.DataTypes.OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)global::OcaNative.NativeMethods.EndSetCurrentPatch((ushort)this.SessionID, (uint)handle);
    }
  }
}
