/*
 * Decodes a fault event whose payload holds only the FaultEvent fields, matched to this type by
 * its ClassId.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Control output failure, current too high</summary>*/
    [ClassId(0x0046744A)]
    public class DET_ControlOutputLineFault : FaultEvent
    {
        public override Int32 Size
        {
            get
            {
                // No bytes follow the base fields, so the size is exactly the base size.
                return base.Size;
            }
        }
        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }
}
