using System.Runtime.InteropServices;

using Ixdalin.CAP.OCP.Data;


namespace Ixdalin.CAP.OCP.Proxies
{
  /// <summary>
  /// A proxy class for the native OCP SubscriptionManager
  /// </summary>
  public partial class OcpSubscriptionManagerProxy : OcpManagerProxy
  {
    #region Properties

    /// <summary>
    /// Gets the <see cref="OcpONo">object number</see> of this object.
    /// </summary>
    public new static OcpONo ObjectNumber
    {
      // Hides the base static ObjectNumber; the value depends on the static type used at the call
      // site.
      get { return OcpONo.OCP_PRIMARY_OBJECTS_SUBSCRIPTION_MANAGER; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Adds a subscription to the specified values.
    /// </summary>
    /// <param name="subscription">The subscription that should be added.</param>
    /// <returns>OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was added successfully, and also that the value was sent at least once.  All subsequent change subscription updates will also arrive according to the policy.</returns>
    public unsafe OcpStatus AddSubscription( OcpSubscription subscription )
    {
      // The subscription object is marshalled to native code together with the session id of this
      // proxy.
      OcpStatus _result = (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_AddSubscription( SessionID, subscription );
      // Keeps the subscription reachable until the native call has returned, so it cannot be
      // collected or finalized while native code still uses it.
      System.GC.KeepAlive( subscription );
      return _result;
    }

    /// <summary>
    /// Finishes the async call of <see cref="AddSubscription" />.
    /// </summary>
    /// <param name="handle">Pointer to object used for async call.</param>
    /// <returns>
    /// OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was
    /// added successfully, and also that the value was sent at least once.  All subsequent change subscription
    /// updates will also arrive according to the policy.
    /// </returns>
    public OcpStatus EndAddSubscription( uint handle )
    {
      // Finishes an earlier asynchronous add; the status means the same as for the synchronous
      // add.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_EndAddSubscription( handle );
    }

    /// <summary>
    /// Removes a subscription from the property specified by the subscription parameter.
    /// </summary>
    /// <param name="subscription">The subscription that should be removed.</param>
    /// <returns>
    /// OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was
    /// successfully removed.
    ///</returns>
    public unsafe OcpStatus RemoveSubscription( OcpSubscription subscription )
    {
      // The subscription must describe the same property and policy that were added, or native
      // code has nothing to match it against.
      OcpStatus _result = (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_RemoveSubscription( SessionID, subscription );
      // Same lifetime guard as in AddSubscription, keeping the object alive across the native
      // call.
      System.GC.KeepAlive( subscription );
      return _result;
    }

    /// <summary>
    /// Finishes the async call of <see cref="RemoveSubscription" />.
    /// </summary>
    /// <param name="handle">Pointer to object used for async call.</param>
    /// <returns>
    /// OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was
    /// successfully removed.
    ///</returns>
    public OcpStatus EndRemoveSubscription( uint handle )
    {
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_EndRemoveSubscription( handle );
    }

    /// <summary>
    /// Creates a new periodic subscription for single property.
    /// </summary>
    /// <param name="subscription">The periodic subscription that should be added.</param>
    /// <returns>OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was added successfully, and also that the value was sent at least once.  All subsequent periodic subscription updates will also arrive according to the policy.</returns>
    public unsafe OcpStatus AddPeriodicSubscription( OcpPeriodicSubscription subscription )
    {
      // Goes to the single-property native entry point, so each call covers exactly one property.
      OcpStatus _result = (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_AddPeriodicSubscriptionSingle( SessionID, subscription );
      // Keeps the periodic subscription alive until the native call has returned.
      System.GC.KeepAlive( subscription );
      return _result;
    }

    /// <summary>
    /// Finishes the async call of <see cref="AddPeriodicSubscription" />.
    /// </summary>
    /// <param name="handle">Pointer to object used for async call.</param>
    /// <returns>
    /// OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was
    /// added successfully, and also that the value was sent at least once.  All subsequent change subscription
    /// updates will also arrive according to the policy.
    /// </returns>
    public OcpStatus EndAddPeriodicSubscription( uint handle )
    {
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_EndAddPeriodicSubscription( handle );
    }

    /// <summary>
    /// Removes a periodic subscription of a single property
    /// </summary>
    /// <param name="subscription">The periodic subscription that should be removed.</param>
    /// <returns>OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was removed successfully.  No future updates will be received on this subscription.</returns>
    public unsafe OcpStatus RemovePeriodicSubscription( OcpPeriodicSubscription subscription )
    {
      // Removal uses the single-property entry point, matching how AddPeriodicSubscription added
      // it.
      OcpStatus _result = (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_RemovePeriodicSubscriptionSingle( SessionID, subscription );
      // Prevents early collection of the subscription while the native removal is running.
      System.GC.KeepAlive( subscription );
      return _result;
    }

    /// <summary>
    /// Finishes the async call of <see cref="RemovePeriodicSubscription" />.
    /// </summary>
    /// <param name="handle">Pointer to object used for async call.</param>
    /// <returns>
    /// OCP_STATUS_OK if the method completed normally.  In this special case, it means the subscription was
    /// removed successfully.
    /// </returns>
    public OcpStatus EndRemovePeriodicSubscription( uint handle )
    {
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_SubscriptionManager_EndRemovePeriodicSubscription( handle );
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Only forwards to the base in both paths, because this proxy holds no resources of its own.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        try
        {
        }
        finally
        {
          // Dispose managed
          base.Dispose( disposing );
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
          base.Dispose( disposing );
        }
      }
    }

    #endregion
  }
}
