/*
 * Carries the matrix coordinate reported by a property-change event. The session, context blob,
 * emitter object number and change type go to the base event arguments.
 */
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    public class OcaMatrixCoordinateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Oca.Occ.DataTypes.BlockMatrix.OcaMatrixCoordinate m_matrixCoordinate;

        public Oca.Occ.DataTypes.BlockMatrix.OcaMatrixCoordinate MatrixCoordinate
        {
            get { return m_matrixCoordinate; }
        }

        /// <summary>
        /// Internal, so only this assembly builds these. The coordinate is set once here and read
        /// through a getter with no setter.
        /// </summary>
        internal OcaMatrixCoordinateChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo,
            Oca.Occ.DataTypes.BlockMatrix.OcaMatrixCoordinate matrixCoordinate, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_matrixCoordinate = matrixCoordinate;
        }
    }
}
