/*
 * Abstract event data holding a session, a context blob and an emitter object number. Derived
 * classes must supply all three through the only constructor, and they are exposed read-only
 * afterwards.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies.Events
{
    public abstract class OcaEventArgs : System.EventArgs
    {
        private Oca.Occ.DataTypes.Framework.OcaSessionID m_sessionID;
        private Oca.Occ.DataTypes.OcaBlob m_context;
        private Oca.Occ.DataTypes.Framework.OcaONo m_emitterONo;
    
        public Oca.Occ.DataTypes.Framework.OcaSessionID SessionID
        {
            get
            {
                return this.m_sessionID;
            }
        }
        public Oca.Occ.DataTypes.OcaBlob Context
        {
            get
            {
                return this.m_context;
            }
        }
        public Oca.Occ.DataTypes.Framework.OcaONo EmitterONo
        {
            get
            {
                return this.m_emitterONo;
            }
        }
    
        protected OcaEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context, Oca.Occ.DataTypes.Framework.OcaONo emitterONo) : base()
        {
            this.m_sessionID = sessionID;
            // The context blob is kept as the same reference that was passed in.
            this.m_context = context;
            this.m_emitterONo = emitterONo;
            return;
        }
    }
}
