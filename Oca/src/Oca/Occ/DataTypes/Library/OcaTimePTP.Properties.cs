/*
 * Gives a PTP time's fields as managed values, each read from the native record on every get.
 * DateTimeLocal also rebuilds a local DateTime from the wall-clock parts.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using Oca.Occ.ControlClasses;
using Oca.Occ.DataTypes.Library;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Clocking
{
    public sealed partial class OcaTimePTP
    {
        public unsafe DateTime DateTimeLocal
        {
            get
            {
                ushort year;
                byte month, day, hour, minute, second;
                uint nanoSeconds;
                // The native side gives the wall-clock fields, as ConstructTimePTP takes them.
                global::OcaNative.ManagedAdditionsNative.OcaTimePTP_get_DateTimeLocal(this.m_native, out year, out month, out day, out hour, out minute, out second, out nanoSeconds);
                // Nanoseconds are cut to whole milliseconds, so 123,456,789 ns gives 123 ms and
                // finer detail is lost. Out-of-range fields make the DateTime constructor throw
                // ArgumentOutOfRangeException.
                DateTime value = new DateTime(year, month, day, hour, minute, second, (int)(nanoSeconds / 1000000), DateTimeKind.Local);
                // Keeps the wrapper alive until every native read above has finished with
                // m_native.
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaUint32 NanoSeconds
        {
            get
            {
                OcaUint32 value = (OcaUint32)global::OcaNative.ManagedAdditionsNative.OcaTimePTP_get_NanoSeconds(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaBoolean Negative
        {
            get
            {
                // No cast: the native result is assigned to OcaBoolean directly, so that
                // conversion is implicit.
                OcaBoolean value = global::OcaNative.ManagedAdditionsNative.OcaTimePTP_get_Negative(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaPTPSeconds Seconds
        {
            get
            {
                OcaPTPSeconds value = (OcaPTPSeconds)global::OcaNative.ManagedAdditionsNative.OcaTimePTP_get_Seconds(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}
