/*
 * Represents an event as a managed handle to a native object built from an emitter object number
 * and an event ID. The public constructor and the serialization constructor both allocate a native
 * block, construct the object in it and keep the pointer in m_native. The properties read the two
 * fields back by byte offset. Equality is decided by the native equality call, while the hash
 * combines both fields. Serialization writes and reads the same two named values, and op_Implicit
 * hands the raw pointer to native calls such as RemoveSubscription.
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
  public sealed partial class OcaEvent : ISerializable
  {
    /// <summary>
    /// Byte offsets into the native object where the getters read their fields. They must match the
    /// native layout, or the getters read unrelated memory.
    /// </summary>
    private const int EmitterONoOffset = 4;
    private const int EventIDOffset = 8;

    #region DestructorDestructionBlock
    #region CommonDestructorBlock
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Only the finalizer path releases native memory; an explicit dispose leaves it in place.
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
    private unsafe global::OcaNative.OcaEvent* m_native = null;
    protected unsafe OcaEvent(SerializationInfo info, StreamingContext context)
    {
      m_native = null;

      // The key names must match those written by GetObjectData, or GetValue fails for the missing
      // key.
      OcaONo emitterONo = ((OcaONo)(info.GetValue("EmitterONo", typeof(OcaONo))));
      Oca.Occ.DataTypes.Framework.OcaEventID eventID = ((Oca.Occ.DataTypes.Framework.OcaEventID)(info.GetValue("EventID", typeof(Oca.Occ.DataTypes.Framework.OcaEventID))));
      global::OcaNative.OcaEvent* memory = (global::OcaNative.OcaEvent*)global::OcaNative.NativeMethods.@new(16u);
      global::OcaNative.OcaEvent* instance;
      bool constructed = false;
      // If OcaEvent_Construct throws, constructed stays false and the finally block frees the
      // allocated block so it is not leaked. If allocation returned null, construction is skipped
      // and m_native stays null.
      try
      {
        if (memory != null)
        {
          instance = global::OcaNative.NativeMethods.OcaEvent_Construct(memory, (UInt32)(emitterONo), eventID.op_Implicit());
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
      // Keeps eventID reachable until its native pointer has been used by the construct call.
      GC.KeepAlive(eventID);

    }

    public unsafe OcaEvent(OcaONo emitterONo, Oca.Occ.DataTypes.Framework.OcaEventID eventID)
    {
      m_native = null;

      // Checked before any native memory is allocated, so a null argument leaves nothing to free.
      if (null == (object)eventID)
      {
        throw new System.ArgumentNullException("eventID");
      }
      global::OcaNative.OcaEvent* memory = (global::OcaNative.OcaEvent*)global::OcaNative.NativeMethods.@new(16u);
      global::OcaNative.OcaEvent* instance;
      bool constructed = false;
      try
      {
        if (memory != null)
        {
          instance = global::OcaNative.NativeMethods.OcaEvent_Construct(memory, (UInt32)(emitterONo), eventID.op_Implicit());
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
      GC.KeepAlive(eventID);
    }

    public unsafe OcaONo EmitterONo
{
  get
  {
    OcaONo tmpReturnVal;
    // Reads a 32-bit value straight out of the native object at EmitterONoOffset. KeepAlive stops
    // finalization from freeing that memory during the read.
    tmpReturnVal = (OcaONo)(*(UInt32*)((byte*)this.m_native + EmitterONoOffset));
    GC.KeepAlive(this);
    return tmpReturnVal;
  }
}

    public unsafe Oca.Occ.DataTypes.Framework.OcaEventID EventID
{
  get
  {
    Oca.Occ.DataTypes.Framework.OcaEventID tmpReturnVal;
    // Hands the address of the event ID inside the native object, at EventIDOffset, to
    // OcaEventID's explicit conversion.
    tmpReturnVal = (Oca.Occ.DataTypes.Framework.OcaEventID)(global::OcaNative.OcaEventID*)((byte*)this.m_native + EventIDOffset);
    GC.KeepAlive(this);
    return tmpReturnVal;
  }
}
    public sealed override Boolean Equals(object obj)
    {
      Boolean retVal;
      // A null argument, or an object of another type, gives false. Otherwise the result comes
      // from operator ==, which means native equality.
      OcaEvent other = (obj as OcaEvent);
      retVal = (Boolean)(((Object)(null) != (Object)(other)));
      if (retVal)
      {
        retVal = (this == other);
      }
      return retVal;
    }
    public sealed override int GetHashCode()
    {
      OcaONo emitterONo = EmitterONo;
      // XORs the hashes of the two fields read from the native object.
      return ((EventID.GetHashCode() ^ emitterONo.GetHashCode()));
    }
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      OcaONo emitterONo = EmitterONo;
      info.AddValue("EmitterONo", (object)emitterONo);
      info.AddValue("EventID", (object)EventID);
    }

    #endregion Serialization

    static public unsafe explicit operator OcaEvent(global::OcaNative.OcaEvent* value)
    {
      return (new OcaEvent(value));
    }

    /// <summary>
    /// Both operands null gives true, and exactly one null gives false. Only two non-null operands
    /// reach OcaEvent_Equals. For example, null == e returns false without calling native code.
    /// </summary>
    static public unsafe Boolean operator == (OcaEvent lhs, OcaEvent rhs)
    {
      Boolean retVal = false;
      if (null != (Object)(lhs))
      {
        if (null != (Object)(rhs))
        {
          retVal = global::OcaNative.NativeMethods.OcaEvent_Equals(lhs.m_native, rhs.m_native);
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
    static public Boolean operator != (OcaEvent lhs, OcaEvent rhs)
    {
      return (Boolean)(!(lhs == rhs));
    }

    #region ImplicitBlock
    public unsafe global::OcaNative.OcaEvent* op_Implicit()
    {
      return m_native;
    }
    #endregion ImplicitBlock
  }
}
