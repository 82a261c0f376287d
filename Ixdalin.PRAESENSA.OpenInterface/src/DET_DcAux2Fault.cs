/*
 * Decodes a fault event with no payload beyond the FaultEvent fields, selected by its ClassId.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Fault in 24V for fail safe links</summary>*/
    [ClassId(0x00467414)]
    public class DET_DcAux2Fault : FaultEvent
    {
        public override Int32 Size
        {
            get
            {
                // Stays equal to the base size while Unmarshal reads nothing extra.
                return base.Size;
            }
        }
        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }
}
