/*
 * Decodes a fault event whose payload holds only the FaultEvent fields, matched to this type by
 * its ClassId.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Fault in the battery charger</summary>*/
    [ClassId(0x00467431)]
    public class DET_ChargerSupplyVoltageTooLowFault : FaultEvent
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
