/*
 * Wraps one browse reply from a service browser together with the security settings to use when
 * connecting. Hostname and ModelGUID are read lazily from the reply and cached in fields once they
 * are non-empty. After that, reassigning Service does not change them.
 */
using Oca.HostInterface.Interfaces;
using System;
using System.Linq;

namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public class OmneoConnectInfo
    {
        private string _hostname = "";
        private string _modelGUID = "";
        private static readonly string s_modelGUID = "modelGUID";
        private static readonly char s_txtRecordSplitCharacter = '=';

        public OmneoConnectInfo(ServiceBrowseReplyEventArgs args, Ocp1ServiceBrowser browser, bool secure, bool useDefaultKey, string identity, string passPhrase)
        {
            Service = args;
            Browser = browser;
            Secure = secure;
            UseDefaultkey = useDefaultKey;
            SecureIdentity = identity;
            PassPhrase = passPhrase;
        }

        public ServiceBrowseReplyEventArgs Service { get; set; }
        public Ocp1ServiceBrowser Browser { get; set; }
        public bool Secure { get; set; }
        public bool UseDefaultkey { get; set; }
        public string SecureIdentity { get; set; }
        public string PassPhrase { get; set; }
        public string Hostname
        {
            get
            {
                // Because of the empty-string check, a null or empty name is read again on every
                // access.
                if (string.IsNullOrEmpty(_hostname) &&
                     Service != null && Service.Service != null && Service.Service.TxtRecord != null)
                {
                    _hostname = Service.Service.Name;
                }
                return _hostname;
            }
        }
        public string ModelGUID
        {
            get
            {
                if (String.IsNullOrEmpty(_modelGUID) &&
                    Service != null && Service.Service != null && Service.Service.TxtRecord != null)
                {
                    // Each entry containing modelGUID is split on '=' and the second part is kept,
                    // so "modelGUID=ABC" gives "ABC"; a later matching entry overwrites an earlier
                    // one.
                    foreach (String txtRecord in Service.Service.TxtRecord)
                    {
                        if (txtRecord.Contains(s_modelGUID))
                        {
                            String[] splitStr = txtRecord.Split(s_txtRecordSplitCharacter);
                            _modelGUID = splitStr[1];
                        }
                    }
                }
                return _modelGUID;
            }
        }
    }
}
