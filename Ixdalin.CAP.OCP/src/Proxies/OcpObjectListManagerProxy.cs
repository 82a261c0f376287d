using Ixdalin.CAP.OCP.Data;

namespace Ixdalin.CAP.OCP.Proxies
{
  /// <summary>
  /// A proxy for the OCP object List manager, used to query an OCP Application for a list of supported objects.
  /// </summary>
  public partial class OcpObjectListManagerProxy : OcpManagerProxy
  {
    #region Properties

    /// <summary>
    /// Gets the <see cref="OcpONo">object number</see> of this object.
    /// </summary>
    public new static OcpONo ObjectNumber
    {
      // Hides the base static member; code holding an OcpManagerProxy reference sees the base
      // value instead.
      get { return OcpONo.OCP_PRIMARY_OBJECTS_OBJECT_LIST_MANAGER; }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Both branches only forward to the base, so disposal behaves the same as in the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if( disposing )
      {
        try
        {
        }
        finally
        {
          // Dispose managed
          base.Dispose(disposing);
        }
      }
      else
      {
        try
        {
        }
        finally
        {
          // Dispose unmanaged
          base.Dispose(disposing);
        }
      }
    }

#endregion
  }
}
