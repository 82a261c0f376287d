/*
 * Builds a general-group diagnostic event from an Open Interface event and, for some event types,
 * composes its extra information text. Configuration restore, backup and save events get a
 * localized detail text built from resource format strings. Each flag is shown as a localized
 * restored or not restored word, or backed up or not backed up word, and configuration IDs use the
 * invariant culture. Certificate changes get a type and signature pair, and InControl events carry
 * the call station group name. Types in the plain list are accepted without extra text, and any
 * other type is only logged.
 */
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using System;
using System.Globalization;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	class GeneralEvent: DiagEvent
	{
        //extra info strings
        private const string SN                                 = "Sn";
        private const string CONFIGURATIONRESTOREDDETAILS       = "ConfigurationRestoredDetails";
        private const string RESTORED                           = "Restored";
        private const string NOTRESTORED                        = "NotRestored";
        private const string CONFIGURATIONBACKUPCREATEDDDETAILS = "ConfigurationBackupCreatedDetails";
        private const string BACKEDUP                           = "BackedUp";
        private const string NOTBACKEDUP                        = "NotBackedUp";
        private const string CONFIGURATIONSAVEDDETAILS          = "ConfigurationSavedDetails";
        private const string SECURITYCERTIFICATEDETAILS         = "{0}: {1}";

		public GeneralEvent( Ixdalin.PRAESENSA.OpenInterface.DiagEvent diagEvent, Ixdalin.PRAESENSA.OpenInterface.TOIActionType actionType )
			:base( diagEvent, actionType )
		{
			// type is not assigned in this constructor, so the switch sees the value the base
			// constructor left in it.
			group = EventGroup.General;

            //add extra information for some event types: step 1 - the server might have to trnslate some event types to messges (text or voice)
            switch(type)
            {
                case EventType.ConfigurationRestored:
                    //add detail text
                    Ixdalin.PRAESENSA.OpenInterface.DET_ConfigurationRestored configurationRestored;
                    // The cast requires diagEvent to be the detail class that matches its event
                    // type; otherwise it throws InvalidCastException.
                    configurationRestored =  (Ixdalin.PRAESENSA.OpenInterface.DET_ConfigurationRestored)diagEvent;
                    // The resource format takes three values, in order: configuration settings,
                    // security settings and messages, each shown as the Restored or NotRestored
                    // text.
                    extraInformation = string.Format(ServerApplication.getInstance().GetResourceString(CONFIGURATIONRESTOREDDETAILS),
                                            (configurationRestored.ConfigurationSettingsRestored?ServerApplication.getInstance().GetResourceString(RESTORED):ServerApplication.getInstance().GetResourceString(NOTRESTORED)),
                                            (configurationRestored.SecuritySettingsRestored?ServerApplication.getInstance().GetResourceString(RESTORED):ServerApplication.getInstance().GetResourceString(NOTRESTORED)),
                                            (configurationRestored.MessagesRestored?ServerApplication.getInstance().GetResourceString(RESTORED):ServerApplication.getInstance().GetResourceString(NOTRESTORED)));
                    break;

                case EventType.ConfigurationBackupCreated:
                    //add detail text
                    Ixdalin.PRAESENSA.OpenInterface.DET_ConfigurationBackupCreated configurationBackedUp;
                    configurationBackedUp=  (Ixdalin.PRAESENSA.OpenInterface.DET_ConfigurationBackupCreated)diagEvent;
                    // This format takes four values: three backed-up flags, then the configuration
                    // ID, formatted with the invariant culture so its digits do not depend on the
                    // server's culture settings.
                    extraInformation = string.Format(ServerApplication.getInstance().GetResourceString(CONFIGURATIONBACKUPCREATEDDDETAILS),
                        (configurationBackedUp.ConfigurationBackedUp?ServerApplication.getInstance().GetResourceString(BACKEDUP):ServerApplication.getInstance().GetResourceString(NOTBACKEDUP)),
                        (configurationBackedUp.SecurityConfigurationBackedUp?ServerApplication.getInstance().GetResourceString(BACKEDUP):ServerApplication.getInstance().GetResourceString(NOTBACKEDUP)),
                        (configurationBackedUp.MessagesBackedUp?ServerApplication.getInstance().GetResourceString(BACKEDUP):ServerApplication.getInstance().GetResourceString(NOTBACKEDUP)),
                        configurationBackedUp.ConfigurationId.ToString(CultureInfo.InvariantCulture));
                    break;

                case EventType.ConfigurationSaved:
                    //add detail text
                    Ixdalin.PRAESENSA.OpenInterface.DET_ConfigurationSaved configurationSaved;
                    configurationSaved=  (Ixdalin.PRAESENSA.OpenInterface.DET_ConfigurationSaved)diagEvent;
                    extraInformation = string.Format(ServerApplication.getInstance().GetResourceString(CONFIGURATIONSAVEDDETAILS), configurationSaved.ConfigurationId.ToString(CultureInfo.InvariantCulture));
                    break;

                case EventType.SecurityCertificateChanged:
                    Ixdalin.PRAESENSA.OpenInterface.DET_SecurityCertificateChanged securityCertificateChanged;
                    securityCertificateChanged = (Ixdalin.PRAESENSA.OpenInterface.DET_SecurityCertificateChanged)diagEvent;
                    // The enum names of Type and SignatureType are used as resource keys, and the
                    // two texts are joined as "type: signature".
                    extraInformation = string.Format(SECURITYCERTIFICATEDETAILS,
                        ServerApplication.getInstance().GetResourceString(securityCertificateChanged.Type.ToString()),
                        ServerApplication.getInstance().GetResourceString(securityCertificateChanged.SignatureType.ToString()));
                    break;

                case EventType.InControl:
                    Ixdalin.PRAESENSA.OpenInterface.DET_InControl inControl;
                    inControl = (Ixdalin.PRAESENSA.OpenInterface.DET_InControl)diagEvent;
                    // For InControl, the extra information is only the call station group name.
                    extraInformation = inControl.CallStationGroupName;
                    break;

                //nothing to do for these events other than handle them
                case EventType.EvacAcknowledge:
                case EventType.EvacReset:
                case EventType.EvacSet:
                case EventType.SCStartup:
                case EventType.OpenInterfaceConnect:
                case EventType.OpenInterfaceDisconnect:
                case EventType.UnitConnect:
                case EventType.CallLoggingSuspended:
                case EventType.CallLoggingResumed:
                case EventType.UserLogIn:
                case EventType.UserLogOut:
                case EventType.UserLogInFailed:
                case EventType.OpenInterfaceConnectFailed:
                case EventType.BackupPowerModeStart:
                case EventType.BackupPowerModeEnd:
                case EventType.DemoteToBackup:
                    break;

                //catching all other
                default:
                    // An unknown type still produces a general event; the log line is the only
                    // sign of it.
                    ServerApplication.getInstance().Log(string.Format("Unknown/unhandled general event: type={0}", type.ToString()));
                    break;
            }
            
		}
	}
}
