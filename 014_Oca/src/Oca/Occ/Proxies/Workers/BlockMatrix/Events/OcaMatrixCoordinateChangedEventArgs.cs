using Interop.DataTypes.Framework;

namespace Oca.Occ.Proxies.Workers.BlockMatrix.Events
{
    /// <summary>
    /// Notification payload for a change of the matrix coordinate property. The coordinate is fixed
    /// at construction and exposed read-only.
    /// </summary>
    public class OcaMatrixCoordinateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
    {
        private Interop.DataTypes.BlockMatrix.OcaMatrixCoordinate m_matrixCoordinate;

        public Interop.DataTypes.BlockMatrix.OcaMatrixCoordinate MatrixCoordinate
        {
            get { return m_matrixCoordinate; }
        }

        /// <summary>
        /// Internal, so only this assembly builds these from incoming notifications. Session,
        /// context, emitter and change type go to the base class.
        /// </summary>
        internal OcaMatrixCoordinateChangedEventArgs(Interop.DataTypes.Framework.OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, Interop.DataTypes.Framework.OcaONo emitterONo,
            Interop.DataTypes.BlockMatrix.OcaMatrixCoordinate matrixCoordinate, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_matrixCoordinate = matrixCoordinate;
        }
    }
}
