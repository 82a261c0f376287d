/*
 * Decodes a fault event that carries one severity value after the FaultEvent fields, read as a
 * 4-byte unsigned integer.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Delay in the audio tunnel</summary>*/
    [ClassId(0x0046743A)]
    public class DET_AudioDelayFault : FaultEvent
    {
        private Severity m_Severity;
        /*<summary>Severity of the fault</summary>*/
        public Severity Severity
        {
            get { return m_Severity; }
        }
        public override Int32 Size
        {
            get
            {
                // The 4 bytes match the single ReadUInt32 in Unmarshal.
                return base.Size
                     + 4  // Severity
                ;
            }
        }
        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);

            // Must follow base.Unmarshal, because the severity sits after the base fields in the
            // payload.
            m_Severity = (Severity)r.ReadUInt32();
        }
    }
}
