using System;

namespace Ixdalin.CAP.OCP.Data
{
    /// <summary>
    /// Base of the C# representations of the data an OCP event carries. It holds the native event data
    /// it was made for; the native side owns that data.
    /// </summary>
    public abstract class OcpEventData : IDisposable
    {
        private unsafe global::OcaNative.OcpEventData* m_native;

        protected unsafe OcpEventData(global::OcaNative.OcpEventData* native)
        {
            m_native = native;
        }

        protected unsafe global::OcaNative.OcpEventData* Native => m_native;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                ReleaseNative();
            }
        }

        private unsafe void ReleaseNative()
        {
            m_native = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
