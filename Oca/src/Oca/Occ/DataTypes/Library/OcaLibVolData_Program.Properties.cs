/*
 * Reads a program volume's content from its native record each time the property is got.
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

namespace Oca.Occ.DataTypes.Library
{
    public sealed partial class OcaLibVolData_Program
    {
        public unsafe OcaBlob ProgramContent
        {
            get
            {
                OcaBlob value = (OcaBlob)global::OcaNative.ManagedAdditionsNative.OcaLibVolData_Program_get_ProgramContent(this.m_native);
                // Holds the wrapper alive until the native getter has returned and the blob has
                // been made.
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}
