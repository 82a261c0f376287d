using System;
using Oca.Occ.DataTypes.Framework;
namespace Oca.Occ.Proxies.Workers.Actuators
{
   /// <summary>
   /// Uint64 actuator proxy
   /// </summary>
   public partial class OcaUint64ActuatorProxy : OcaBasicActuatorProxy
   {
      /// <summary>
      /// Class constructor
      /// </summary>
      /// <param name="sessionID">The session identification</param>
      /// <param name="targetONo">The object number of the proxy's targeted remote object</param>
      public OcaUint64ActuatorProxy (OcaSessionID sessionID, OcaONo targetONo) : base (sessionID, targetONo)
      {
      }

      /// <summary>
      /// Set the value of a Uint64 parameter
      /// </summary>
      /// <param name="setting">New setting value</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus SetSetting (Oca.Occ.DataTypes.OcaUint64 setting)
      {
         OcaONo targetONo = TargetONo;
         // Parameters go to the native call as plain integers. The native status code is cast
         // straight to OcaStatus with no range check.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaUint64ActuatorProxy_SetSetting ((UInt16)SessionID, (UInt32)targetONo, (UInt64)setting);
      }

      /// <summary>
      /// Get the result of the asynchronous method SetSetting. This method must be called in response to the OnRequestComplete event.
      /// </summary>
      /// <param name="handle">Method call identification returned by event handler</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus EndSetSetting (Oca.Occ.DataTypes.OcaUint32 handle)
      {
         // Only the session and handle are passed, not the target object number, so the handle
         // alone identifies the pending call in that session.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaUint64ActuatorProxy_EndSetSetting ((UInt16)SessionID, (UInt32)handle);
      }

   }
}
