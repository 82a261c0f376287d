/*
 * Holds a fixed-size grid in a rectangular array whose first index is X and second is Y. Both
 * extents are set at construction and reported back as OcaUint16.
 */
using System;
using System.Collections.Generic;

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// A two-dimensional list (X columns by Y rows), as the matrix members are reported.
    /// </summary>
    [Serializable]
    public sealed class OcaList2D<T>
    {
        private T[,] m_items;

        public OcaList2D(OcaUint16 sizeX, OcaUint16 sizeY)
        {
            // A zero for either size gives an empty grid; the extents do not change afterwards.
            m_items = new T[(ushort)sizeX, (ushort)sizeY];
        }

        public OcaUint16 SizeX
        {
            get
            {
                return (OcaUint16)(ushort)m_items.GetLength(0);
            }
        }

        public OcaUint16 SizeY
        {
            get
            {
                return (OcaUint16)(ushort)m_items.GetLength(1);
            }
        }

        /// <summary>
        /// Valid indexes run from 0 to SizeX - 1 and from 0 to SizeY - 1; others throw
        /// IndexOutOfRangeException.
        /// </summary>
        public T this[int x, int y]
        {
            get
            {
                return m_items[x, y];
            }
            set
            {
                m_items[x, y] = value;
            }
        }
    }
}
