/*
 * Exposes the dynamics actuator's construction values (minimum and maximum ratio, threshold,
 * attack, release and hold times, gain ceiling, gain floor and knee parameter) as properties that
 * read and write 32-bit floats directly inside a native parameter block reached through Native.
 * Each property converts between its Oca wrapper type and float at a fixed byte offset between 56
 * and 116, so the managed object keeps no copy of the live values. GetObjectData serializes by
 * reading those properties. OnDeserialization runs the base class first and then writes the values
 * held in the private m_ fields back to the same offsets.
 */
using System;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Workers.Actuators
{
    [Serializable]
    public partial class OcaDynamicsConstructionParameters : OcaActuatorConstructionParameters
    {
        /// <summary>
        /// Typed pointer to the native parameter block; Native returns it cast to the root type,
        /// and every offset below is measured from that same address.
        /// </summary>
        private unsafe global::OcaNative.OcaDynamicsConstructionParameters* m_native;
        /// <summary>
        /// Holders read only by OnDeserialization, which copies each one into the native float at
        /// the matching offset in declaration order, from m_minRatio at 56 to m_maxKneeParameter at
        /// 116; the properties never read these fields.
        /// </summary>
        private OcaFloat32 m_minRatio;
        private OcaFloat32 m_maxRatio;
        private OcaDBz m_minThreshold;
        private OcaDBz m_maxThreshold;
        private OcaTimeInterval m_minAttackTime;
        private OcaTimeInterval m_maxAttackTime;
        private OcaTimeInterval m_minReleaseTime;
        private OcaTimeInterval m_maxReleaseTime;
        private OcaTimeInterval m_minHoldTime;
        private OcaTimeInterval m_maxHoldTime;
        private OcaDB m_minDynamicGainCeiling;
        private OcaDB m_maxDynamicGainCeiling;
        private OcaDB m_minDynamicGainFloor;
        private OcaDB m_maxDynamicGainFloor;
        private OcaFloat32 m_minKneeParameter;
        private OcaFloat32 m_maxKneeParameter;

        /// <summary>
        /// Reads and writes the float at byte 56 of the native block; the getter casts it to
        /// OcaFloat32 and the setter casts back to float, with no range check either way.
        /// </summary>
        public unsafe OcaFloat32 MinRatio
        {
            get
            {
                OcaFloat32 Result = (OcaFloat32)(*(float*)((byte*)Native + 56));
                // Keeps this object reachable until the raw read has finished, so it cannot be
                // collected and its native block released while the pointer is still in use; the
                // same call follows every native access in this class.
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 56) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same pattern at byte 60, the float right after MinRatio (56 + 4); the sixteen properties
        /// sit four bytes apart in declaration order.
        /// </summary>
        public unsafe OcaFloat32 MaxRatio
        {
            get
            {
                OcaFloat32 Result = (OcaFloat32)(*(float*)((byte*)Native + 60));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 60) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Thresholds are stored as plain floats at 64 and 68 even though the type is OcaDBz; a set
        /// does not check that the minimum stays at or below the maximum.
        /// </summary>
        public unsafe OcaDBz MinThreshold
        {
            get
            {
                OcaDBz Result = (OcaDBz)(*(float*)((byte*)Native + 64));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 64) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDBz MaxThreshold
        {
            get
            {
                OcaDBz Result = (OcaDBz)(*(float*)((byte*)Native + 68));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 68) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Attack, release and hold times each use a pair of floats: attack at 72 and 76, release
        /// at 80 and 84, hold at 88 and 92.
        /// </summary>
        public unsafe OcaTimeInterval MinAttackTime
        {
            get
            {
                OcaTimeInterval Result = (OcaTimeInterval)(*(float*)((byte*)Native + 72));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 72) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MaxAttackTime
        {
            get
            {
                OcaTimeInterval Result = (OcaTimeInterval)(*(float*)((byte*)Native + 76));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 76) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MinReleaseTime
        {
            get
            {
                OcaTimeInterval Result = (OcaTimeInterval)(*(float*)((byte*)Native + 80));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 80) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MaxReleaseTime
        {
            get
            {
                OcaTimeInterval Result = (OcaTimeInterval)(*(float*)((byte*)Native + 84));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 84) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MinHoldTime
        {
            get
            {
                OcaTimeInterval Result = (OcaTimeInterval)(*(float*)((byte*)Native + 88));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 88) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaTimeInterval MaxHoldTime
        {
            get
            {
                OcaTimeInterval Result = (OcaTimeInterval)(*(float*)((byte*)Native + 92));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 92) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gain ceiling at 96 and 100 and gain floor at 104 and 108 use OcaDB, converted to and
        /// from float in the same way.
        /// </summary>
        public unsafe OcaDB MinDynamicGainCeiling
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 96));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 96) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MaxDynamicGainCeiling
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 100));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 100) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MinDynamicGainFloor
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 104));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 104) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaDB MaxDynamicGainFloor
        {
            get
            {
                OcaDB Result = (OcaDB)(*(float*)((byte*)Native + 108));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 108) = (float)value;
                GC.KeepAlive(this);
            }
        }

        public unsafe OcaFloat32 MinKneeParameter
        {
            get
            {
                OcaFloat32 Result = (OcaFloat32)(*(float*)((byte*)Native + 112));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 112) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Last field of this class: 56 + 15 × 4 = 116, so the bytes this class touches end at byte
        /// 120.
        /// </summary>
        public unsafe OcaFloat32 MaxKneeParameter
        {
            get
            {
                OcaFloat32 Result = (OcaFloat32)(*(float*)((byte*)Native + 116));
                GC.KeepAlive(this);
                return Result;
            }
            set
            {
                *(float*)((byte*)Native + 116) = (float)value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Serializes by reading each property, so the saved values come from native memory and not
        /// from the m_ fields; the base class adds its entries first, and the keys are the property
        /// names, which any reader must match exactly.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Values are added in the same order as the native layout, reusing one local per
            // wrapper type.
            OcaFloat32 MemberInfoAsFloat             = MinRatio;
            info.AddValue("MinRatio", MemberInfoAsFloat);
            MemberInfoAsFloat             = MaxRatio;
            info.AddValue("MaxRatio", MemberInfoAsFloat);
            OcaDBz MemberInfoAsDBz =         MinThreshold;
            info.AddValue("MinThreshold", MemberInfoAsDBz);
            MemberInfoAsDBz             = MaxThreshold;
            info.AddValue("MaxThreshold", MemberInfoAsDBz);
            OcaTimeInterval MemberInfoAsTimeInterval             = MinAttackTime;
            info.AddValue("MinAttackTime", MemberInfoAsTimeInterval);
            MemberInfoAsTimeInterval             = MaxAttackTime;
            info.AddValue("MaxAttackTime", MemberInfoAsTimeInterval);
            MemberInfoAsTimeInterval             = MinReleaseTime;
            info.AddValue("MinReleaseTime", MemberInfoAsTimeInterval);
            MemberInfoAsTimeInterval             = MaxReleaseTime;
            info.AddValue("MaxReleaseTime", MemberInfoAsTimeInterval);
            MemberInfoAsTimeInterval             = MinHoldTime;
            info.AddValue("MinHoldTime", MemberInfoAsTimeInterval);
            MemberInfoAsTimeInterval             = MaxHoldTime;
            info.AddValue("MaxHoldTime", MemberInfoAsTimeInterval);
            OcaDB MemberInfoAsDB =         MinDynamicGainCeiling;
            info.AddValue("MinDynamicGainCeiling", MemberInfoAsDB);
            MemberInfoAsDB             = MaxDynamicGainCeiling;
            info.AddValue("MaxDynamicGainCeiling", MemberInfoAsDB);
            MemberInfoAsDB             = MinDynamicGainFloor;
            info.AddValue("MinDynamicGainFloor", MemberInfoAsDB);
            MemberInfoAsDB             = MaxDynamicGainFloor;
            info.AddValue("MaxDynamicGainFloor", MemberInfoAsDB);
            MemberInfoAsFloat             = MinKneeParameter;
            info.AddValue("MinKneeParameter", MemberInfoAsFloat);
            MemberInfoAsFloat             = MaxKneeParameter;
            info.AddValue("MaxKneeParameter", MemberInfoAsFloat);
        }

        /// <summary>
        /// Restores native values from the m_ fields; each write uses the same offset as the
        /// matching property, so changing an offset means changing it in both places.
        /// </summary>
        public override unsafe void OnDeserialization(object sender)
        {
            // The base runs first, so its work on the object is complete before the sixteen writes
            // below.
            base.OnDeserialization(sender);
            *(float*)((byte*)Native + 56) = (float)m_minRatio; GC.KeepAlive(this);
            *(float*)((byte*)Native + 60) = (float)m_maxRatio; GC.KeepAlive(this);
            *(float*)((byte*)Native + 64) = (float)m_minThreshold; GC.KeepAlive(this);
            *(float*)((byte*)Native + 68) = (float)m_maxThreshold; GC.KeepAlive(this);
            *(float*)((byte*)Native + 72) = (float)m_minAttackTime; GC.KeepAlive(this);
            *(float*)((byte*)Native + 76) = (float)m_maxAttackTime; GC.KeepAlive(this);
            *(float*)((byte*)Native + 80) = (float)m_minReleaseTime; GC.KeepAlive(this);
            *(float*)((byte*)Native + 84) = (float)m_maxReleaseTime; GC.KeepAlive(this);
            *(float*)((byte*)Native + 88) = (float)m_minHoldTime; GC.KeepAlive(this);
            *(float*)((byte*)Native + 92) = (float)m_maxHoldTime; GC.KeepAlive(this);
            *(float*)((byte*)Native + 96) = (float)m_minDynamicGainCeiling; GC.KeepAlive(this);
            *(float*)((byte*)Native + 100) = (float)m_maxDynamicGainCeiling; GC.KeepAlive(this);
            *(float*)((byte*)Native + 104) = (float)m_minDynamicGainFloor; GC.KeepAlive(this);
            *(float*)((byte*)Native + 108) = (float)m_maxDynamicGainFloor; GC.KeepAlive(this);
            *(float*)((byte*)Native + 112) = (float)m_minKneeParameter; GC.KeepAlive(this);
            *(float*)((byte*)Native + 116) = (float)m_maxKneeParameter; GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns this class's block cast to the root type; every offset used here is relative to
        /// this root pointer, so the cast must keep the same address.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                return (global::OcaNative.OcaRootConstructionParameters*)m_native;
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                try
                {
                    FreeNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

    }
}
