/*
 * Gives derived classes two steps for talking to the device at a fixed default address: connecting
 * to read its configuration, then writing a configuration back. Each step runs inside a progress
 * dialog. ConnectToDefault disconnects first, runs ExecuteConnectDefault, and hands back the
 * configuration. WriteConfiguration passes a configuration to ExecuteWriteConfiguration. Both
 * worker methods return their results through the progress object's ReturnValue. The device
 * connection is shared state: after a successful connect it stays open until WriteConfiguration,
 * DisconnectFromDefaultArni or Dispose closes it.
 */
using System;
using System.Windows.Forms;
using Oca.Occ.DataTypes.Framework;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.Gui;
using Ixdalin.Omneo.Arni.Interfaces;
using Ixdalin.Omneo.Arni.UI.Properties;

namespace Ixdalin.Omneo.Arni.UI
{
    public class ArniWizardBase : BaseClass
    {
        /// <summary>
        /// Result of a connect or write step; CancelPressed means the progress dialog closed with a
        /// result other than OK.
        /// </summary>
        protected enum ConnectionStatus
        {
            OK,
            CancelPressed,
            Failed
        }

        const string DEFAULT_ARNI_IP_ADDRESS = "192.168.0.1";

        OcaONo m_networkONo;
        IArniDevice m_arniDevice = null;

        //
        // Constructors/destructors

        protected ArniWizardBase(OcaONo networkONo, IArniDevice arniDevice)
        {
            m_networkONo = networkONo;
            m_arniDevice = arniDevice;
        }

        //
        // Connection support functions

        protected void DisconnectFromDefaultArni()
        {
            m_arniDevice.Disconnect();
        }
        /// <summary>
        /// Returns OK only when the dialog ends with OK and its ReturnValue is an
        /// ArniConfiguration, which is then placed in cfg; otherwise cfg stays null. On any other
        /// outcome the device is disconnected, so only a successful call leaves the connection open
        /// for the caller.
        /// </summary>
        protected ConnectionStatus ConnectToDefault(out ArniConfiguration cfg)
        {
            // Make sure the connection is not already active somewhere
            m_arniDevice.Disconnect();

            ConnectionStatus status = ConnectionStatus.Failed;
            cfg = null;
            using(ProgressForm progForm = new ProgressForm(Resources.WizardConnectingToDefault, Resources.WizardConnectingToDefault, true, ExecuteConnectDefault, null))
            { 
                if (DialogResult.OK == progForm.ShowDialog())
                {
                    // A failed connect sets ReturnValue to null, which ends up here and leaves
                    // status Failed.
                    if (null != progForm.ReturnValue &&
                        null != (cfg = progForm.ReturnValue as ArniConfiguration))
                    {
                        status = ConnectionStatus.OK;
                    }
                }
                else
                    status = ConnectionStatus.CancelPressed;
            }

            if (status != ConnectionStatus.OK)
                m_arniDevice.Disconnect();

            return status;
        }
        /// <summary>
        /// Passes cfg to the worker as the first element of the parameter array.
        /// </summary>
        protected ConnectionStatus WriteConfiguration(ArniConfiguration cfg)
        {
            ConnectionStatus status = ConnectionStatus.Failed;
            using (ProgressForm progForm = new ProgressForm(Resources.WizardApplyingToDefault, Resources.WizardApplyingToDefault, false, ExecuteWriteConfiguration, new object[] { cfg }))
            {
                if (DialogResult.OK == progForm.ShowDialog())
                {
                    // ReturnValue holds the bool result of SetConfiguration.
                    if ((bool)progForm.ReturnValue)
                        status = ConnectionStatus.OK;
                    // In either case, disconnect from the default ARNI
                    m_arniDevice.Disconnect();
                }
                else
                    status = ConnectionStatus.CancelPressed;
            }

            return status;
        }

        /// <summary>
        /// Runs inside the progress dialog. If the user aborted while Connect was running, it sets
        /// no return value, calls no Ready and only disconnects.
        /// </summary>
        void ExecuteConnectDefault(IProgress iProgress, object[] parms)
        {
            ArniConfiguration cfg = null;

            iProgress.SetAction(Resources.WizardConnectingToDefault);
            ArniStatus arniStatus = m_arniDevice.Connect(m_networkONo, DEFAULT_ARNI_IP_ADDRESS);
            if (!iProgress.Aborted)
            {
                if (arniStatus == ArniStatus.OK)
                {
                    iProgress.SetAction(Resources.WizardConnectingGettingConfig);
                    cfg = m_arniDevice.GetConfiguration();

                    iProgress.ReturnValue = cfg;
                    iProgress.Ready(Resources.WizardConnectingToDefaultSuccess);
                    return;
                }
                else
                {
                    iProgress.ReturnValue = null;
                    iProgress.Ready(Resources.WizardConnectingToDefaultFailed);
                    return;
                }
            }

            // Reached only after an abort.
            m_arniDevice.Disconnect();
        }
        void ExecuteWriteConfiguration(IProgress iProgress, object[] parms)
        {
           ArniConfiguration cfg = parms[0] as ArniConfiguration;
            
            bool rstatus = m_arniDevice.SetConfiguration(cfg, null);

            iProgress.ReturnValue = rstatus;
            if (rstatus)
                iProgress.Ready(Resources.WizardApplyingToDefaultSuccess);
            else
                iProgress.Ready(Resources.WizardApplyingToDefaultFailed);
        }
        /// <summary>
        /// Disconnects the device only on explicit disposal and only while not yet disposed; the
        /// finally block makes the base disposal run even if Disconnect throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!Disposed)
                {
                    if (disposing)
                    {
                        if (m_arniDevice != null)
                            m_arniDevice.Disconnect();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
