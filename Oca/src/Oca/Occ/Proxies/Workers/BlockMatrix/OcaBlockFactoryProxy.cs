using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Workers.BlockMatrix.Events;
using Oca.Occ.Proxies.Workers.Events;
namespace Oca.Occ.Proxies.Workers.BlockMatrix
{
   /// <summary>
   /// BlockFactory proxy
   /// </summary>
   public partial class OcaBlockFactoryProxy : OcaWorkerProxy
   {
      /// <summary>
      /// Class constructor
      /// </summary>
      /// <param name="sessionID">The session identification</param>
      /// <param name="targetONo">The object number of the proxy's targeted remote object</param>
      public OcaBlockFactoryProxy (OcaSessionID sessionID, OcaONo targetONo) : base (sessionID, targetONo)
      {
      }

      /// <summary>
      /// Undefines a previously defined BlockFactory proto port
      /// </summary>
      /// <param name="protoPortID">The identification of the proto port</param>
      /// <returns>Method status</returns>
      public unsafe DataTypes.Framework.OcaStatus UndefineProtoPort (OcaProtoPortID protoPortID)
      {
         // Casting to object forces a reference test, so an overloaded == on OcaProtoPortID is not
         // used. Null must be rejected here before it is turned into a native pointer.
         if ((object)protoPortID == null)
            throw new ArgumentNullException ("protoPortID");

         OcaONo targetONo = TargetONo;
         // The pointer comes from protoPortID, so that object must stay reachable for as long as
         // the native call uses it.
         OcaStatus result = (OcaStatus)global::OcaNative.NativeMethods.OcaBlockFactoryProxy_UndefineProtoPort ((UInt16)SessionID, (UInt32)targetONo, (global::OcaNative.OcaProtoPortIDStruct*)protoPortID);
         // GC.KeepAlive holds protoPortID reachable until the native call has returned. Without
         // it, the collector could reclaim the object during the call, since nothing reads it
         // after the conversion.
         GC.KeepAlive (protoPortID);
         return (DataTypes.Framework.OcaStatus) result;
      }

      /// <summary>
      /// Get the result of the asynchronous method UndefineProtoPort. This method must be called in response to the OnRequestComplete event.
      /// </summary>
      /// <param name="handle">Method call identification returned by event handler</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus EndUndefineProtoPort (OcaUint32 handle)
      {
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaBlockFactoryProxy_EndUndefineProtoPort ((UInt16)SessionID, (UInt32)handle);
      }

      /// <summary>
      /// Removes a previously defined object from the BlockFactory proto member list
      /// </summary>
      /// <param name="protoObjectNumber">The object number of the object definition to be removed.</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus UndefineProtoMember (OcaProtoONo protoObjectNumber)
      {
         OcaONo targetONo = TargetONo;
         // The proto object number goes to the native call as a plain 32-bit value, so no pointer
         // into a managed object is involved.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaBlockFactoryProxy_UndefineProtoMember ((UInt16)SessionID, (UInt32)targetONo, (UInt32)protoObjectNumber);
      }

      /// <summary>
      /// Get the result of the asynchronous method UndefineProtoMember. This method must be called in response to the OnRequestComplete event.
      /// </summary>
      /// <param name="handle">Method call identification returned by event handler</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus EndUndefineProtoMember (OcaUint32 handle)
      {
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaBlockFactoryProxy_EndUndefineProtoMember ((UInt16)SessionID, (UInt32)handle);
      }

      /// <summary>
      /// Undefines a proto signal path
      /// </summary>
      /// <param name="idx">Block factory signalpath id</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus UndefineProtoSignalPath (OcaUint16 idx)
      {
         OcaONo targetONo = TargetONo;
         // idx has the same OcaUint16 type as the keys of the ProtoSignalPaths dictionary
         // delivered by the block factory event handler.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaBlockFactoryProxy_UndefineProtoSignalPath ((UInt16)SessionID, (UInt32)targetONo, (UInt16)idx);
      }

      /// <summary>
      /// Get the result of the asynchronous method UndefineProtoSignalPath. This method must be called in response to the OnRequestComplete event.
      /// </summary>
      /// <param name="handle">Method call identification returned by event handler</param>
      /// <returns>Method status</returns>
      public DataTypes.Framework.OcaStatus EndUndefineProtoSignalPath (OcaUint32 handle)
      {
         // Only the session and handle reach the native call, so the handle alone identifies the
         // pending call in that session.
         return (DataTypes.Framework.OcaStatus) global::OcaNative.NativeMethods.OcaBlockFactoryProxy_EndUndefineProtoSignalPath ((UInt16)SessionID, (UInt32)handle);
      }

   }
}
