using System;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Threading;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// This class encompasses the data associated with the key interface index.
    /// Note that if more criteria are necessary (i.e. Operational status), they can be stored here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class InterfaceData
    {
        #region Members

        /// <summary>
        /// Set only by the constructor. The properties have no setters, so an instance never
        /// changes.
        /// </summary>
        int m_interfaceIndex;
        string m_interfaceName;
        string m_dsnSuffix;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public InterfaceData(int index, string name, string dnsSuffix)
        {
            this.m_interfaceIndex = index;
            this.m_interfaceName = name;
            this.m_dsnSuffix = dnsSuffix;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Interface index.
        /// </summary>
        public int InterfaceIndex
        {
            get { return m_interfaceIndex; }
        }

        /// <summary>
        /// Name of the interface.
        /// </summary>
        public string InterfaceName
        {
            get { return m_interfaceName; }
        }

        /// <summary>
        /// DNSSuffix, determined from using the GetIPProperties method off the NetworkInterface class.
        /// </summary>
        public string DNSSuffix
        {
            get { return m_dsnSuffix; }
        }

        #endregion
    }

    /// <summary>
    /// Results go back through ref parameters. Any value the chosen path does not assign keeps what
    /// the caller passed in.
    /// </summary>
    public static class NICSelector
    {
        #region Methods

        public static void SelectNIC(
            string title,
            string userHint,
            bool listIPv4,
            bool listIPv6,
            ref int selectedIndex,
            ref string selectedIndexName,
            ref string dnsSuffix,
            ref bool isIPv6NIC,
            ref UnicastIPAddressInformationCollection unicastAddresses)
        {
            // With no owner, the dialog is shown directly on the calling thread.
            SelectNIC(null, title, userHint, listIPv4, listIPv6, ref selectedIndex, ref selectedIndexName, ref dnsSuffix, ref isIPv6NIC, ref unicastAddresses);
        }

        /// <summary>
        /// selectedIndex and isIPv6NIC are also inputs: they give the dialog its initial adapter
        /// and IP version. On Cancel every ref argument keeps its input value.
        /// </summary>
        public static void SelectNIC(
            Form owner,
            string title,
            string userHint,
            bool listIPv4,
            bool listIPv6,
            ref int selectedIndex,
            ref string selectedIndexName,
            ref string dnsSuffix,
            ref bool isIPv6NIC,
            ref UnicastIPAddressInformationCollection unicastAddresses)
        {
            // We'll need this in amongst a few if statements.
            DialogResult dialogResult;

            // Create the NIC selector components for each version of IP,
            // based on whether the caller would like to list that type.
            Dictionary<int, InterfaceData> ipv4Data = listIPv4 ? new Dictionary<int, InterfaceData>() : null;
            // A null map stands for a family the caller did not ask for. The dialog treats null as
            // having no adapters.
            Dictionary<int, InterfaceData> ipv6Data = listIPv6 ? new Dictionary<int, InterfaceData>() : null;

            // We'll need this map between the selection dialog's index and the NetworkInterfaces.
            Dictionary<int, NetworkInterface> ipv4NICs = new Dictionary<int, NetworkInterface>();
            // Keyed like the data maps, so a chosen index can be traced back to its
            // NetworkInterface for the unicast addresses.
            Dictionary<int, NetworkInterface> ipv6NICs = new Dictionary<int, NetworkInterface>();
            
            // An adapter is listed for a family only if it is up, is not loopback, supports that
            // family, reports that family's properties and has at least one unicast address of
            // that family. One adapter can appear in both lists.
            foreach (NetworkInterface currentNIC in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Requirement #2: Skip the NIC if it is not up.
                if (OperationalStatus.Up == currentNIC.OperationalStatus)
                {
                    // Requirement #3: Skip the NIC if it's a loopback interface type
                    if (NetworkInterfaceType.Loopback != currentNIC.NetworkInterfaceType)
                    {
                        // Only add the NIC if the caller would like to add IPv4 NICs and this NIC supports it.
                        if (listIPv4 && currentNIC.Supports(NetworkInterfaceComponent.IPv4))
                        {
                            // Determine the DNS suffix and check the IPv4 properties simultaneously, while obtaining the
                            // IPv4 interface index
                            IPInterfaceProperties ipProps = currentNIC.GetIPProperties();
                            IPv4InterfaceProperties ipv4Props = null;
                            if (ipProps != null) { ipv4Props = ipProps.GetIPv4Properties(); }
                            if (ipv4Props != null)
                            {
                                UnicastIPAddressInformationCollection addresses = currentNIC.GetIPProperties().UnicastAddresses;
                                if (addresses != null)
                                {
                                    bool foundIPv4Address = false;
                                    foreach (var address in addresses)
                                    {
                                        if (AddressFamily.InterNetwork == address.Address.AddressFamily)
                                        {
                                            // only list out NIC if there's at least 1 IPv4 address.
                                            foundIPv4Address = true;
                                            // One address of the family is enough to list the
                                            // adapter.
                                            break;
                                        }
                                    }

                                    // Keyed by the IPv4 index. Dictionary.Add throws
                                    // ArgumentException if two adapters report the same index. The
                                    // display name is the description plus the index, such as
                                    // "Ethernet (12)", formatted with the invariant culture.
                                    if (foundIPv4Address)
                                    {
                                        // We can display NICs in whatever manner we would like.
                                        ipv4Data.Add(ipv4Props.Index, new InterfaceData(ipv4Props.Index, String.Format(CultureInfo.InvariantCulture, "{0} ({1})", currentNIC.Description, ipv4Props.Index), ipProps.DnsSuffix));

                                        // Maintain this out-of-band mapping for easy lookups later.
                                        ipv4NICs.Add(ipv4Props.Index, currentNIC);
                                    }
                                }
                            }

                        }

                        // Only add the NIC if the caller would like to add IPv6 NICs and this NIC supports it.
                        if (listIPv6 && currentNIC.Supports(NetworkInterfaceComponent.IPv6))
                        {
                            // Determine the DNS suffix and check the IPv6 properties simultaneously, while obtaining the
                            // IPv6 interface index
                            IPInterfaceProperties ipProps = currentNIC.GetIPProperties();
                            IPv6InterfaceProperties ipv6Props = null;
                            // Mono does not implement the IPv6 interface properties: the adapter is then not listed for IPv6.
                            if (ipProps != null) { try { ipv6Props = ipProps.GetIPv6Properties(); } catch (NotImplementedException) { } }
                            if (ipv6Props != null)
                            {
                                UnicastIPAddressInformationCollection addresses = currentNIC.GetIPProperties().UnicastAddresses;
                                if (addresses != null)
                                {
                                    bool foundIPv6Address = false;
                                    foreach (var address in addresses)
                                    {
                                        if (AddressFamily.InterNetworkV6 == address.Address.AddressFamily)
                                        {
                                            // only list out NIC if there's at least 1 IPv6 address.
                                            foundIPv6Address = true;
                                            break;
                                        }
                                    }

                                    // Same rule as for IPv4, keyed by the IPv6 properties' Index.
                                    if (foundIPv6Address)
                                    {
                                        // We can display NICs in whatever manner we would like.
                                        ipv6Data.Add(ipv6Props.Index, new InterfaceData(ipv6Props.Index, String.Format(CultureInfo.InvariantCulture, "{0} ({1})", currentNIC.Description, ipv6Props.Index), ipProps.DnsSuffix));

                                        // Maintain this out-of-band mapping for easy lookups later.
                                        ipv6NICs.Add(ipv6Props.Index, currentNIC);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Requirement #6: If more than one NIC (depending on which radio buttons enabled), then prompt for user to select one.
            if ((listIPv4 && (ipv4Data.Count > 1)) || (listIPv6 && (ipv6Data.Count > 1)))
            {
                // Shown only when a requested family has two or more adapters. The other family is
                // passed along too, so its single adapter is also offered.
                using (NICSelectionDialog dialog = new NICSelectionDialog(title, userHint, ipv4Data, ipv6Data))
                {
                    // Configure the default state of the radio buttons
                    dialog.UseIPv6 = isIPv6NIC || !listIPv4;

                    // Configure the dialog with the default selected index from the caller
                    dialog.SelectedIndex = selectedIndex;

                    // Display the dialog
                    dialogResult = DialogResult.None;
                    // Show the dialog on the owner's UI thread if we're in a background thread, else show it directly
                    using (AutoResetEvent semaphore = new AutoResetEvent(false))
                    {
                        // If we're in a background thread, let's invoke the owner's UI and show the dialog
                        if (null != owner && owner.InvokeRequired)
                        {
                            // The dialog runs on the owner's UI thread while this thread blocks on
                            // the event below. dialogResult is therefore read only after the user
                            // closes the dialog.
                            owner.BeginInvoke(new MethodInvoker(delegate()
                          {
                              dialogResult = dialog.ShowDialog(owner);

                              // Set only after ShowDialog returns, so the waiting thread sees the
                              // final dialogResult.
                              semaphore.Set();
                          })
                          );
                        }
                        else
                        {
                            // We're on the main UI thread here...directly show the dialog.
                            dialogResult = dialog.ShowDialog(owner);

                            // Set here too, so the shared WaitOne below returns immediately.
                            semaphore.Set();
                        }

                        // Blocks only on the BeginInvoke path. On the direct path the event is
                        // already set.
                        semaphore.WaitOne();
                    }

                    // Requirement #8 is handled by the NICSelectionDialog.
                    // If the user clicked cancel, do not modify the selected index from what it was passed in.
                    if (DialogResult.OK == dialogResult)
                    {
                        // Set the selected index and DNS.
                        selectedIndex = dialog.SelectedIndex;

                        // set the selected index name
                        if (listIPv4 && !dialog.UseIPv6)
                        {
                            // The IP version comes from the dialog's radio buttons and the key
                            // from its combo box, so the lookup uses that family's map.
                            dnsSuffix = ipv4Data[selectedIndex].DNSSuffix;
                            selectedIndexName = ipv4Data[selectedIndex].InterfaceName;
                        }
                        else if (listIPv6)
                        {
                            // Reached when IPv6 was chosen or IPv4 was not requested.
                            dnsSuffix = ipv6Data[selectedIndex].DNSSuffix;
                            selectedIndexName = ipv6Data[selectedIndex].InterfaceName;
                        }

                        // Save off the network type the user selected.
                        isIPv6NIC = dialog.UseIPv6;

                        // Save off the underlying NIC data.
                        unicastAddresses = (isIPv6NIC ? ipv6NICs : ipv4NICs)[selectedIndex].GetIPProperties().UnicastAddresses;
                    }
                }
            }
            // Requirement #7: If only one NIC (depending on which radio buttons enabled), then use it and handle the error if none existed.
            else if (listIPv4 && (ipv4Data.Count > 0))
            {
                // The outer tests ruled out more than one entry, so this loop runs once and takes
                // the only key.
                foreach (int index in ipv4Data.Keys)
                {
                    selectedIndex = index;
                }

                // selectedIndexName is not assigned on this single-adapter path and keeps the
                // caller's value.
                dnsSuffix = ipv4Data[selectedIndex].DNSSuffix;
                isIPv6NIC = false;

                // Save off the underlying NIC data.
                unicastAddresses = ipv4NICs[selectedIndex].GetIPProperties().UnicastAddresses;
            }
            else if (listIPv6 && (ipv6Data.Count > 0))
            {
                // Exactly one IPv6 entry exists here, and no IPv4 adapter was listed.
                foreach (int index in ipv6Data.Keys)
                {
                    selectedIndex = index;
                }

                dnsSuffix = ipv6Data[selectedIndex].DNSSuffix;
                isIPv6NIC = true;

                // Save off the underlying NIC data.
                unicastAddresses = ipv6NICs[selectedIndex].GetIPProperties().UnicastAddresses;
            }
            else
            {
                // Requirement #9: Handle no NIC cases.
                selectedIndexName = "No available network interfaces";
                // 0 marks that nothing was found. dnsSuffix, isIPv6NIC and unicastAddresses keep
                // the caller's values.
                selectedIndex = 0;
            }

            // Reduce the heap size requirements so that deleted objects (dictionaries) can be GC'ed faster
            ipv4NICs.Clear();
            ipv6NICs.Clear();
        }
        #endregion
    }
}
