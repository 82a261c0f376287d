/*
 * Decodes a fault event that appends one board string after the FaultEvent fields, read through
 * OpenInterfaceMessage.ReadString.
 */
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /*<summary>Fault in the communication between internal devices</summary>*/
    [ClassId(0x0046743C)]
    public class DET_InternalCommunicationFault : FaultEvent
    {
        /// <summary>
        /// Holds the board text as read from the payload; no other code here sets it.
        /// </summary>
        private string m_Board;
        public string Board
        {
            get { return m_Board; }
        }
        public override Int32 Size
        {
            get
            {
                // 4 bytes plus StringLength of the board text, matching the single string read in
                // Unmarshal.
                return base.Size
                     + 4 + OpenInterfaceMessage.StringLength(m_Board) // Board
                ;
            }
        }
        public override void Unmarshal(System.IO.BinaryReader r)
        {
            base.Unmarshal(r);

            m_Board = OpenInterfaceMessage.ReadString(r);

        }
    }
}
