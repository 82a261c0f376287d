/*
 * Exposes the dynamics-curve construction values as properties over a native parameter block. The
 * segment counts are single bytes at 56 and 57, the threshold, slope and knee-parameter bounds are
 * native float lists spaced 16 bytes apart from 60, and the gain floor and ceiling bounds are
 * floats from 156 to 168. Scalar floats are read and written in place, list reads go through
 * converter classes, and list and segment-count writes go through setter methods or native calls.
 * GetObjectData saves values read from native memory, and OnDeserialization pushes the m_ fields
 * back into native memory and then clears the list fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using System.Collections.ObjectModel;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable]
    public partial class OcaDynamicsCurveConstructionParameters : OcaActuatorConstructionParameters
    {
        /// <summary>
        /// Typed pointer returned by Native, cast to the root type; all offsets below are measured
        /// from it.
        /// </summary>
        private unsafe global::OcaNative.OcaDynamicsCurveConstructionParameters* m_native;
        /// <summary>
        /// Holders read by OnDeserialization, which copies them into native memory; afterwards the
        /// six list fields are set to null, while the two segment counts and the four gain values
        /// are kept.
        /// </summary>
        private OcaUint8 m_minNSegments;
        private OcaUint8 m_maxNSegments;
        private ReadOnlyCollection<OcaDBz> m_minThreshold;
        private ReadOnlyCollection<OcaDBz> m_maxThreshold;
        private ReadOnlyCollection<OcaFloat32> m_minSlope;
        private ReadOnlyCollection<OcaFloat32> m_maxSlope;
        private ReadOnlyCollection<OcaFloat32> m_minKneeParameter;
        private ReadOnlyCollection<OcaFloat32> m_maxKneeParameter;
        private OcaDB m_minDynamicGainFloor;
        private OcaDB m_maxDynamicGainFloor;
        private OcaDB m_minDynamicGainCeiling;
        private OcaDB m_maxDynamicGainCeiling;

        public unsafe OcaUint8 MinNSegments
        {
            get
            {
                // Reads one byte with no float conversion, because OcaUint8 takes a single byte;
                // MaxNSegments is the next byte, at 57.
                OcaUint8 Result = (OcaUint8)(*((byte*)Native + 56));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                // Unlike the float properties, the count is set through a native call rather than
                // a direct store.
                global::OcaNative.NativeMethods.SetMinNSegments((global::OcaNative.OcaDynamicsCurveConstructionParameters*)Native, (byte)value);
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaUint8 MaxNSegments
        {
            get
            {
                OcaUint8 Result = (OcaUint8)(*((byte*)Native + 57));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                global::OcaNative.NativeMethods.SetMaxNSegments((global::OcaNative.OcaDynamicsCurveConstructionParameters*)Native, (byte)value);
                GC.KeepAlive(this);
            }
        }

        public unsafe ReadOnlyCollection<OcaDBz> MinThreshold
        {
            get
            {
                // Each read runs the converter on the native list at byte 60, so the result
                // reflects the native data at the moment of the call.
                ReadOnlyCollection<OcaDBz> Result = ThresholdListMarshaller.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)Native + 60));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                // The list write is passed to SetMinThreshold instead of being done as a raw
                // store.
                SetMinThreshold(value);
            }
        }

        public unsafe ReadOnlyCollection<OcaDBz> MaxThreshold
        {
            get
            {
                // Lists sit 16 bytes apart at 60, 76, 92, 108, 124 and 140: thresholds first, then
                // slopes, then knee parameters, each as a minimum and maximum pair.
                ReadOnlyCollection<OcaDBz> Result = ThresholdListMarshaller.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)Native + 76));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                SetMaxThreshold(value);
            }
        }

        public unsafe ReadOnlyCollection<OcaFloat32> MinSlope
        {
            get
            {
                // Slope lists use Float32ListConverter instead of ThresholdListMarshaller and give
                // OcaFloat32 elements rather than OcaDBz.
                ReadOnlyCollection<OcaFloat32> Result = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)Native + 92));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                SetMinSlope(value);
            }
        }

        public unsafe ReadOnlyCollection<OcaFloat32> MaxSlope
        {
            get
            {
                ReadOnlyCollection<OcaFloat32> Result = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)Native + 108));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                SetMaxSlope(value);
            }
        }

        public unsafe ReadOnlyCollection<OcaFloat32> MinKneeParameter
        {
            get
            {
                ReadOnlyCollection<OcaFloat32> Result = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)Native + 124));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                SetMinKneeParameter(value);
            }
        }

        public unsafe ReadOnlyCollection<OcaFloat32> MaxKneeParameter
        {
            get
            {
                ReadOnlyCollection<OcaFloat32> Result = Float32ListConverter.ConvertNativeToManaged((global::OcaNative.NativeFloat32List*)((byte*)Native + 140));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                SetMaxKneeParameter(value);
            }
        }

        public unsafe OcaDB MinDynamicGainFloor
        {
            get
            {
                // First scalar after the lists: 140 + 16 = 156. The floor bounds are at 156 and
                // 160 and the ceiling bounds at 164 and 168, so here the floor comes before the
                // ceiling.
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 156));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 156) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MaxDynamicGainFloor
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 160));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 160) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MinDynamicGainCeiling
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 164));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 164) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MaxDynamicGainCeiling
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 168));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 168) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Saves values read through the properties from native memory; the six lists are added as
        /// ReadOnlyCollection objects, so their element types must be serializable for the call to
        /// succeed.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            OcaUint8 MemberInfoAsUint8 = MinNSegments;
            info.AddValue("MinNSegments", MemberInfoAsUint8);
            MemberInfoAsUint8 = MaxNSegments;
            info.AddValue("MaxNSegments", MemberInfoAsUint8);
            info.AddValue("MinThreshold", MinThreshold);
            info.AddValue("MaxThreshold", MaxThreshold);
            info.AddValue("MinSlope", MinSlope);
            info.AddValue("MaxSlope", MaxSlope);
            info.AddValue("MinKneeParameter", MinKneeParameter);
            info.AddValue("MaxKneeParameter", MaxKneeParameter);
            OcaDB MemberInfoAsDB = MinDynamicGainFloor;
            info.AddValue("MinDynamicGainFloor", MemberInfoAsDB);
            MemberInfoAsDB = MaxDynamicGainFloor;
            info.AddValue("MaxDynamicGainFloor", MemberInfoAsDB);
            MemberInfoAsDB = MinDynamicGainCeiling;
            info.AddValue("MinDynamicGainCeiling", MemberInfoAsDB);
            MemberInfoAsDB = MaxDynamicGainCeiling;
            info.AddValue("MaxDynamicGainCeiling", MemberInfoAsDB);
        }

        /// <summary>
        /// After the base runs, the lists go through the property setters, the four gain floats are
        /// stored in place, and the segment counts are set by native calls last.
        /// </summary>
        public override unsafe void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            MinThreshold = m_minThreshold;
            MaxThreshold = m_maxThreshold;
            MinSlope = m_minSlope;
            MaxSlope = m_maxSlope;
            MinKneeParameter = m_minKneeParameter;
            MaxKneeParameter = m_maxKneeParameter;
            *(float*)((byte*)Native + 156) = (float)m_minDynamicGainFloor; GC.KeepAlive(this);
            *(float*)((byte*)Native + 160) = (float)m_maxDynamicGainFloor; GC.KeepAlive(this);
            *(float*)((byte*)Native + 164) = (float)m_minDynamicGainCeiling; GC.KeepAlive(this);
            *(float*)((byte*)Native + 168) = (float)m_maxDynamicGainCeiling; GC.KeepAlive(this);
            global::OcaNative.NativeMethods.SetMinNSegments((global::OcaNative.OcaDynamicsCurveConstructionParameters*)Native, (byte)m_minNSegments); GC.KeepAlive(this);
            global::OcaNative.NativeMethods.SetMaxNSegments((global::OcaNative.OcaDynamicsCurveConstructionParameters*)Native, (byte)m_maxNSegments); GC.KeepAlive(this);
            // Drops the deserialized lists once they have been handed to the setters; later reads
            // come from native memory, not from these fields.
            m_minThreshold = null;
            m_maxThreshold = null;
            m_minSlope = null;
            m_maxSlope = null;
            m_minKneeParameter = null;
            m_maxKneeParameter = null;
        }

        /// <summary>
        /// Returns the block in m_native cast to the root type; the byte offsets used throughout
        /// are relative to this address.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                return (global::OcaNative.OcaRootConstructionParameters*)m_native;
            }
        }

        /// <summary>
        /// Native memory is freed whether or not disposing is true. The finally makes
        /// base.Dispose run even if FreeNative throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            try
            {
                FreeNative();
            }
            finally
            {
                // Passes the caller's flag through unchanged, so the base class sees whether this
                // is an explicit dispose.
                base.Dispose(disposing);
            }
        }
    }
}
