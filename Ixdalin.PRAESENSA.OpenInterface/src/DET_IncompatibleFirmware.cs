/*
 * Decodes a fault event that appends two strings, the current and the expected firmware version,
 * after the FaultEvent fields, each read through OpenInterfaceMessage.ReadString.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Incompatible firmware</summary>*/
    [ClassId(0x0046740E)]
    public class DET_IncompatibleFirmware : FaultEvent
    {
        private string m_Current;
        /*<summary>The current version of a firmware that is flagged as faulty</summary>*/
        public string Current
        {
            get { return m_Current; }
        }
        private string m_Expected;
        /*<summary>The firmware that is expected</summary>*/
        public string Expected
        {
            get { return m_Expected; }
        }
        public override Int32 Size
        {
            get
            {
                // Each string adds 4 bytes plus StringLength of its text, listed in the same order
                // Unmarshal reads them, so both must change together.
                return base.Size
                     + 4 + OpenInterfaceMessage.StringLength(m_Current) // Current
                     + 4 + OpenInterfaceMessage.StringLength(m_Expected) // Expected
                ;
            }
        }
        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);

            // Current is read before Expected; swapping these reads would swap the two values.
            m_Current = OpenInterfaceMessage.ReadString(r);

            m_Expected = OpenInterfaceMessage.ReadString(r);

        }
    }
}
