using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca;

namespace Oca.Occ.Proxies.Managers
{
  /// <summary>
  /// Every command is sent on this proxy's SessionID, narrowed to UInt16 for the native call.
  /// </summary>
  public partial class OcaSubscriptionManagerProxy : OcaManagerProxy
  {
  #region CommandDefinitions
    #region EndAddSubscription
    ///<summary>
    ///  End a add subscription subscription.
    ///  <para>Called after receiving the confirmation of the Add subscription</para>
    ///</summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndAddSubscription(OcaUint32 handle)
    {
      // The handle identifies the pending add whose confirmation has arrived.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_EndAddSubscription((UInt16)this.SessionID, (UInt32)handle);
    }
    #endregion EndAddSubscription
    #region RemoveSubscription

    ///<summary>
    ///  Remove a subscription.
    ///  <para>A subscriber shall remove its method description object from the object given as ONo argument</para>
    ///</summary>
    ///<param name="ocaEvent">Event</param>
    ///<param name="subscriber">Method</param>
    ///
    #endregion RemoveSubscription
    public unsafe Oca.Occ.DataTypes.Framework.OcaStatus RemoveSubscription( Oca.Occ.DataTypes.EventSubscription.OcaEvent ocaEvent, Oca.Occ.DataTypes.EventSubscription.OcaMethod subscriber)
    {
      // Both checks must come before op_Implicit, which dereferences the argument.
      if (null == (object)ocaEvent) throw new System.ArgumentNullException("ocaEvent");
      if (null == (object)subscriber) throw new System.ArgumentNullException("subscriber");
      Oca.Occ.DataTypes.Framework.OcaStatus retVal = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_RemoveSubscription((UInt16)this.SessionID, ocaEvent.op_Implicit(), subscriber.op_Implicit());
      // Keeps the wrappers reachable until the native call returns, so their finalizers cannot
      // release native objects the call is still using.
      GC.KeepAlive( ocaEvent);
      GC.KeepAlive( subscriber);
      return retVal;
    }

    #region EndRemoveSubscription
    ///<summary>
    ///  End a remove subscription subscription.
    ///  <para>Called after receiving the confirmation of the Remove subscription </para>
    ///</summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndRemoveSubscription(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_EndAddSubscription((UInt16)this.SessionID, (UInt32)handle);
    }
    #endregion EndRemoveSubscription

    #region DisableNotifications

    ///<summary>
    ///  DisableNotifications.
    ///  <para>The target device shall undertake all actions to disable the sending of notifications to the subscriber
    ///  that called <c>DisableNotifications</c> .</para>
    ///</summary>
    ///  

    #endregion DisableNotifications
    public Oca.Occ.DataTypes.Framework.OcaStatus DisableNotifications()
    {
      // Takes no event or subscriber, so it applies to the whole session.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_DisableNotifications((UInt16)this.SessionID);
    }

    #region EndDisableNotifications
    ///<summary>
    ///  End a DisableSubscription subscription.
    ///  <para>Called after receiving the confirmation of the DisableSubscription
    ///  </para>
    ///</summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndDisableNotifications(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_EndDisableNotifications((UInt16)this.SessionID, (UInt32)handle);
    }
    #endregion EndDisableNotifications


    #region ReEnableNotifications
    ///<summary>
    ///  ReEnableNotifications.
    ///  <para>The target device shall undertake all actions to reenable the sending of notifications to the subscriber
    ///  that called <c>ReEnableNotifications</c> .</para>
    ///</summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus ReEnableNotifications()
    {
      // Takes no event or subscriber, so it applies to the whole session.
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_ReEnableNotifications((UInt16)this.SessionID);
    }

    ///<summary>
    ///  End a Reenable subscription.
    ///  <para>Called after receiving the confirmation of the ReEnableSubscription
    ///  </para>
    ///</summary>
    public Oca.Occ.DataTypes.Framework.OcaStatus EndReEnableNotifications(OcaUint32 handle)
    {
      return (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.OcaSubscriptionManagerProxy_EndReEnableNotifications((UInt16)this.SessionID, (UInt32)handle);
    }
    #endregion ReEnableNotifications
  #endregion CommandDefinitions
  }
}
