/*
 * Decodes a fault event that adds no fields to FaultEvent.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    [ClassId(0x0046740A)]
    public class DET_Fan2Fault : FaultEvent
    {
        public override Int32 Size
        {
            get
            {
                // Equal to the base size because Unmarshal reads nothing further.
                return base.Size;
            }
        }
        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }
}
