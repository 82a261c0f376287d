/*
 * Turns the process arguments into a security mode, an optional PSK identity and passphrase, and a
 * network adapter index, and builds the localized usage text shown when they are rejected. Parse
 * creates an instance whose constructor reads the usage strings from application resources and
 * lists every IPv4 adapter description. It then walks the arguments, applies cross-checks, and
 * reports success through the static OptionsOk flag rather than the return value. OptionsOk has to
 * be read right after Parse, since the next Parse call resets it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixdalin.Praesensa.NetworkConfigurator.Gui.Common;
using Ixdalin.Praesensa.NetworkConfigurator.Library;


namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    public class CommandLineOptions
    { 
        /// <summary>
        /// Needs Application.Current with its resources loaded, because every label comes from
        /// FindResource. The usage list is built on every Parse, even when the arguments turn out
        /// valid.
        /// </summary>
        public CommandLineOptions()
        {
            var labelusage = (string)Application.Current.FindResource("commandlineparameters_txt_usage");
            var labelidentity = (string)Application.Current.FindResource("commandlineparameters_txt_identity");
            var labelpassphrase = (string)Application.Current.FindResource("commandlineparameters_txt_passphrase");
            var labelnetworkindex = (string)Application.Current.FindResource("commandlineparameters_txt_interfaceindex");
            var usageline1 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_1");
            var usageline2 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_2");
            var usageline3 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_3");
            var usageline4 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_4");
            var usageline5 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_5");
            var usageline6 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_6");
            var usageline7 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_7");
            var usageline8 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_8");
            var usageline9 = (string)Application.Current.FindResource("commandlineparameters_txt_usage_line_9");

            // The first line is the synopsis: a label, a tab, then the four switches with
            // localized placeholders. The lines after it pair each switch with its two description
            // lines.
            _usage.Add( labelusage +"\t[-s] [-u " + labelidentity +"] [-p \"" + labelpassphrase + " \"] [-ni " + labelnetworkindex +"]");
            _usage.Add("");
            _usage.Add("-s\t"+usageline1);
            _usage.Add("\t" + usageline2);
            _usage.Add("-u\t" + usageline3); 
            _usage.Add("\t" +usageline4);
            _usage.Add("-p\t" +usageline5 );
            _usage.Add("\t" + usageline6);
            _usage.Add("-ni\t" + usageline7);
            _usage.Add("\t" + usageline8);
            _usage.Add("");
            _usage.Add(usageline9);
            _usage.Add("");
             
            // Adapters appear by description only, one line each, after the ninth usage line.
            var dictionary = NetworkInterfaces.GetNetworkIP4Interfaces();
            foreach (var networkInfo in dictionary.Values)
            {
                _usage.Add(networkInfo.Description); 
            }
        }

        /// <summary>
        /// Static, so it reflects only the most recent Parse call and is shared by every instance.
        /// </summary>
        public static bool OptionsOk { get; set; }

        private readonly List<string> _usage = new List<string>();
        public List<string> Usage
        {
            get { return _usage;  }
        }

        public SecurityOptions SecurityOption { get; set; }
        public string PskIdentity { get; set; }
        public string Passphrase { get; set; }
        /// <summary>
        /// Interface index of the chosen adapter. Stays null in the result when parsing failed.
        /// </summary>
        public uint? NetworkAdapter { get; set; }

        /// <summary>
        /// Unknown switches, and a switch that needs a value but has none, set OptionsOk to false
        /// and stop the loop. With no arguments OptionsOk is set to true before the adapter checks.
        /// </summary>
        public static CommandLineOptions Parse(string[] args)
        {
            var result = new CommandLineOptions();
            bool parameterSecure = false;
            string parameterPskIdentity = null;
            string parameterPassphrase = null;
            // Locals gather the values so the result's properties are filled only after every
            // check has passed.
            uint? parameterNetworkIndex = null;

            OptionsOk = true;
            if (args != null && args.Length > 0)
            {
                int counter = 0;

                // The loop stops at the first rejected argument because OptionsOk is part of its
                // condition.
                while (counter < args.Length && OptionsOk)
                {
                    try
                    {
                        string arg = args[counter];
                        switch (arg)
                        {
                            case "-s":
                                parameterSecure = true;
                                counter += 1;
                                break;

                            case "-u":
                                // A value-taking switch given last makes args[counter + 1] throw
                                // IndexOutOfRangeException. The catch below turns that into a
                                // parse failure.
                                parameterPskIdentity = args[counter + 1];
                                counter += 2;
                                break;

                            case "-p":
                                parameterPassphrase = args[counter + 1];
                                // Removes every double quote, not only surrounding ones; for
                                // example a"b becomes ab.
                                parameterPassphrase = parameterPassphrase.Replace("\"", "");
                                counter += 2;
                                break;

                            case "-ni":
                                {
                                    uint n;
                                    // A value that is not a valid uint is ignored without failing,
                                    // but it is still consumed. The first adapter is then picked
                                    // as the default further down.
                                    if (uint.TryParse(args[counter + 1], out n))
                                    {
                                        parameterNetworkIndex = n;
                                    }
                                }
                                counter += 2;
                                break;

                            default:
                                // The counter is not advanced; the false flag ends the loop
                                // through its condition.
                                OptionsOk = false;
                                break;
                        }
                    }
                    catch (global::System.Exception ex)
                    {
                        System.Console.WriteLine("Failed to parse command line options: {0}", ex.Message);
                        OptionsOk = false;
                    }
                }
            }

            if (OptionsOk)
            {
                // Either -u or -p implies secure mode, but both must be present. For example, -u
                // alone sets OptionsOk to false.
                if (parameterPskIdentity != null || parameterPassphrase != null)
                {
                    parameterSecure = true;
                    OptionsOk = parameterPskIdentity != null && parameterPassphrase != null;
                }
            }

            if (OptionsOk)
            {
                // Trace: -s alone gives SecureDefault, "-u id -p pw" gives Secure with both
                // values, and no switches gives Unsecure.
                SecurityOptions securityOption = parameterSecure ? SecurityOptions.Secure : SecurityOptions.Unsecure;
                // With no PSK identity, -s means SecureDefault; without -s the scan stays unsecure.
                if (parameterSecure && parameterPskIdentity == null)
                {
                    securityOption = SecurityOptions.SecureDefault;
                }

                var networkInterfaces = NetworkInterfaces.GetNetworkIP4Interfaces();
                if (!parameterNetworkIndex.HasValue && networkInterfaces.Count > 0)
                {
                    // Without -ni, the first key in the dictionary's enumeration order is used.
                    parameterNetworkIndex = networkInterfaces.Keys.First();
                }
                // The count test short-circuits before .Value, which is still null when there are
                // no adapters. An -ni index that is not a key makes the options invalid.
                OptionsOk = networkInterfaces.Count > 0 && networkInterfaces.ContainsKey(parameterNetworkIndex.Value);

                result.SecurityOption = securityOption;
                result.PskIdentity = parameterPskIdentity;
                result.Passphrase = parameterPassphrase;
                result.NetworkAdapter = parameterNetworkIndex;
            }

 
            // On failure the result holds only its usage text and default property values.
            return result;
        }
    }
}
