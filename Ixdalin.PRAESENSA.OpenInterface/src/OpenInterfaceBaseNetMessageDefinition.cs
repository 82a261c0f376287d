namespace Ixdalin.PRAESENSA.OpenInterface
{
    using System.IO;
    using System.Text;

    #region OpenInterfaceMessage
    /// <summary>
    /// Base class for all messages with session and sequence number
    /// </summary>
    public class OpenInterfaceMessage : OpenInterfaceClassMarshaller
    {
        /// <summary name="SessionNumber" returns="Session ID number from OI request"/>
        public uint SessionNumber
        { get { return m_uSessionNumber; } }
        /// <summary>
        /// The constructor resets this to 0, so the all-bits-set default is always overwritten.
        /// </summary>
        private uint m_uSessionNumber = 0xFFFFFFFF;

        /// <summary name="SequenceNumber" returns="Sequence number from OI request"/>
        public uint SequenceNumber
        { get { return m_uSequenceNumber; } }
        private uint m_uSequenceNumber = 0xFFFFFFFF;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 8; } }

        /// <summary>Empty instance constructor</summary>
        protected OpenInterfaceMessage()
        {
            // Commands are created with session and sequence 0, and nothing in this class ever
            // sets them otherwise.
            m_uSessionNumber = 0;
            m_uSequenceNumber = 0;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // Session then sequence follow the class id and Size, 8 more bytes, which is the +8 in
            // Size.
            w.Write(m_uSessionNumber);
            w.Write(m_uSequenceNumber);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The read order session then sequence mirrors Marshal.
            m_uSessionNumber = r.ReadUInt32();
            m_uSequenceNumber = r.ReadUInt32();
        }

        /// <summary>
        /// Converts a string to the number of bytes occupied by it in UTF-8 (OI protocol standard).
        /// </summary>
        /// <param name="str">String to analyze (managed .NET encoding)</param>
        /// <returns>Number of bytes the string occupies when converted to UTF-8</returns>
        public static int StringLength(string str)
        {
            // Byte counts, not char counts, are used, so "é" counts 2 bytes; a null argument
            // throws.
            return Encoding.UTF8.GetByteCount(str);
        }

        /// <summary>
        /// Converts a string from UTF-8 (OI protocol defined encoding) to a .NET managed string
        /// </summary>
        /// <param name="r">BinaryReader instance to read the UTF-8 string from</param>
        /// <returns>A .NET managed string (UTF-16)</returns>
        public static string ReadString(BinaryReader r)
        {
            byte[] buffer;
            int bufferLength;

            // The length prefix is a signed 4-byte int; a negative value is rejected as invalid.
            bufferLength = r.ReadInt32();
            if (bufferLength < 0)
            {
                throw new InvalidDataException("Invalid string length in OI message");
            }
            Stream baseStream = r.BaseStream;
            if (baseStream.CanSeek)
            {
                // On a seekable stream the length is clamped to the bytes that are left, so a
                // claimed 100 with 10 remaining reads 10.
                long remaining = baseStream.Length - baseStream.Position;
                if (bufferLength > remaining)
                {
                    bufferLength = remaining > 0 ? (int)remaining : 0;
                }
            }
            // ReadBytes returns fewer bytes at the end of the stream instead of throwing.
            buffer = r.ReadBytes(bufferLength);
            // The bytes go through UTF-16 before becoming a string; invalid UTF-8 is replaced
            // rather than thrown.
            byte[] utf16Array = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, buffer);
            return Encoding.Unicode.GetString(utf16Array);
        }

        /// <summary>
        /// Converts a .NET managed string to UTF-8 (OI protocol defined encoding).
        /// </summary>
        /// <param name="w">Output target where the string should be written</param>
        /// <param name="str">String to convert</param>
        public static void WriteString(BinaryWriter w, string str)
        {
            // The prefix is the UTF-8 byte count, the same number StringLength adds in every Size.
            int strLength = StringLength(str);
            w.Write(strLength);
            byte[] utf16array = Encoding.UTF8.GetBytes(str.ToCharArray());
            // GetBytes yields exactly strLength bytes, so the whole array is written; the name
            // says utf16 but the bytes are UTF-8.
            w.Write(utf16array, 0, strLength);
        }
    }
    #endregion

    #region OpenInterfaceCommandMessage
    /// <summary>
    /// Base class for any sent (command) message
    /// </summary>
    public class OpenInterfaceCommandMessage : OpenInterfaceMessage
    {
    }
    #endregion

    #region OpenInterfaceResponseMessage
    /// <summary>
    /// Base class for any response message
    /// </summary>
    public class OpenInterfaceResponseMessage : OpenInterfaceMessage
    {   //4 bytes
        /// <summary name="ErrorCode" returns="OI_ERROR value containing result of the previous OI command"/>
        public OI_ERROR ErrorCode
        { get { return m_errorCode; } }
        /// <summary>
        /// The error code is stored as a uint cast, so values with no named member are kept as they
        /// are.
        /// </summary>
        private OI_ERROR m_errorCode;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public override int Size
        { get { return base.Size + 4; } }

        /// <summary name="IsResponse" returns="true if class is a response message"/>
        public override bool IsResponse
        { get { return true; } }

        /// <summary>
        /// Empty instance constructor
        /// </summary>
        protected OpenInterfaceResponseMessage() { }
        /// <summary>
        /// Parameterized instance constructor
        /// </summary>
        /// <param name="responseError">The OI error value to reply with</param>
        protected OpenInterfaceResponseMessage(OI_ERROR responseError)
        {
            m_errorCode = responseError;
        }

        /// <summary>
        /// Marshals the class into an OIP binary stream
        /// </summary>
        /// <param name="w">output stream</param>
        public override void Marshal(BinaryWriter w)
        {
            base.Marshal(w);
            // The error code adds 4 bytes after the session and sequence, the +4 in Size.
            w.Write((uint)m_errorCode);
        }

        /// <summary>
        /// Unmarshals the class from an OIP binary stream
        /// </summary>
        /// <param name="r">input stream</param>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The error code is read after the base fields.
            m_errorCode = (OI_ERROR)r.ReadUInt32();
        }
    }
    #endregion

    #region OpenInterfaceNotifyMessage
    /// <summary>
    /// Base class for any received (notify) message
    /// </summary>
    public class OpenInterfaceNotifyMessage : OpenInterfaceMessage
    {
    }
    #endregion
}
