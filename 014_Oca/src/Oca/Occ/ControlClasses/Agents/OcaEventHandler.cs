using Interop.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// Abstract agent that exposes only the method ID that OnEvent calls use.
    /// </summary>
    public abstract class OcaEventHandler : OcaAgent
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaMethodID OnEventMethodID
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaMethodID)Module1.amjj();
            }
        }
    
    
        protected OcaEventHandler() : base()
        {
            return;
        }
    
    }
}
