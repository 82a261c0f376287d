/*
 * Binds the managed data and message wrappers to the native objects they point at. OcpPropertyID
 * and OcpVersion create their native object in a constructor and read values back through
 * OcpNative calls; the data classes here give it back with OcpNative.Release in ReleaseNative and
 * then clear the pointer. The message classes hand the native pointer up to the general message
 * base and also keep it under their own type.
 */
using OcpNative = OcaNative.OcpNative;

namespace Ixdalin.CAP.OCP.Data
{
    /// <summary>
    /// The native half of OcpPropertyID: a property of a class, by the class and the property's index.
    /// </summary>
    public partial class OcpPropertyID
    {
        /// <summary>
        /// The class path goes to the native side as a copy from GetFields, so later changes to the
        /// caller's array cannot reach it; the native object made here is given back only by
        /// ReleaseNative.
        /// </summary>
        public unsafe OcpPropertyID(OcpClassID classID, byte propertyIndex)
        {
            ClassID = classID;
            PropertyIndex = propertyIndex;
            m_native = OcpNative.OcpPropertyID_Create(classID.GetFields(), propertyIndex);
        }

        public OcpClassID ClassID { get; }

        public byte PropertyIndex { get; }

        /// <summary>
        /// The class ID's hash is mixed with the index. Example: class 1 hashes to 17*31+1 = 528,
        /// so property index 2 gives 528*31+2 = 16370.
        /// </summary>
        public override int GetHashCode() => (ClassID.GetHashCode() * 31) + PropertyIndex;

        /// <summary>
        /// Clearing the pointer after Release leaves the wrapper holding no pointer to the
        /// given-back object.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            OcpNative.Release(m_native);
            m_native = null;
        }
    }

    public partial class OcpPeriodicSubscription
    {
        private unsafe void ReleaseNative()
        {
            OcpNative.Release(m_native);
            m_native = null;
        }

        /// <summary>
        /// Lets an instance be passed straight to native calls that take the native subscription
        /// pointer; a null instance throws NullReferenceException here.
        /// </summary>
        public static unsafe implicit operator global::OcaNative.OcpPeriodicSubscription*(OcpPeriodicSubscription value) => value.m_native;
    }

    public partial class OcpSubscription
    {
        public OcpEventID Event { get; }

        public OcpONo SubscriberONo { get; }

        public OcpMethodID SubscriberMethodID { get; }

        /// <summary>
        /// Keeps the event together with the subscriber's object number and method ID as managed
        /// values.
        /// </summary>
        public OcpSubscription(OcpEventID @event, OcpONo subscriberONo, OcpMethodID subscriberMethodID)
        {
            Event = @event;
            SubscriberONo = subscriberONo;
            SubscriberMethodID = subscriberMethodID;
        }

        private unsafe void ReleaseNative()
        {
            OcpNative.Release(m_native);
            m_native = null;
        }

        /// <summary>
        /// Same conversion as on the periodic subscription: the instance stands in for its native
        /// pointer.
        /// </summary>
        public static unsafe implicit operator global::OcaNative.OcpSubscription*(OcpSubscription value) => value.m_native;
    }

    /// <summary>
    /// The native half of OcpVersion: the version of one firmware component.
    /// </summary>
    public partial class OcpVersion
    {
        /// <summary>
        /// The values are stored only in the native object; the component enum is passed as its
        /// ushort number.
        /// </summary>
        public unsafe OcpVersion(OcpComponent component, uint major, uint minor, uint build)
        {
            m_native = OcpNative.OcpVersion_Create((ushort)component, major, minor, build);
        }

        /// <summary>
        /// Each getter calls into the native object on every read, so the values come from the
        /// native side, not from fields.
        /// </summary>
        public unsafe OcpComponent Component => (OcpComponent)OcpNative.OcpVersion_GetComponent(m_native);

        public unsafe uint Major => OcpNative.OcpVersion_GetMajor(m_native);

        public unsafe uint Minor => OcpNative.OcpVersion_GetMinor(m_native);

        public unsafe uint Build => OcpNative.OcpVersion_GetBuild(m_native);

        /// <summary>
        /// Example: Major 1, Minor 2, Build 3, component 1 gives 1 ^ 512 ^ 196608 = 197121, then ^
        /// 1 = 197120.
        /// </summary>
        public override int GetHashCode() => (int)(Major ^ (Minor << 8) ^ (Build << 16)) ^ (int)Component;

        /// <summary>
        /// The component is left out; version 1.2.3 prints as "1.2.3".
        /// </summary>
        public override string ToString() => string.Format(global::System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}", Major, Minor, Build);

        private unsafe void ReleaseNative()
        {
            OcpNative.Release(m_native);
            m_native = null;
        }
    }
}

namespace Ixdalin.CAP.OCP.Messages
{
    public partial class OcpMessageGeneral
    {
        /// <summary>
        /// Only drops the pointer and calls no Release, so this wrapper never gives the native
        /// message back.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            m_native = null;
        }
    }

    public partial class OcpMessageCommand
    {
        /// <summary>
        /// The base receives the same pointer as a general message; this class keeps it under the
        /// command type.
        /// </summary>
        protected unsafe OcpMessageCommand(global::OcaNative.OcpMessageCommand* native)
            : base((global::OcaNative.OcpMessageGeneral*)native)
        {
            m_native = native;
        }
    }

    public partial class OcpMessageKeepAlive
    {
        internal unsafe OcpMessageKeepAlive(global::OcaNative.OcpMessageKeepAlive* native)
            : base((global::OcaNative.OcpMessageGeneral*)native)
        {
            m_native = native;
        }
    }

    public partial class OcpMessageNotification
    {
        internal unsafe OcpMessageNotification(global::OcaNative.OcpMessageNotification* native)
            : base((global::OcaNative.OcpMessageGeneral*)native)
        {
            m_native = native;
        }
    }

    public partial class OcpMessageResponse
    {
        internal unsafe OcpMessageResponse(global::OcaNative.OcpMessageResponse* native)
            : base((global::OcaNative.OcpMessageGeneral*)native)
        {
            m_native = native;
        }
    }
}
