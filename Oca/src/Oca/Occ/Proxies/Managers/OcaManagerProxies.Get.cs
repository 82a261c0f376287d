/*
 * Manager proxies, each bound by its constructor to a fixed object number, with calls that pass
 * the session ID and target to native functions and convert results back into managed types.
 * Getters give null or an empty collection when the native side returns nothing, and every status
 * is cast to the managed one through its byte value. Setters throw ArgumentNullException for a
 * missing required argument before any native call. Arguments handed over as native pointers are
 * kept reachable with GC.KeepAlive until the call has returned.
 */
using System;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Occ.DataTypes.Network;

namespace Oca.Occ.Proxies.Managers
{
    // The managers sit at the object numbers the OCA standard fixes for them.

    public partial class OcaDeviceManagerProxy
    {
        /// <summary>
        /// Object number 1; the firmware, subscription, power, library and device time managers
        /// below use 3, 4, 5, 8 and 10.
        /// </summary>
        public OcaDeviceManagerProxy(OcaSessionID sessionID) : base(sessionID, (OcaONo)1u)
        {
        }

        public OcaStatus GetState(out OcaDeviceState state)
        {
            ushort nativeState;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaDeviceManagerProxy_GetState((ushort)SessionID, (uint)TargetONo, out nativeState);
            // The raw ushort is cast straight to the enum, so a value the enum does not name still
            // comes through as that number instead of failing; state is set whatever the status.
            state = (OcaDeviceState)nativeState;
            return (OcaStatus)(byte)status;
        }

        public unsafe OcaStatus GetModelGUID(out OcaModelGUID modelGUID)
        {
            global::OcaNative.OcaModelGUID* nativeGUID;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaDeviceManagerProxy_GetModelGUID((ushort)SessionID, (uint)TargetONo, out nativeGUID);
            // A null native GUID leaves modelGUID null, which callers must handle alongside the
            // status.
            modelGUID = (null != nativeGUID) ? (OcaModelGUID)nativeGUID : null;
            return (OcaStatus)(byte)status;
        }

        /// <summary>
        /// Sets the key a reset message must carry, and the address it may come from.
        /// </summary>
        public unsafe OcaStatus SetResetKey(OcaBlobFixedLen key, OcaNetworkAddress address)
        {
            // Casting to object makes this a plain reference test that ignores any == overload the
            // type defines.
            if (null == (object)key)
            {
                throw new ArgumentNullException("key");
            }
            if (null == (object)address)
            {
                throw new ArgumentNullException("address");
            }
            // Each key element becomes one byte in the same order, so a three-element key gives a
            // three-byte array; the array is a new copy.
            byte[] keyBytes = Array.ConvertAll(key.GetValue(), value => (byte)value);
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaDeviceManagerProxy_SetResetKey((ushort)SessionID, (uint)TargetONo, keyBytes, address.op_Implicit());
            // The address went across as a native pointer, so it is held until the call returns;
            // the key needs no hold because its bytes were copied into a new array.
            GC.KeepAlive(address);
            return (OcaStatus)(byte)status;
        }
    }

    public partial class OcaFirmwareManagerProxy
    {
        public OcaFirmwareManagerProxy(OcaSessionID sessionID) : base(sessionID, (OcaONo)3u)
        {
        }

        public unsafe OcaStatus GetComponentVersions(out ReadOnlyCollection<OcaVersion> componentVersions)
        {
            global::OcaNative.NativeVersionList* nativeVersions;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaFirmwareManagerProxy_GetComponentVersions((ushort)SessionID, (uint)TargetONo, out nativeVersions);
            // No native list gives an empty collection, never null.
            componentVersions = (null != nativeVersions) ? VersionListConverter.ConvertNativeToManaged(nativeVersions) : new ReadOnlyCollection<OcaVersion>(new OcaVersion[0]);
            return (OcaStatus)(byte)status;
        }
    }

    public partial class OcaSubscriptionManagerProxy
    {
        public OcaSubscriptionManagerProxy(OcaSessionID sessionID) : base(sessionID, (OcaONo)4u)
        {
        }

        /// <summary>
        /// Asks the device to call subscriber (a method of a local event handler) when ocaEvent
        /// happens, handing it context; destination is where this host listens.
        /// </summary>
        public unsafe OcaStatus AddSubscription(OcaEvent ocaEvent, OcaMethod subscriber, OcaBlob context, OcaNotificationDeliveryMode deliveryMode, OcaNetworkAddress destination)
        {
            if (null == (object)ocaEvent)
            {
                throw new ArgumentNullException("ocaEvent");
            }
            if (null == (object)subscriber)
            {
                throw new ArgumentNullException("subscriber");
            }
            if (null == (object)context)
            {
                // Callers (MelriRia) pass no context: the native API took a null pointer as an empty context.
                context = new OcaBlob(new OcaUint8[0]);
            }
            // Destination is optional and goes across as a null pointer when missing; the delivery
            // mode is sent as its byte value.
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaSubscriptionManagerProxy_AddSubscription((ushort)SessionID, (uint)TargetONo,
                ocaEvent.op_Implicit(), subscriber.op_Implicit(), context.op_Implicit(), (byte)deliveryMode, null == (object)destination ? null : destination.op_Implicit());
            // All four arguments were passed only as native pointers, so each is kept reachable
            // until the native call has returned; a null destination is allowed here.
            GC.KeepAlive(ocaEvent);
            GC.KeepAlive(subscriber);
            GC.KeepAlive(context);
            GC.KeepAlive(destination);
            return (OcaStatus)(byte)status;
        }
    }

    public partial class OcaDeviceTimeManagerProxy
    {
        public OcaDeviceTimeManagerProxy(OcaSessionID sessionID) : base(sessionID, (OcaONo)10u)
        {
        }
    }

    public partial class OcaLibraryManagerProxy
    {
        public OcaLibraryManagerProxy(OcaSessionID sessionID) : base(sessionID, (OcaONo)8u)
        {
        }
    }

    public partial class OcaPowerManagerProxy
    {
        public OcaPowerManagerProxy(OcaSessionID sessionID) : base(sessionID, (OcaONo)5u)
        {
        }
    }
}
