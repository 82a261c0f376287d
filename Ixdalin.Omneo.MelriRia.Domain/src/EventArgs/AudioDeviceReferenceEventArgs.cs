using System;

namespace Ixdalin.Omneo.MelriRia.Domain.EventArgs
{
    /// <summary>
    /// Custom event arguments for audio device events
    /// </summary>
    public class AudioDeviceReferenceEventArgs : System.EventArgs
    {
        private Guid m_deviceReferenceID;

        #region Properties

        /// <summary>
        /// The device reference that triggered the event
        /// </summary>
        public Guid DeviceReferenceID
        {
            get { return m_deviceReferenceID; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Carries only the identifier of the device reference; the value is fixed at construction.
        /// </summary>
        public AudioDeviceReferenceEventArgs( Guid deviceReferenceID )
        {
            m_deviceReferenceID = deviceReferenceID;
        }

        #endregion Constructors
    }
}
