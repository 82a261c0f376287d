using System;
using System.Globalization;
using System.Linq;

namespace Ixdalin.CAP.OCP.Data
{
    /// <summary>
    /// Result of an OCP request. The other spellings are the names callers use for the same value.
    /// </summary>
    public enum OcpStatus
    {
        OK = 0,
        Ok = OK,
        StatusOk = OK,
        StatusOK = OK,
        STATUS_OK = OK,
        OCP_STATUS_OK = OK,
        OCP_SUCCESS = OK,
        BadParameter = 1,
        DeviceSpecific = 2,
        RequestInProgress = 3,
        OutOfMemory = 4,
        AlreadyExists = 5,
        OCP_STATUS_BAD_STATE = 6,
        OCP_STATUS_NO_CONNECTION = 7,
        OCP_STATUS_WAIT_HANDLE = 8
    }

    /// <summary>
    /// The firmware components of OCP devices; the values are shared with OcaComponent.
    /// </summary>
    public enum OcpComponent : ushort
    {
        HOST_PROCESSOR = 1,
        ApplicationProcessorBootloader = 2,
        FpgaNios = 17,
        OcpComponentDalrenexFpgaNios = FpgaNios,
        OcpComponentDalrenexBootLoader = 18,
        OcpComponentDalrenexOsImage = 19,
        OcpComponentDalrenexFileSystemOrApplication = 20,
        MCU2 = 23,
        NiosNtk20X2 = 24,
        NiosNtk20XCon = 25,
        NiosNtk20X4 = 26,
        DECT = 30,
        A8_1 = 31,
        COMPONENT_OKPFPGA = 40,
        COMPONENT_OKPBOOTLOADER = 41,
        COMPONENT_OKPAPPLICATION = 42,
        COMPONENT_OKPREBOOT = 43,
        REBOOT = 67,
        OCP_COMPONENT_ODIN_PROCESSOR = 300
    }

    /// <summary>
    /// State flags of an OCP device. The OCP_DEVICE_STATE_ spellings are the names some callers use.
    /// </summary>
    [Flags]
    public enum OcpDeviceState : byte
    {
        IsFullyOperational = 0x01,
        OCP_DEVICE_STATE_NORMAL_OPERATION = IsFullyOperational,
        PassedConnectivityController = 0x02,
        OCP_DEVICE_STATE_VALID = PassedConnectivityController,
        IsReadyForImageUpdate = 0x04,
        OCP_DEVICE_STATE_READY_FOR_FIRMWARE_UPDATE = IsReadyForImageUpdate,
        IsActiveImageUpdateInProgress = 0x08,
        OCP_DEVICE_STATE_ERROR = 0x10
    }

    /// <summary>
    /// Identifies an OCP session. INVALID is the value of no session.
    /// </summary>
    public struct SessionID : IEquatable<SessionID>
    {
        public static readonly SessionID INVALID = new SessionID(0);

        private readonly ushort m_value;

        public SessionID(ushort value)
        {
            m_value = value;
        }

        public static explicit operator SessionID(ushort value) => new SessionID(value);

        public static implicit operator ushort(SessionID value) => value.m_value;

        public ushort op_Implicit() => m_value;

        public bool Equals(SessionID other) => m_value == other.m_value;

        public override bool Equals(object obj) => (obj is SessionID) && Equals((SessionID)obj);

        public override int GetHashCode() => m_value.GetHashCode();

        public override string ToString() => m_value.ToString(CultureInfo.InvariantCulture);

        public static bool operator ==(SessionID lhs, SessionID rhs) => lhs.m_value == rhs.m_value;

        public static bool operator !=(SessionID lhs, SessionID rhs) => lhs.m_value != rhs.m_value;
    }

    /// <summary>
    /// The object number of an OCP object. The OCP_PRIMARY_OBJECTS_ values are the fixed numbers of
    /// the managers every OCP device has.
    /// </summary>
    public struct OcpONo : IEquatable<OcpONo>
    {
        public static readonly OcpONo OCP_PRIMARY_OBJECTS_DEVICE_MANAGER = new OcpONo(1);

        public static readonly OcpONo OCP_PRIMARY_OBJECTS_FIRMWARE_MANAGER = new OcpONo(2);

        public static readonly OcpONo OCP_PRIMARY_OBJECTS_SUBSCRIPTION_MANAGER = new OcpONo(3);

        public static readonly OcpONo OCP_PRIMARY_OBJECTS_OBJECT_LIST_MANAGER = new OcpONo(4);

        public static readonly OcpONo OCP_PRIMARY_OBJECTS_ARNI_MANAGER = new OcpONo(5);

        private readonly uint m_value;

        public OcpONo(uint value)
        {
            m_value = value;
        }

        public static implicit operator OcpONo(uint value) => new OcpONo(value);

        public static implicit operator uint(OcpONo value) => value.m_value;

        public uint op_Implicit() => m_value;

        public bool Equals(OcpONo other) => m_value == other.m_value;

        public override bool Equals(object obj) => (obj is OcpONo) && Equals((OcpONo)obj);

        public override int GetHashCode() => m_value.GetHashCode();

        public override string ToString() => m_value.ToString(CultureInfo.InvariantCulture);

        public static bool operator ==(OcpONo lhs, OcpONo rhs) => lhs.m_value == rhs.m_value;

        public static bool operator !=(OcpONo lhs, OcpONo rhs) => lhs.m_value != rhs.m_value;
    }

    /// <summary>
    /// The class of an OCP object: the path of class indexes from the root class down.
    /// </summary>
    public sealed class OcpClassID : IEquatable<OcpClassID>
    {
        private readonly byte[] m_fields;

        public OcpClassID(params byte[] fields)
        {
            if (null == fields)
            {
                throw new ArgumentNullException("fields");
            }
            m_fields = (byte[])fields.Clone();
        }

        public int FieldCount => m_fields.Length;

        public byte[] GetFields() => (byte[])m_fields.Clone();

        /// <summary>
        /// The class one level below this one with the given index.
        /// </summary>
        public OcpClassID GetSubClassID(byte index) => new OcpClassID(m_fields.Concat(new byte[] { index }).ToArray());

        public bool Equals(OcpClassID other) => (null != (object)other) && m_fields.SequenceEqual(other.m_fields);

        public override bool Equals(object obj) => Equals(obj as OcpClassID);

        public override int GetHashCode() => m_fields.Aggregate(17, (hash, field) => (hash * 31) + field);

        public override string ToString() => string.Join(".", m_fields.Select(f => f.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// A method of an OCP class: the class and the method's index in it.
    /// </summary>
    public sealed class OcpMethodID
    {
        public OcpMethodID(OcpClassID classID, byte methodIndex)
        {
            if (null == classID)
            {
                throw new ArgumentNullException("classID");
            }
            ClassID = classID;
            MethodIndex = methodIndex;
        }

        public OcpClassID ClassID { get; }

        public byte MethodIndex { get; }

        public override string ToString() => ClassID + "m" + MethodIndex.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An event of an OCP class: the class and the event's index in it.
    /// </summary>
    public sealed class OcpEventID : IEquatable<OcpEventID>
    {
        public OcpEventID(OcpClassID classID, byte eventIndex)
        {
            if (null == classID)
            {
                throw new ArgumentNullException("classID");
            }
            ClassID = classID;
            EventIndex = eventIndex;
        }

        public OcpClassID ClassID { get; }

        public byte EventIndex { get; }

        public bool Equals(OcpEventID other) => (null != (object)other) && ClassID.Equals(other.ClassID) && EventIndex == other.EventIndex;

        public override bool Equals(object obj) => Equals(obj as OcpEventID);

        public override int GetHashCode() => (ClassID.GetHashCode() * 31) + EventIndex;
    }
}
