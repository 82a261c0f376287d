using System;
using Oca.Occ.DataTypes.Framework;
namespace Oca.Occ.Proxies.Workers.Actuators
{
   /// <summary>
   /// Uint8 actuator proxy
   /// </summary>
   public partial class OcaUint8ActuatorProxy : OcaBasicActuatorProxy
   {
      /// <summary>
      /// Class constructor
      /// </summary>
      /// <param name="sessionID">The session identification</param>
      /// <param name="targetONo">The object number of the proxy's targeted remote object</param>
      public OcaUint8ActuatorProxy (OcaSessionID sessionID, OcaONo targetONo) : base (sessionID, targetONo)
      {
      }

      /// <summary>
      /// Set the value of a Uint8 parameter
      /// </summary>
      /// <param name="setting">New setting value</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus SetSetting (Oca.Occ.DataTypes.OcaUint8 setting)
      {
         OcaONo targetONo = TargetONo;
         // The OcaUint8 is passed as a byte, so the value sent lies in 0 to 255. The native status
         // code is cast straight to OcaStatus.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaUint8ActuatorProxy_SetSetting ((UInt16)SessionID, (UInt32)targetONo, (byte)setting);
      }

      /// <summary>
      /// Get the result of the asynchronous method SetSetting. This method must be called in response to the OnRequestComplete event.
      /// </summary>
      /// <param name="handle">Method call identification returned by event handler</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus EndSetSetting (Oca.Occ.DataTypes.OcaUint32 handle)
      {
         // Only the session and handle reach the native call, so the handle alone identifies the
         // pending call in that session.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaUint8ActuatorProxy_EndSetSetting ((UInt16)SessionID, (UInt32)handle);
      }

   }
}
