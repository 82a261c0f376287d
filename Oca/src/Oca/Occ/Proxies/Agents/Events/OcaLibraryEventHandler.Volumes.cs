/*
 * Turns a native volume map or list into a managed dictionary and raises VolumesChanged with it.
 * Both OnVolumesChanged overloads pass their pointer as void* to one routine, which reads the
 * entries by index through the NativeMap helpers, so the list must be laid out as the map. Each
 * volume gets its name from the native value and default(TLibVolClass) as its data.
 */
namespace Oca.Occ.Proxies.Agents.Events
{
    using System;
    using System.Collections.Generic;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;

    public partial class OcaLibraryEventHandler<TLibVolClass>
    {
        /// <summary>
        /// Raises VolumesChanged for a native volume map: volume ID to (name, data).
        /// </summary>
        protected unsafe void OnVolumesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.NativeVolumeMap* volumes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            RaiseVolumesChanged(sessionID, context, emitterONo, volumes, changeType);
        }

        /// <summary>
        /// Raises VolumesChanged for a native volume list, laid out as the map.
        /// </summary>
        protected unsafe void OnVolumesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.NativeVolumeList* volumes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            RaiseVolumesChanged(sessionID, context, emitterONo, volumes, changeType);
        }

        private unsafe void RaiseVolumesChanged(UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, void* volumes, global::OcaNative.OcaPropertyChangeType changeType)
        {
            IDictionary<OcaLibVolID, OcaLibVol<TLibVolClass>> managedVolumes = new Dictionary<OcaLibVolID, OcaLibVol<TLibVolClass>>();
            // An empty native collection gives count 0, and the event is still raised, with an
            // empty dictionary.
            uint count = global::OcaNative.ManagedAdditionsNative.NativeMap_Count(volumes);
            for (uint index = 0; index < count; ++index)
            {
                // Each value is the volume's name; its data stays in the device's library.
                OcaString name = (OcaString)(global::OcaNative.OcaString*)global::OcaNative.ManagedAdditionsNative.NativeMap_GetValue(volumes, index);
                // Uses indexer assignment, not Add: if two entries carry the same key, the later
                // index replaces the earlier one instead of throwing.
                managedVolumes[(OcaLibVolID)global::OcaNative.ManagedAdditionsNative.NativeMap_GetKey(volumes, index)] = new OcaLibVol<TLibVolClass>(name, default(TLibVolClass));
            }
            // The native change type goes through byte to reach the managed enum, so their numeric
            // values must match.
            raise_VolumesChanged(this, new OcaLibraryVolumesChangedEventArgs<TLibVolClass>((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, managedVolumes,
                (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType));
        }
    }
}
