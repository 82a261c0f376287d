/*
 * Exposes three values of a media coding: ClockONo, the codec parameter string and the coding
 * scheme ID. Each getter reads through a ManagedAdditionsNative accessor on m_native on every
 * access and calls GC.KeepAlive so the wrapper outlives the call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Network.MediaCoding
{
    public sealed partial class OcaMediaCoding
    {
        public unsafe Oca.Occ.DataTypes.Framework.OcaONo ClockONo
        {
            get
            {
                // Read anew each time; this wrapper caches nothing.
                Oca.Occ.DataTypes.Framework.OcaONo value = (Oca.Occ.DataTypes.Framework.OcaONo)global::OcaNative.ManagedAdditionsNative.OcaMediaCoding_get_ClockONo(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaString CodecParameters
        {
            get
            {
                // A new OcaString is built from the native result on every read.
                OcaString value = (OcaString)global::OcaNative.ManagedAdditionsNative.OcaMediaCoding_get_CodecParameters(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaMediaCodingSchemeID CodingSchemeID
        {
            get
            {
                OcaMediaCodingSchemeID value = (OcaMediaCodingSchemeID)global::OcaNative.ManagedAdditionsNative.OcaMediaCoding_get_CodingSchemeID(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}
