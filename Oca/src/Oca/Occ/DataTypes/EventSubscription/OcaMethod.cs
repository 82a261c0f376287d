/*
 * Represents a subscriber method as a managed handle to a native object built from an object
 * number and a method ID. Construction, in both the public and the serialization path, allocates a
 * native block and constructs the object there, freeing the block if construction throws. The ONo
 * and MethodID properties read the object's fields by byte offset. Comparison goes through native
 * OcaMethod_Equals, and the hash XORs both fields. GetObjectData and the serialization constructor
 * share the keys ONo and MethodID, and op_Implicit exposes the pointer for native calls.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.EventSubscription
{
  [Serializable]
  public sealed partial class OcaMethod : ISerializable
  {
    /// <summary>
    /// ONo is read as a UInt32 at byte 4 of the native object, and MethodID from the address at
    /// byte 8. Both must agree with the native layout.
    /// </summary>
    private const int ONoOffset = 4;
    private const int MethodIDOffset = 8;

    #region DestructorDestructionBlock
    #region CommonDestructorBlock
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Native memory is released only when called from the finalizer path.
      if (!disposing)
      {
        // unmanaged destructor (finalize) code
        #region ! FINALIZE_SECTION
        ReleaseNative();
        #endregion !FINALIZE_SECTION
      }
    }
    #endregion CommonDestructorBlock
    #endregion DestructorDestructionBlock

    #region Serialization
    private unsafe global::OcaNative.OcaMethod* m_native = null;
    protected unsafe OcaMethod(SerializationInfo info, StreamingContext context)
    {
      m_native = null;

      // The key names must stay identical to the ones GetObjectData writes.
      OcaONo oNo = ((OcaONo)(info.GetValue("ONo", typeof(OcaONo))));
      Oca.Occ.DataTypes.Framework.OcaMethodID methodID = ((Oca.Occ.DataTypes.Framework.OcaMethodID)(info.GetValue("MethodID", typeof(Oca.Occ.DataTypes.Framework.OcaMethodID))));
      global::OcaNative.OcaMethod* memory = (global::OcaNative.OcaMethod*)global::OcaNative.NativeMethods.@new(16u);
      global::OcaNative.OcaMethod* instance;
      bool constructed = false;
      // The constructed flag is set only after OcaMethod_Construct returns. If that call throws,
      // the finally block deletes the raw block. A null allocation leaves m_native null.
      try
      {
        if (memory != null)
        {
          instance = global::OcaNative.NativeMethods.OcaMethod_Construct(memory, (UInt32)(oNo), methodID.op_Implicit());
        }
        else
        {
          instance = null;
        }
        constructed = true;
      }
      finally
      {
        if (!constructed)
        {
          global::OcaNative.NativeMethods.delete((void*)memory);
        }
      }
      this.m_native = instance;
      // Keeps methodID alive until the native constructor has used its pointer.
      GC.KeepAlive(methodID);

    }

    public unsafe OcaMethod(OcaONo oNo, Oca.Occ.DataTypes.Framework.OcaMethodID methodID)
    {
      m_native = null;

      // Rejected before allocation, so a null methodID cannot leak native memory.
      if (null == (object)methodID)
      {
        throw new System.ArgumentNullException("methodID");
      }
      global::OcaNative.OcaMethod* memory = (global::OcaNative.OcaMethod*)global::OcaNative.NativeMethods.@new(16u);
      global::OcaNative.OcaMethod* instance;
      bool constructed = false;
      try
      {
        if (memory != null)
        {
          instance = global::OcaNative.NativeMethods.OcaMethod_Construct(memory, (UInt32)(oNo), methodID.op_Implicit());
        }
        else
        {
          instance = null;
        }
        constructed = true;
      }
      finally
      {
        if (!constructed)
        {
          global::OcaNative.NativeMethods.delete((void*)memory);
        }
      }
      this.m_native = instance;
      GC.KeepAlive(methodID);
    }

    public unsafe OcaONo ONo
{
  get
  {
    OcaONo tmpReturnVal;
    // The KeepAlive after the read stops the finalizer from releasing the native object while its
    // field is being read.
    tmpReturnVal = (OcaONo)(*(UInt32*)((byte*)this.m_native + ONoOffset));
    GC.KeepAlive(this);
    return tmpReturnVal;
  }
}

    public unsafe Oca.Occ.DataTypes.Framework.OcaMethodID MethodID
{
  get
  {
    Oca.Occ.DataTypes.Framework.OcaMethodID tmpReturnVal;
    // Passes the address of the method ID inside the native object to OcaMethodID's explicit
    // conversion.
    tmpReturnVal = (Oca.Occ.DataTypes.Framework.OcaMethodID)(global::OcaNative.OcaMethodID*)((byte*)this.m_native + MethodIDOffset);
    GC.KeepAlive(this);
    return tmpReturnVal;
  }
}
    public sealed override Boolean Equals(object obj)
    {
      Boolean retVal;
      // An object that is not an OcaMethod, or null, gives false. A real OcaMethod is compared
      // through operator ==.
      OcaMethod other = (obj as OcaMethod);
      retVal = (Boolean)(((Object)(null) != (Object)(other)));
      if (retVal)
      {
        retVal = (this == other);
      }
      return retVal;
    }
    public sealed override int GetHashCode()
    {
      OcaONo oNo = ONo;
      // Combines the hashes of MethodID and ONo with XOR.
      return ((MethodID.GetHashCode() ^ oNo.GetHashCode()));
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      OcaONo oNo = ONo;
      info.AddValue("ONo", (object)oNo);
      info.AddValue("MethodID", (object)MethodID);
    }

    #endregion Serialization

    static public unsafe explicit operator OcaMethod(global::OcaNative.OcaMethod* value)
    {
      return (new OcaMethod(value));
    }

    /// <summary>
    /// Two nulls compare equal, and a null against a non-null compares unequal. Two non-null
    /// methods are compared by the native function. For example, a == null is false for any
    /// non-null a.
    /// </summary>
    static public unsafe Boolean operator == (OcaMethod lhs, OcaMethod rhs)
    {
      Boolean retVal = false;
      if (null != (Object)(lhs))
      {
        if (null != (Object)(rhs))
        {
          retVal = global::OcaNative.NativeMethods.OcaMethod_Equals(lhs.m_native, rhs.m_native);
        }
      }
      else
      {
        Boolean tmpVal2;
        if (null != (Object)(rhs))
        {
          tmpVal2 = retVal;
        }
        else
        {
          tmpVal2 = true;
        }
        retVal = tmpVal2;
      }
      GC.KeepAlive(lhs);
      GC.KeepAlive(rhs);
      return retVal;
    }
    static public Boolean operator != (OcaMethod lhs, OcaMethod rhs)
    {
      return (Boolean)(!(lhs == rhs));
    }

    #region ImplicitBlock
    /// <summary>
    /// Returns the native pointer itself. Callers must keep this wrapper reachable while they use
    /// the pointer.
    /// </summary>
    public unsafe global::OcaNative.OcaMethod* op_Implicit()
    {
      return m_native;
    }
    #endregion ImplicitBlock
  }
}
