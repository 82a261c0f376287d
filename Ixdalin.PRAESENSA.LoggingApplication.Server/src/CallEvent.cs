/*
 * Turns an Open Interface call diagnostic event into a logged call event. The base constructor
 * takes the common fields. This constructor then sets the group to Call and copies the call id
 * when the event is a CallDiagEventV2. It builds extraInformation from a resource format string
 * chosen by the event type. Each case casts the incoming event to the detail class of its type, so
 * the type and the class must agree. Types with no case leave extraInformation unset here and are
 * only written to the application log.
 */
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using Ixdalin.PRAESENSA.OpenInterface;
using System;
using System.Globalization;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// A call event. It carries the id of the call; the details of the call go to extraInformation.
    /// </summary>
    class CallEvent : DiagEvent
    {
        //extra info strings
        private const string CALLSTARTDETAILS          = "CallStartDetails";
        private const string CALLENDDETAILS            = "CallEndDetails";
        private const string CALLABORTED               = "CallAborted";
        private const string CALLCHANGERESOURCEDETAILS = "CallChangeResourceDetails";
        private const string CALLTIMEOUTDETAILS        = "CallTimeOutDetails";
        private const string CALLRESETDETAILS          = "CallResetDetails";

        /// <summary>
        /// Stays 0 when the event is not a CallDiagEventV2.
        /// </summary>
        private int callId;

        public CallEvent(Ixdalin.PRAESENSA.OpenInterface.DiagEvent diagEvent, TOIActionType actionType)
            : base(diagEvent, actionType)
        {
            group = EventGroup.Call;

            CallDiagEventV2 callEvent = diagEvent as CallDiagEventV2;
            if (callEvent != null)
            {
                callId = (int)callEvent.CallId;
            }

            ServerApplication application = ServerApplication.getInstance();
            switch (type)
            {
                case EventType.CallStartV2:
                case EventType.CallRestart:
                    DET_CallStartDiagEventV2 callStart = (DET_CallStartDiagEventV2)diagEvent;
                    // The four values fill {0} to {3} of the resource string; the priority uses
                    // the invariant culture so the number reads the same on every locale.
                    extraInformation = string.Format(application.GetResourceString(CALLSTARTDETAILS),
                        callStart.Priority.ToString(CultureInfo.InvariantCulture), callStart.AudioInput, callStart.MessageNames, callStart.OutputNames);
                    break;

                case EventType.CallEndV2:
                    DET_CallEndDiagEventV2 callEnd = (DET_CallEndDiagEventV2)diagEvent;
                    extraInformation = string.Format(application.GetResourceString(CALLENDDETAILS), callEnd.StopReason.ToString());
                    // An aborted call gets the aborted text after a space, as "<end details>
                    // <aborted text>".
                    if (callEnd.Aborted)
                    {
                        extraInformation += " " + application.GetResourceString(CALLABORTED);
                    }
                    break;

                case EventType.CallChangeResourceV2:
                    DET_CallChangeResourceDiagEventV2 changeResource = (DET_CallChangeResourceDiagEventV2)diagEvent;
                    extraInformation = string.Format(application.GetResourceString(CALLCHANGERESOURCEDETAILS), changeResource.Removed, changeResource.Added);
                    break;

                case EventType.CallTimeOutV2:
                    extraInformation = string.Format(application.GetResourceString(CALLTIMEOUTDETAILS), ((DET_CallTimeoutDiagEventV2)diagEvent).Unreached);
                    break;

                case EventType.CallReset:
                    extraInformation = string.Format(application.GetResourceString(CALLRESETDETAILS), ((DET_CallResetDiagEvent)diagEvent).ResetReason.ToString());
                    break;

                //catching all other
                default:
                    // Nothing is thrown, so the event is still built and logged, only without call
                    // details.
                    application.Log(string.Format("Unknown/unhandled call event: type={0}", type.ToString()));
                    break;
            }
        }

        public int CallId
        {
            get
            {
                return this.callId;
            }
        }
    }
}
