/*
 * Keeps audio routing pinned to a locked snapshot by running a timer that either cleans up flow
 * connections or restores the snapshot through FlowConnectionService. Setting Locked to true
 * captures FlowManager's current connections and writes them to StoredAudio.xml. Initialize(true)
 * reads that file back, so a lock can outlast a restart. Initialize must run before any tick
 * happens, and Shutdown removes the timer and event handlers again. LoadRouting applies a routing
 * file once, without the timer.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.Timers;

using Ixdalin.Omneo.Gui;

using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
	public class RestoreManager : IDisposable
    {
        #region Static Interface

        private static readonly String STORED_AUDIO_FILE = Path.Combine(GuiConstants.UserDataFolder, "StoredAudio.xml");

        private static RestoreManager s_singleton = new RestoreManager();

        /// <summary>
        /// Returns the eagerly created instance, and makes a new one only if the field is null.
        /// </summary>
        public static RestoreManager Instance
        {
            get
            {
                if (null == s_singleton)
                {
                    s_singleton = new RestoreManager();
                }
                return s_singleton;
            }
        }

        #endregion Static Interface

        #region Instance Declarations
        private const Double GC_INTERVAL = 5000;
        private const Int32 CLEANUP_RATIO = 3;

        private System.Timers.Timer m_timer = null;
        private bool m_bInitialized = false;

        private ActiveConnections m_lockedConnections = null;

        private int m_iTimerCounter = 0;

        public Boolean Locked
        {
            get { return (null != m_lockedConnections); }    
            set 
            {
                // Locking when already locked keeps the first snapshot, so its file is not
                // rewritten.
                if (value)
                {
                    if (null == m_lockedConnections)
                    {
                        //Store current connections.
                        m_lockedConnections = FlowManager.Instance.Connections;
                        m_lockedConnections.Store(STORED_AUDIO_FILE);
                    }
                }
                else
                {
                    // Unlocking only clears the in-memory snapshot and leaves the stored file in
                    // place.
                    m_lockedConnections = null;
                }
            }
        }

        #endregion Instance Declarations

        #region Public Interface

        public Boolean Initialize(Boolean isLocked)
        {
			bool bSuccess = false;

            // A second call changes nothing and returns false, because bSuccess stays false.
            if (false == m_bInitialized && null == m_timer)
            {
                if (isLocked)
                {
                    // If loading fails, the timer still starts and the manager runs unlocked, so
                    // every tick only cleans up.
                    m_lockedConnections = ActiveConnections.Load(STORED_AUDIO_FILE);
					if (m_lockedConnections != null)
					{
						bSuccess = true;
					}
					else
					{
						OcfHostInterface.LogError("Failed to load audio file {0}", STORED_AUDIO_FILE);
					}
                }
                else
                {
                    bSuccess = true;
                }

                m_timer = new System.Timers.Timer(GC_INTERVAL);
                m_timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
                FlowConnectionService.Instance.CleanupFinished += new EventHandler<CleanupFinishedEventArgs>(OnCleanupFinished);
                FlowConnectionService.Instance.RestoreFinished += new EventHandler<RestoreFinishedEventArgs>(OnRestoreFinished);
                m_timer.Start();
                m_bInitialized = true;
            }

			return bSuccess;
        }

        public void Shutdown()
        {
            if (true == m_bInitialized)
            {
                // Removing a new delegate instance works because delegates compare equal when
                // their target and method match.
                FlowConnectionService.Instance.CleanupFinished -= new EventHandler<CleanupFinishedEventArgs>(OnCleanupFinished);
                FlowConnectionService.Instance.RestoreFinished -= new EventHandler<RestoreFinishedEventArgs>(OnRestoreFinished);
                if (null != m_timer)
                {
                    m_timer.Elapsed -= new ElapsedEventHandler(OnTimerElapsed);
                    m_timer.Stop();
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
            m_bInitialized = false;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private RestoreManager() { }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_timer != null)
            {
                m_timer.Elapsed -= new ElapsedEventHandler(OnTimerElapsed);
                m_timer.Stop();
                m_timer.Dispose();
                m_timer = null;
            }
        }


        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The counter goes up on every tick, because the left operand is always evaluated.
            // With counter values 0,1,2,3 the ticks run cleanup, restore, restore, cleanup. When
            // unlocked, every tick cleans up instead.
            if ((m_iTimerCounter++ % CLEANUP_RATIO == 0) || (m_lockedConnections == null))
            {
                // Every third time, perform a cleanup.
                // Also clean up whenever no connections are locked.
                FlowConnectionService.Instance.Cleanup();
            }
            else
            {
                FlowConnectionService.Instance.RestoreRouting(m_lockedConnections, true);
            }
        }

        private void OnCleanupFinished(object sender, CleanupFinishedEventArgs e)
        {

        }

        private void OnRestoreFinished(object sender, RestoreFinishedEventArgs e)
        {

        }

        /// <summary>
        /// Returns false, and changes no routing, when the file does not load to a connection set.
        /// </summary>
        public static Boolean LoadRouting(String fileName)
        {
            Boolean bRet = false;

            // Load connections from file, if it exists.
            ActiveConnections newConnections = ActiveConnections.Load(fileName);
            if (null != newConnections)
            {
                FlowConnectionService.Instance.RestoreRouting(newConnections, true);
                bRet = true;
            }
            return bRet;
        }

        #endregion Public Interface
    }
}
