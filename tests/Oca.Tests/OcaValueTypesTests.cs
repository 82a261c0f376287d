/*
 * Checks behaviour of the Oca value types: text and byte round trips with equality by content,
 * parse range limits, class-ID parents, method-ID fields and version ordering. Some values are
 * built from native memory or through a non-public deserialization constructor, so the file uses
 * unsafe code and reflection.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Xunit;

namespace Oca.Tests
{
    /// <summary>
    /// The value types' rules the programs rely on, through the Oca assembly's own classes.
    /// </summary>
    public class OcaValueTypesTests
    {
        [Fact]
        public unsafe void StringKeepsNonAsciiTextThroughItsNativeCopy()
        {
            OcaString name = new OcaString("Verstärker Ω-1");
            // The copy made through op_Implicit must keep the non-ASCII characters and compare
            // equal to the original under ==.
            OcaString copy = (OcaString)name.op_Implicit();

            Assert.Equal("Verstärker Ω-1", copy.Value);
            Assert.True(name == copy);
            Assert.False(name == new OcaString("Verstärker Ω-2"));
            // Comparing with null yields false rather than throwing.
            Assert.False(name == null);
        }

        [Fact]
        public void BlobHoldsItsBytesAndComparesByContent()
        {
            OcaBlob crc = new OcaBlob(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });

            // DataSize equals the number of bytes given, here 4.
            Assert.Equal((ushort)4, (ushort)crc.DataSize);
            Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, Array.ConvertAll(crc.GetData(), b => (byte)b));
            Assert.True(crc == new OcaBlob(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }));
            // A shorter blob with the same leading bytes is not equal.
            Assert.False(crc == new OcaBlob(new byte[] { 0xDE, 0xAD, 0xBE }));
        }

        [Fact]
        public unsafe void TransferFunctionKeepsItsHashCode()
        {
            // A zeroed native struct: three empty lists.
            byte* native = stackalloc byte[64];
            // The memory is viewed as the native struct and converted. The same value must then
            // give the same hash on two calls.
            var curve = (Oca.Occ.DataTypes.Worker.OcaTransferFunction)(global::OcaNative.OcaTransferFunction*)native;

            Assert.Equal(curve.GetHashCode(), curve.GetHashCode());
        }

        [Fact]
        public void Uint16ParseRejectsValuesOutsideItsRange()
        {
            OcaUint16 port;

            // 65535 is the largest 16-bit unsigned value, so the next number up must fail to
            // parse.
            Assert.True(OcaUint16.TryParse("65535", CultureInfo.InvariantCulture, out port));
            Assert.Equal((ushort)65535, (ushort)port);
            Assert.False(OcaUint16.TryParse("65536", CultureInfo.InvariantCulture, out port));
        }

        [Fact]
        public void ClassIdParentWalksUpToTheRootClass()
        {
            OcaClassID vendorFirmwareManager = new OcaClassID(new OcaUint16(1), new OcaUint16(3), new OcaUint16(3), new OcaUint16(0xA025));

            Assert.Equal((ushort)4, (ushort)vendorFirmwareManager.FieldCount);
            // Parent drops the last field, so (1, 3, 3, 0xA025) gives (1, 3, 3).
            Assert.Equal(new OcaClassID(new OcaUint16(1), new OcaUint16(3), new OcaUint16(3)), vendorFirmwareManager.Parent);
            // A one-field ID has no parent, so Parent is null.
            Assert.Null(new OcaClassID(new OcaUint16(1)).Parent);
        }

        [Fact]
        public void VersionsCompareNumericallyFieldByField()
        {
            // Minor 9 against 10 decides the order, whatever the builds are. Compared as text, "9"
            // would sort after "10".
            OcaVersion older = Version(1, 9, 300);
            OcaVersion newer = Version(1, 10, 0);

            Assert.True(older < newer);
            // CompareTo returns exactly -1 for the smaller version, not just any negative number.
            Assert.Equal(-1, older.CompareTo(newer));
            Assert.True(Version(1, 10, 0) == newer);
        }

        [Fact]
        public void MethodIdReadsBackItsLevelAndIndex()
        {
            OcaMethodID beginUpdate = new OcaMethodID(new OcaUint16(3), new OcaUint16(0xA0));

            Assert.Equal((ushort)3, (ushort)beginUpdate.DefLevel);
            Assert.Equal((ushort)0xA0, (ushort)beginUpdate.MethodIndex);
            Assert.True(beginUpdate == new OcaMethodID(new OcaUint16(3), new OcaUint16(0xA0)));
        }

        /// <summary>
        /// OcaVersion is only made by the native side or by deserialization; the test uses the latter.
        /// </summary>
        private static OcaVersion Version(uint major, uint minor, uint build)
        {
            // Fills the named values that the deserialization constructor reads, with Component
            // set to 0. Activator then calls the non-public (SerializationInfo, StreamingContext)
            // constructor.
            SerializationInfo info = new SerializationInfo(typeof(OcaVersion), new FormatterConverter());
            info.AddValue("Major", (object)new OcaUint32(major));
            info.AddValue("Minor", (object)new OcaUint32(minor));
            info.AddValue("Build", (object)new OcaUint32(build));
            info.AddValue("Component", (OcaComponent)0);
            return (OcaVersion)Activator.CreateInstance(typeof(OcaVersion), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { info, new StreamingContext() }, CultureInfo.InvariantCulture);
        }
    }
}
