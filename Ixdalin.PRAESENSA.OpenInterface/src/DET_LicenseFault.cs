/*
 * Decodes a license fault event that adds one License value after the FaultEvent fields, read as a
 * 4-byte unsigned integer.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Fault in a software license</summary>*/
    [ClassId(0x00467441)]
    public class DET_LicenseFault : FaultEvent
    {

        private License m_LicenseType;
        /*<summary>License type</summary>*/
        public License LicenseType
        {
            get { return m_LicenseType; }
        }

        public override Int32 Size
        {
            get
            {
                // The 4 bytes match the single ReadUInt32 in Unmarshal.
                return base.Size
                 + 4  // LicenseType
                ;
            }
        }

        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);

            // Must follow base.Unmarshal, since the license value comes after the base fields.
            m_LicenseType = (License)r.ReadUInt32();
        }
    }
}
