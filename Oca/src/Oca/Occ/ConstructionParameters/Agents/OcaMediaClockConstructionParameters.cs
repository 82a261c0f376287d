/*
 * Holds media clock construction parameters in a native structure and exposes them as properties
 * that read and write it at fixed offsets. GetObjectData stores the three values under named keys.
 * OnDeserialization pushes the m_-prefixed managed fields into the native structure, after the
 * base class has done its own work. Native hands the same pointer to the base class as a root
 * structure, and the offsets below are applied to that pointer.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;

namespace Oca.Occ.ConstructionParameters.Agents
{
    [Serializable]
    public partial class OcaMediaClockConstructionParameters : OcaAgentConstructionParameters
    {
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            Oca.Occ.DataTypes.Sampling.OcaMediaClockType mediaClockType = this.MediaClockType;
            // The media clock type is stored under "Type", not under its property name.
            info.AddValue("Type", (object)mediaClockType);

            Oca.Occ.DataTypes.OcaUint16 domainID = this.DomainID;
            info.AddValue("DomainID", (object)domainID);

            ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockRate> ratesSupported = this.RatesSupported;
            info.AddValue("RatesSupported", (object)ratesSupported);
        }

        public override unsafe void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);

            // The managed fields are written in through the property setters and
            // SetRatesSupported, so the native structure ends up holding the deserialized values.
            Oca.Occ.DataTypes.Sampling.OcaMediaClockType type = this.m_type;
            this.MediaClockType = type;

            Oca.Occ.DataTypes.OcaUint16 domainID = this.m_domainID;
            this.DomainID = domainID;

            ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockRate> ratesSupported = this.m_ratesSupported;
            SetRatesSupported(ratesSupported);
            // Drops the managed list once SetRatesSupported has received it, leaving the native
            // structure as the only holder of the rates.
            this.m_ratesSupported = null;
        }

        private unsafe global::OcaNative.OcaMediaClockConstructionParameters* m_native;

        public unsafe Oca.Occ.DataTypes.Sampling.OcaMediaClockType MediaClockType
        {
            get
            {
                Oca.Occ.DataTypes.Sampling.OcaMediaClockType rvalue;

                global::OcaNative.OcaRootConstructionParameters* this_ = this.Native;
                // The clock type is a 32-bit value at offset 40 of the native structure; the
                // setter writes to the same slot.
                rvalue = (Oca.Occ.DataTypes.Sampling.OcaMediaClockType)(*(int*)((ulong)(this_) + 40));

                GC.KeepAlive(this);

                return rvalue;
            }

            set
            {
                global::OcaNative.OcaRootConstructionParameters* this_ = this.Native;
                *(int*)((ulong)(this_) + 40) = (byte)value;

                GC.KeepAlive(this);
            }
        }

        public unsafe Oca.Occ.DataTypes.OcaUint16 DomainID
        {
            get
            {
                Oca.Occ.DataTypes.OcaUint16 rvalue;

                global::OcaNative.OcaRootConstructionParameters* this_ = this.Native;
                // The domain ID is a 16-bit value at offset 44.
                rvalue = (Oca.Occ.DataTypes.OcaUint16)(*(ushort*)((ulong)(this_) + 44));

                GC.KeepAlive(this);

                return rvalue;
            }

            set
            {
                global::OcaNative.OcaRootConstructionParameters* this_ = this.Native;
                *(ushort*)((ulong)(this_) + 44) = (ushort)value;

                GC.KeepAlive(this);
            }
        }

        public unsafe System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockRate> RatesSupported
        {
            get
            {
                System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockRate> rvalue;

                global::OcaNative.OcaRootConstructionParameters* this_ = this.Native;
                // The supported rates live as a native list at offset 48 and are rebuilt as a new
                // read-only collection on each read; there is no setter, and changes go through
                // SetRatesSupported.
                rvalue = Oca.Occ.DataTypes.MediaClockRateConverter.ConvertNativeToManaged((global::OcaNative.NativeClockRateList*)((ulong)(this_) + 48));

                GC.KeepAlive(this);

                return rvalue;
            }
        }

        /// <summary>
        /// Reinterprets m_native as the root type without moving the address, so the offsets 40, 44
        /// and 48 count from the start of the media clock structure.
        /// </summary>
        protected unsafe override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                global::OcaNative.OcaRootConstructionParameters* rvalue;

                global::OcaNative.OcaMediaClockConstructionParameters* rvalue_0 = this.m_native;
                rvalue = (global::OcaNative.OcaRootConstructionParameters*)rvalue_0;

                return rvalue;
            }
        }

        private System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockRate> m_ratesSupported;
        private Oca.Occ.DataTypes.Sampling.OcaMediaClockType m_type;
        private Oca.Occ.DataTypes.OcaUint16 m_domainID;


        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Releases the native structure whatever the value of disposing.
            ReleaseNative();
        }
    }
}
