/*
 * Writes six lists of float values into the dynamics-curve native structure. Each setter projects
 * the managed collection to a float array and hands it to NativeFloat32List_Set at a fixed byte
 * offset. The offsets step by 16 bytes, from 60 for MinThreshold up to 140 for MaxKneeParameter,
 * one slot per list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    public partial class OcaDynamicsCurveConstructionParameters
    {
        // Each list is written into the native structure at the offset its getter reads.

        private unsafe void SetMinThreshold(ReadOnlyCollection<OcaDBz> value)
        {
            // Casting to byte* makes the offset count bytes rather than whole structures. A null
            // collection makes Select throw before native code is reached, and an empty one passes
            // an empty array.
            global::OcaNative.ManagedAdditionsNative.NativeFloat32List_Set((byte*)Native + 60, value.Select(item => (float)item).ToArray());
        }

        private unsafe void SetMaxThreshold(ReadOnlyCollection<OcaDBz> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeFloat32List_Set((byte*)Native + 76, value.Select(item => (float)item).ToArray());
        }

        private unsafe void SetMinSlope(ReadOnlyCollection<OcaFloat32> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeFloat32List_Set((byte*)Native + 92, value.Select(item => (float)item).ToArray());
        }

        private unsafe void SetMaxSlope(ReadOnlyCollection<OcaFloat32> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeFloat32List_Set((byte*)Native + 108, value.Select(item => (float)item).ToArray());
        }

        private unsafe void SetMinKneeParameter(ReadOnlyCollection<OcaFloat32> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeFloat32List_Set((byte*)Native + 124, value.Select(item => (float)item).ToArray());
        }

        private unsafe void SetMaxKneeParameter(ReadOnlyCollection<OcaFloat32> value)
        {
            global::OcaNative.ManagedAdditionsNative.NativeFloat32List_Set((byte*)Native + 140, value.Select(item => (float)item).ToArray());
        }
    }
}
