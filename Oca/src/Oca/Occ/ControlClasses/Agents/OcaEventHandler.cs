/*
 * Abstract agent base for event handlers; its static property asks the native library for the
 * event callback's method ID on every read, with nothing cached.
 */
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Agents
{
    public abstract class OcaEventHandler : OcaAgent
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaMethodID OnEventMethodID
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaMethodID)global::OcaNative.Module1.OcaEventHandler_GetOnEventMethodID();
            }
        }
    
    
        protected OcaEventHandler() : base()
        {
            return;
        }
    
    }
}
