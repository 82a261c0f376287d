namespace Ixdalin.PRAESENSA.OpenInterface
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;


    #region ClassIdAttribute
    /// <summary>
    /// Defines the ClassId attribute, which can be appended to classes which handle OIP messages.
    /// The attribute contains the OIP message class value, which is unique per message type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ClassIdAttribute : Attribute
    {   //uint comes after attribute name (because it is defined here)
        /// <summary>
        /// Each id is looked up in the registry by GetMessage, so two classes carrying the same id
        /// compete for one slot.
        /// </summary>
        private uint m_classId;
        /// <summary>Read-only property get accessor method to retrieve the OIP class id uint32 value</summary>
        public uint ClassId
        { get { return m_classId; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="classId">The class id</param>
        public ClassIdAttribute(uint classId)
        {
            m_classId = classId;
        }
    }
    #endregion

    #region OpenInterfaceClassMarshaller base class
    /// <summary>
    /// Defines the base class for any OIP packet.
    /// Also defines the static method for dynamically creating object instances of messages
    /// to marshal/unmarshal from a binary stream.
    /// </summary>
    public class OpenInterfaceClassMarshaller
    {
        /// <summary>Static variable to hold all Class attributes and the respective class types found</summary>
        private static Hashtable m_classList;
        /// <summary>Static variable to hold a copy of the ClassId class to be able to reference it</summary>
        private static Type m_oiClassType;

        /// <summary>Read-only property get accessor method to retrieve the OIP class id uint32 value</summary>
        public uint ClassId
        { get { return m_classType; } }
        /// <summary>
        /// This is filled from the ClassId attribute in the constructor, so every instantiated
        /// subclass needs that attribute, its own or an inherited one, or construction throws.
        /// </summary>
        private uint m_classType;

        /// <summary name="Size" returns="size of class in bytes, in OI header"/>
        public virtual int Size
        { get { return 8; } }

        /// <summary name="IsResponse" returns="true if class is a response message"/>
        public virtual bool IsResponse
        { get { return false; } }

        /// <summary>
        /// Static (global) class constructor
        /// </summary>
        static OpenInterfaceClassMarshaller()
        {
            // The registry must exist before Add runs, and Add scans this assembly at type
            // initialisation.
            m_classList = new Hashtable();
            // The attribute type is looked up by name, so renaming or moving ClassIdAttribute
            // breaks every lookup.
            m_oiClassType = Type.GetType("Ixdalin.PRAESENSA.OpenInterface.ClassIdAttribute");
            // The classes in this assembly are registered first, which gives them priority over
            // those in assemblies added later.
            Add(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OpenInterfaceClassMarshaller()
        {
            ClassIdAttribute[] classIdAry;
            // An inherit flag of true means a subclass without its own ClassId uses its parent's
            // id, matching how Add registers it.
            classIdAry = (ClassIdAttribute[])((Attribute[])Attribute.GetCustomAttributes(this.GetType(), m_oiClassType, true));
            m_classType = classIdAry[0].ClassId;
        }

        /// <summary>
        /// This method marshals a message into an array of bytes
        /// </summary>
        /// <param name="w">target to marshal into</param>
        public virtual void Marshal(BinaryWriter w)
        {
            // The header is the class id then Size, 4 + 4 bytes, which is why the base Size is 8.
            w.Write(m_classType);
            // Size is virtual, so this writes the total of the most-derived class; each override
            // must match what its Marshal writes.
            w.Write(Size);
        }

        /// <summary>
        /// This method unmarshals a message from an array of bytes
        /// </summary>
        /// <param name="r">source to unmarshal from</param>
        public virtual void Unmarshal(BinaryReader r) { }

        /// <summary>
        /// Static method that instantiates a class (message object) based on the supplied class id.
        /// It will use .NET Reflection to find all classes which match the ClassId attribute value and
        /// creates a new instance based on the first match found (so the first will have highest priority).
        /// </summary>
        /// <param name="classId">OIP class id</param>
        /// <param name="expectedLength">OIP packet length</param>
        /// <param name="r">Source stream to create and read the message from</param>
        /// <returns>Newly created message instance containing the data from the binary stream</returns>
        public static OpenInterfaceClassMarshaller GetMessage(uint classId, uint expectedLength, BinaryReader r)
        {
            OpenInterfaceClassMarshaller returnValue = null;
            try
            {
                // An unknown id gives a null Type, so CreateInstance throws; the error is logged
                // and null is returned.
                returnValue = Activator.CreateInstance((Type)m_classList[classId]) as OpenInterfaceClassMarshaller;
                // The null check covers a registered type that does not derive from this class.
                if (returnValue != null)
                {
                    // expectedLength is not used, so a short or long body is not detected here.
                    returnValue.Unmarshal(r);
                }
            }
            catch (Exception e)
            {
                // All failures, including a truncated stream, end here, and the caller gets null.
                OpenInterfaceNetClient.LogError(string.Format(CultureInfo.InvariantCulture, "Failed to get message for class 0x{0:X}: {1}", classId, e.Message));
                returnValue = null;
            }
            return returnValue;
        }

        /// <summary>
        /// Static method for registering another assembly with PRAESENSA OpenInterface classes/messages.
        /// The method will iterate over all classes to find matches for the ClassId attribute.
        /// </summary>
        /// <param name="ass">Assembly instance to register classes from</param>
        public static void Add(Assembly ass)
        {
            foreach (Type classType in ass.GetTypes())
            {
                // An inherit flag of true here means a subclass without its own attribute is
                // registered under its parent's id.
                foreach (ClassIdAttribute classIdParam in (ClassIdAttribute[])((Attribute[])Attribute.GetCustomAttributes(classType, m_oiClassType, true)))
                {
                    // The first type registered for an id keeps it; a later different type is
                    // ignored, and re-adding the same type only rewrites the slot.
                    if (!m_classList.ContainsKey(classIdParam.ClassId) || (classType == (Type)m_classList[classIdParam.ClassId]))
                    {
                        m_classList[classIdParam.ClassId] = classType;
                    }
                }
            }
        }

        /// <summary>
        /// Static method for unregistering all PRAESENSA OpenInterface assemblies/classes/messages.
        /// </summary>
        public static void Remove()
        {
            // After Clear, even this assembly's classes are gone until Add is called again.
            m_classList.Clear();
        }
    }
    #endregion
}
