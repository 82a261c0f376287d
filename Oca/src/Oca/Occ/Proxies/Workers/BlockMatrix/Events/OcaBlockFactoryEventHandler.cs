/*
 * Delivers three kinds of block-factory change notifications to managed subscribers: changes to
 * the proto port list, to the proto member list and to the proto signal path map. Each
 * notification enters through an internal InternalOn method, which forwards to a protected On
 * method. That method casts the session ID, context blob, emitter object number and change type,
 * converts the native collection with a dedicated converter, and wraps everything in a matching
 * EventArgs class. Each args class stores only its collection and passes the remaining values to
 * PropertyChangedEventArgs. The handler exposes its native pointer through Native and runs its own
 * cleanup before the base class's on both dispose paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.BlockMatrix;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Workers.BlockMatrix;
using Oca.Occ.Proxies.Workers.Events;
namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
   /// <summary>
   /// Proto ports has changed on the BlockFactory
   /// </summary>
   public class OcaBlockFactoryProtoPortsChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
   {
      /// <summary>
      /// Kept as a ReadOnlyCollection, so subscribers can read the ports but cannot add or remove
      /// them through this property.
      /// </summary>
      private ReadOnlyCollection<OcaProtoPort> m_protoPorts;
      /// <summary>
      /// Read the new list of block proto ports
      /// </summary>
      public ReadOnlyCollection<OcaProtoPort> ProtoPorts
      {
         get
         {
            return m_protoPorts;
         }
      }

      /// <summary>
      /// Takes the collection as already converted; the constructor stores that reference as it is,
      /// without copying it.
      /// </summary>
      internal OcaBlockFactoryProtoPortsChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaProtoPort> protoPorts, DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType)
      {
         m_protoPorts = protoPorts;
      }
   }

   /// <summary>
   /// Proto members has changed on the BlockFactory
   /// </summary>
   public class OcaBlockFactoryProtoMembersChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
   {
      /// <summary>
      /// Read-only list of the proto member identifications reported by the change; assigned only
      /// in the constructor.
      /// </summary>
      private ReadOnlyCollection<OcaProtoObjectIdentification> m_protoMembers;
      /// <summary>
      /// Read the new list of block proto members
      /// </summary>
      public ReadOnlyCollection<OcaProtoObjectIdentification> ProtoMembers
      {
         get
         {
            return m_protoMembers;
         }
      }

      internal OcaBlockFactoryProtoMembersChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, ReadOnlyCollection<OcaProtoObjectIdentification> protoMembers, DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType)
      {
         m_protoMembers = protoMembers;
      }
   }

   /// <summary>
   /// Proto signal paths has changed on the BlockFactory
   /// </summary>
   public class OcaBlockFactoryProtoSignalPathsChangedEventArgs : Occ.Proxies.Events.PropertyChangedEventArgs
   {
      /// <summary>
      /// Maps each OcaUint16 signal path index to its proto signal path; the same index type is
      /// what UndefineProtoSignalPath on the proxy takes.
      /// </summary>
      private IDictionary<OcaUint16,OcaProtoSignalPath> m_protoSignalPaths;
      /// <summary>
      /// Read the new dictionary of proto signal paths
      /// </summary>
      public IDictionary<OcaUint16,OcaProtoSignalPath> ProtoSignalPaths
      {
         get
         {
            return m_protoSignalPaths;
         }
      }

      /// <summary>
      /// Stores the dictionary reference as given; unlike the two list args, the property type is
      /// IDictionary rather than a read-only wrapper.
      /// </summary>
      internal OcaBlockFactoryProtoSignalPathsChangedEventArgs (OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, OcaONo emitterONo, IDictionary<OcaUint16,OcaProtoSignalPath> protoSignalPaths, DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType)
      {
         m_protoSignalPaths = protoSignalPaths;
      }
   }

   /// <summary>
   /// The event handler for a BlockFactory
   /// </summary>
   public partial class OcaBlockFactoryEventHandler : OcaWorkerEventHandler
   {
      /// <summary>
      /// Set after the first managed dispose so that later managed disposes skip DisposeUnmanaged.
      /// </summary>
      private bool m_bDisposed;
      /// <summary>
      /// Typed pointer to the native block-factory event handler; Native exposes it to the base
      /// class as the root type.
      /// </summary>
      private unsafe global::OcaNative.OcaBlockFactoryProxy.EventHandler* m_native;

      /// <summary>
      /// Block proto ports has changed
      /// </summary>
      public event EventHandler<OcaBlockFactoryProtoPortsChangedEventArgs> ProtoPortsChanged;

      /// <summary>
      /// Runs on the notification's own thread of control: the conversion and every subscriber call
      /// finish before this method returns.
      /// </summary>
      protected unsafe void OnProtoPortsChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockFactoryProxyProtoPortList* protoPorts, global::OcaNative.OcaPropertyChangeType changeType)
      {
         DataTypes.Framework.OcaSessionID managedSessionID = (DataTypes.Framework.OcaSessionID)sessionID;
         Oca.Occ.DataTypes.OcaBlob managedContext = (Oca.Occ.DataTypes.OcaBlob)context;
         DataTypes.Framework.OcaONo managedEmitterONo = (DataTypes.Framework.OcaONo)emitterONo;
         // The pointer cast only reinterprets the proxy-specific port list as the generic
         // NativePortList that NativePortConverter accepts; the converter then builds the managed
         // ReadOnlyCollection.
         ReadOnlyCollection<DataTypes.BlockMatrix.OcaProtoPort> managedProtoPorts = Oca.Occ.DataTypes.NativePortConverter.ConvertNativeToManaged ((global::OcaNative.NativePortList*)protoPorts);
         DataTypes.EventSubscription.OcaPropertyChangeType managedChangeType = (DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
         var eventArgs = new OcaBlockFactoryProtoPortsChangedEventArgs (managedSessionID, managedContext, managedEmitterONo, managedProtoPorts, managedChangeType);
         // The local copy stops a concurrent unsubscribe from nulling the delegate after the check
         // has passed.
         var handler = ProtoPortsChanged;
         if (handler != null)
            handler (this, eventArgs);
      }

      /// <summary>
      /// New block proto members
      /// </summary>
      public event EventHandler<OcaBlockFactoryProtoMembersChangedEventArgs> ProtoMembersChanged;

      /// <summary>
      /// Same flow as OnProtoPortsChanged, but the collection is a list of proto object
      /// identifications.
      /// </summary>
      protected unsafe void OnProtoMembersChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockFactoryProxyProtoObjectIdentificationList* protoMembers, global::OcaNative.OcaPropertyChangeType changeType)
      {
         DataTypes.Framework.OcaSessionID managedSessionID = (DataTypes.Framework.OcaSessionID)sessionID;
         Oca.Occ.DataTypes.OcaBlob managedContext = (Oca.Occ.DataTypes.OcaBlob)context;
         DataTypes.Framework.OcaONo managedEmitterONo = (DataTypes.Framework.OcaONo)emitterONo;
         // The identification list pointer is reinterpreted as NativeObjectIdentificationList
         // before NativeObjectIdentificationConverter turns it into managed objects.
         ReadOnlyCollection<DataTypes.BlockMatrix.OcaProtoObjectIdentification> managedProtoMembers = Oca.Occ.DataTypes.NativeObjectIdentificationConverter.ConvertNativeToManaged ((global::OcaNative.NativeObjectIdentificationList*)protoMembers);
         DataTypes.EventSubscription.OcaPropertyChangeType managedChangeType = (DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
         var eventArgs = new OcaBlockFactoryProtoMembersChangedEventArgs (managedSessionID, managedContext, managedEmitterONo, managedProtoMembers, managedChangeType);
         var handler = ProtoMembersChanged;
         if (handler != null)
            handler (this, eventArgs);
      }

      /// <summary>
      /// The BlockFactory's proto signal paths dictionary has changed
      /// </summary>
      public event EventHandler<OcaBlockFactoryProtoSignalPathsChangedEventArgs> ProtoSignalPathsChanged;

      /// <summary>
      /// Same flow again; the native payload here is a map keyed by signal path index rather than a
      /// list.
      /// </summary>
      protected unsafe void OnProtoSignalPathsChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockFactoryProxyProtoSignalPathMap* protoSignalPaths, global::OcaNative.OcaPropertyChangeType changeType)
      {
         DataTypes.Framework.OcaSessionID managedSessionID = (DataTypes.Framework.OcaSessionID)sessionID;
         Oca.Occ.DataTypes.OcaBlob managedContext = (Oca.Occ.DataTypes.OcaBlob)context;
         DataTypes.Framework.OcaONo managedEmitterONo = (DataTypes.Framework.OcaONo)emitterONo;
         // The map pointer is reinterpreted as NativeProtoSignalPathMap, and
         // ProtoSignalPathConverter produces a dictionary keyed by OcaUint16.
         IDictionary<Oca.Occ.DataTypes.OcaUint16,DataTypes.BlockMatrix.OcaProtoSignalPath> managedProtoSignalPaths = Oca.Occ.DataTypes.ProtoSignalPathConverter.ConvertNativeToManaged ((global::OcaNative.NativeProtoSignalPathMap*)protoSignalPaths);
         DataTypes.EventSubscription.OcaPropertyChangeType managedChangeType = (DataTypes.EventSubscription.OcaPropertyChangeType)changeType;
         var eventArgs = new OcaBlockFactoryProtoSignalPathsChangedEventArgs (managedSessionID, managedContext, managedEmitterONo, managedProtoSignalPaths, managedChangeType);
         var handler = ProtoSignalPathsChanged;
         if (handler != null)
            handler (this, eventArgs);
      }

      /// <summary>
      /// Each of the three internal forwarders gives assembly code access to one protected raise
      /// method and passes its arguments through unchanged.
      /// </summary>
      internal unsafe void InternalOnProtoPortsChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockFactoryProxyProtoPortList* protoPorts, global::OcaNative.OcaPropertyChangeType changeType)
      {
         OnProtoPortsChanged (sessionID, context, emitterONo, protoPorts, changeType);
      }

      internal unsafe void InternalOnProtoMembersChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockFactoryProxyProtoObjectIdentificationList* protoMembers, global::OcaNative.OcaPropertyChangeType changeType)
      {
         OnProtoMembersChanged (sessionID, context, emitterONo, protoMembers, changeType);
      }

      internal unsafe void InternalOnProtoSignalPathsChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaBlockFactoryProxyProtoSignalPathMap* protoSignalPaths, global::OcaNative.OcaPropertyChangeType changeType)
      {
         OnProtoSignalPathsChanged (sessionID, context, emitterONo, protoSignalPaths, changeType);
      }

      private void DisposeManaged ()
      {
         // The flag check makes DisposeManaged idempotent, and the flag is set whether or not this
         // call ran the cleanup.
         if (!m_bDisposed)
            DisposeUnmanaged ();
         m_bDisposed = true;
      }

      // Overrides
      protected override unsafe global::OcaNative.OcaRoot* Native
      {
         // A C# pointer cast reinterprets m_native as the OcaRoot pointer the base class expects
         // and leaves the address unchanged.
         get
         {
            return (global::OcaNative.OcaRoot*)m_native;
         }
      }

      /// <summary>
      /// The attribute marshals the disposing flag as one byte; true selects the managed branch and
      /// false the finalizer branch.
      /// </summary>
      protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            // finally guarantees base.Dispose(true) after DisposeManaged, even if that method
            // throws.
            try
            {
               // Dispose managed resources
               DisposeManaged ();
            }
            finally
            {
               // Have to call base
               base.Dispose (true);
            }
         }
         else
         {
            // The finalizer branch calls DisposeUnmanaged directly rather than through
            // DisposeManaged, so the m_bDisposed flag is neither read nor set there.
            try
            {
               // Dispose unmanaged resources
               DisposeUnmanaged ();
            }
            finally
            {
               // Have to call base
               base.Dispose (false);
            }
         }
      }
   }
}
