/*
 * Event arguments that carry a single server DiagEvent to handlers. The event is exposed as a data
 * contract member, while the field behind it is marked NonSerialized.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    using System;
    using Ixdalin.PRAESENSA.OpenInterface;
    using Ixdalin.PRAESENSA.LoggingApplication.Library;
    using System.Runtime.Serialization;
    
    #region DiagEventChangedEventArgs

    [DataContract]
    class DiagEventChangedEventArgs : EventArgs
    {
        [NonSerialized]
        private DiagEvent diagEvent;

        public DiagEventChangedEventArgs(DiagEvent diagEvent)
        {
            this.diagEvent = diagEvent;
        } 

        [DataMember]
        public DiagEvent Event
        {
            get
            {
                return this.diagEvent;
            }
        }
    } 
    #endregion
}
