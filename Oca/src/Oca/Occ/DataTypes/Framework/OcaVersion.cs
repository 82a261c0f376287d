/*
 * Wraps a native version record of major, minor, build and component, reading each field from a
 * fixed offset behind a pointer and handing equality and ordering to native routines. Instances
 * come either from the explicit pointer conversion, as list elements do, or from deserialization.
 * Deserialization allocates and constructs a fresh native record from the four serialized values.
 * Every native access is followed by GC.KeepAlive so the wrapper stays reachable until that access
 * has finished. The relational operators return false whenever either side is null, while ==
 * treats two nulls as equal.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Framework
{
  [global::System.Serializable]
  public sealed partial class OcaVersion : global::System.Runtime.Serialization.ISerializable, global::System.IComparable<Oca.Occ.DataTypes.Framework.OcaVersion>, global::System.IEquatable<Oca.Occ.DataTypes.Framework.OcaVersion>
  {
    /// <summary>
    /// Points at the native record this wrapper reads; it is left null when the deserialization
    /// allocation returns null.
    /// </summary>
    private unsafe global::OcaNative.OcaVersion* m_native;

    protected unsafe OcaVersion(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
      this.m_native = null;
      global::Oca.Occ.DataTypes.OcaUint32 major = (global::Oca.Occ.DataTypes.OcaUint32)info.GetValue("Major", typeof(global::Oca.Occ.DataTypes.OcaUint32));
      global::Oca.Occ.DataTypes.OcaUint32 minor = (global::Oca.Occ.DataTypes.OcaUint32)info.GetValue("Minor", typeof(global::Oca.Occ.DataTypes.OcaUint32));
      global::Oca.Occ.DataTypes.OcaUint32 build = (global::Oca.Occ.DataTypes.OcaUint32)info.GetValue("Build", typeof(global::Oca.Occ.DataTypes.OcaUint32));
      global::Oca.Occ.DataTypes.Management.OcaComponent component = (global::Oca.Occ.DataTypes.Management.OcaComponent)info.GetValue("Component", typeof(global::Oca.Occ.DataTypes.Management.OcaComponent));
      // Allocates the same 20-byte size that VersionListConverter uses as its element stride.
      global::OcaNative.OcaVersion* allocated = (global::OcaNative.OcaVersion*)global::OcaNative.NativeMethods.@new(20u);
      global::OcaNative.OcaVersion* constructed = null;
      // This is set only after construction finishes. If ConstructVersion throws, the finally
      // block deletes the raw allocation so it is not leaked; on success, ownership passes to
      // m_native.
      bool completed = false;
      try
      {
        if (allocated != null)
        {
          constructed = global::OcaNative.NativeMethods.ConstructVersion(allocated, (uint)major, (uint)minor, (uint)build, (global::OcaNative.OcaComponent)component);
        }
        completed = true;
      }
      finally
      {
        if (!completed)
          global::OcaNative.NativeMethods.delete((void*)allocated);
      }
      this.m_native = constructed;
    }

    public unsafe global::Oca.Occ.DataTypes.OcaUint32 Major
    {
      get
      {
        // Major, Minor and Build sit at offsets 4, 8 and 12. Each is read as a 32-bit int and
        // reinterpreted as unsigned before conversion, so a stored -1 reads as 4294967295.
        var value = (global::Oca.Occ.DataTypes.OcaUint32)(uint)(*(int*)((byte*)this.m_native + 4));
        global::System.GC.KeepAlive((object)this);
        return value;
      }
    }

    public unsafe global::Oca.Occ.DataTypes.OcaUint32 Minor
    {
      get
      {
        var value = (global::Oca.Occ.DataTypes.OcaUint32)(uint)(*(int*)((byte*)this.m_native + 8));
        global::System.GC.KeepAlive((object)this);
        return value;
      }
    }

    public unsafe global::Oca.Occ.DataTypes.OcaUint32 Build
    {
      get
      {
        var value = (global::Oca.Occ.DataTypes.OcaUint32)(uint)(*(int*)((byte*)this.m_native + 12));
        global::System.GC.KeepAlive((object)this);
        return value;
      }
    }

    public unsafe global::Oca.Occ.DataTypes.Management.OcaComponent Component
    {
      get
      {
        // Component is read as a 32-bit value at offset 16 and only its low 16 bits are kept, so a
        // stored 0x00010002 yields 2.
        var value = (global::Oca.Occ.DataTypes.Management.OcaComponent)(ushort)(*(int*)((byte*)this.m_native + 16));
        global::System.GC.KeepAlive((object)this);
        return value;
      }
    }

    public int CompareTo(global::Oca.Occ.DataTypes.Framework.OcaVersion other)
    {
      // Returns 0 when equal, -1 when this sorts before other, and 1 otherwise. A null other is
      // neither equal nor less, so it yields 1.
      int result = 0;
      if (!this.Equals(other))
      {
        int order = -1;
        if (!(this < other))
          order = -order;
        result = order;
      }
      return result;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public sealed override bool Equals(object obj)
    {
      // Anything that is null or not an OcaVersion compares unequal; a match goes through the
      // typed Equals and so through the native equality check.
      global::Oca.Occ.DataTypes.Framework.OcaVersion other = obj as global::Oca.Occ.DataTypes.Framework.OcaVersion;
      bool result = (object)other != null;
      if (result)
      {
        result = this.Equals(other);
      }
      return result;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Equals(global::Oca.Occ.DataTypes.Framework.OcaVersion other)
    {
      return this == other;
    }

    public sealed override int GetHashCode()
    {
      global::Oca.Occ.DataTypes.OcaUint32 major = this.Major;
      global::Oca.Occ.DataTypes.OcaUint32 minor = this.Minor;
      global::Oca.Occ.DataTypes.OcaUint32 build = this.Build;
      global::Oca.Occ.DataTypes.Management.OcaComponent component = this.Component;
      // XORs the hash codes of all four fields, so the order of combining has no effect on the
      // result.
      int hash = component.GetHashCode() ^ build.GetHashCode();
      hash = minor.GetHashCode() ^ hash;
      return major.GetHashCode() ^ hash;
    }

    public void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
    {
      // These key names must match the ones the deserialization constructor reads, or GetValue
      // throws when an instance is restored.
      info.AddValue("Major", (object)this.Major);
      info.AddValue("Minor", (object)this.Minor);
      info.AddValue("Build", (object)this.Build);
      info.AddValue("Component", (object)this.Component);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public unsafe global::OcaNative.OcaVersion* op_Implicit()
    {
      // Returns the raw pointer without keeping the wrapper alive, so the caller must keep this
      // instance reachable for as long as it uses the pointer.
      return this.m_native;
    }

    public static unsafe explicit operator Oca.Occ.DataTypes.Framework.OcaVersion(global::OcaNative.OcaVersion* value)
    {
      // Each call creates a new wrapper around the given pointer.
      return new global::Oca.Occ.DataTypes.Framework.OcaVersion(value);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator ==(global::Oca.Occ.DataTypes.Framework.OcaVersion lhs, global::Oca.Occ.DataTypes.Framework.OcaVersion rhs)
    {
      // Two nulls are equal and one null is unequal; two instances are compared by the native
      // VersionEquals on their records.
      bool result = false;
      if ((object)lhs != null)
      {
        if ((object)rhs != null)
        {
          result = global::OcaNative.NativeMethods.VersionEquals(lhs.m_native, rhs.m_native);
        }
      }
      else
      {
        result = (object)rhs == null;
      }
      // Keeps both operands alive until the native call has returned.
      global::System.GC.KeepAlive((object)lhs);
      global::System.GC.KeepAlive((object)rhs);
      return result;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool operator !=(global::Oca.Occ.DataTypes.Framework.OcaVersion lhs, global::Oca.Occ.DataTypes.Framework.OcaVersion rhs)
    {
      return !(lhs == rhs);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator <(global::Oca.Occ.DataTypes.Framework.OcaVersion lhs, global::Oca.Occ.DataTypes.Framework.OcaVersion rhs)
    {
      // With a null operand the result is false, so null is neither less nor greater than
      // anything.
      bool result = false;
      if ((object)lhs != null && (object)rhs != null)
      {
        result = global::OcaNative.NativeMethods.VersionLess(lhs.m_native, rhs.m_native);
      }
      global::System.GC.KeepAlive((object)lhs);
      global::System.GC.KeepAlive((object)rhs);
      return result;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator <=(global::Oca.Occ.DataTypes.Framework.OcaVersion lhs, global::Oca.Occ.DataTypes.Framework.OcaVersion rhs)
    {
      // Unlike ==, two null operands give false here, so a <= b can be false while a == b is true.
      bool result = false;
      if ((object)lhs != null && (object)rhs != null)
      {
        result = global::OcaNative.NativeMethods.VersionLessOrEqual(lhs.m_native, rhs.m_native);
      }
      global::System.GC.KeepAlive((object)lhs);
      global::System.GC.KeepAlive((object)rhs);
      return result;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator >(global::Oca.Occ.DataTypes.Framework.OcaVersion lhs, global::Oca.Occ.DataTypes.Framework.OcaVersion rhs)
    {
      bool result = false;
      if ((object)lhs != null && (object)rhs != null)
      {
        result = global::OcaNative.NativeMethods.VersionGreater(lhs.m_native, rhs.m_native);
      }
      global::System.GC.KeepAlive((object)lhs);
      global::System.GC.KeepAlive((object)rhs);
      return result;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool operator >=(global::Oca.Occ.DataTypes.Framework.OcaVersion lhs, global::Oca.Occ.DataTypes.Framework.OcaVersion rhs)
    {
      bool result = false;
      if ((object)lhs != null && (object)rhs != null)
      {
        result = global::OcaNative.NativeMethods.VersionGreaterOrEqual(lhs.m_native, rhs.m_native);
      }
      global::System.GC.KeepAlive((object)lhs);
      global::System.GC.KeepAlive((object)rhs);
      return result;
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (!disposing)
      {
        this.ReleaseNative();
      }
    }
  }
}
