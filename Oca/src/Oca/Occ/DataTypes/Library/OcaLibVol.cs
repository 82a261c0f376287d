using System;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// One volume of a library: its name, and the data of the library's volume type.
    /// </summary>
    [Serializable]
    public sealed class OcaLibVol<TLibVolClass>
    {
        private OcaString m_name;

        private TLibVolClass m_data;

        public OcaLibVol(OcaString name, TLibVolClass data)
        {
            m_name = name;
            m_data = data;
        }

        public OcaString Name
        {
            get
            {
                return m_name;
            }
        }

        public TLibVolClass Data
        {
            get
            {
                return m_data;
            }
        }
    }
}
