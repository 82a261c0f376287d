/*
 * Checks the rules that programs built on these libraries rely on in the process-wide singletons
 * OcfHostInterface, Ocp1HostInterface, OmneoHostInterface and OcaCommandHandlerController. The
 * rules cover log-level filtering, the pre-shared key store, service browsing, the parameters and
 * result of a connect, and the start and stop order. These singletons are shared between tests, so
 * a test that changes them puts them back in a finally block or by calls at its end. The key test
 * leaves the factory key stored under its identity.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Ixdalin.Omneo;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.HostInterface.Interfaces;
using Ixdalin.Omneo.HostInterface.Windows;
using Oca.HostInterface.Interfaces;
using Oca.HostInterface.Windows;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Ocf;
using Oca.Ocp1;
using Xunit;

namespace OcaExt.Tests
{
    /// <summary>
    /// The rules of the host-interface and connection layer that the programs rely on.
    /// </summary>
    public class ConnectionLayerTests
    {
        [Fact]
        public void LogLevelLetsThroughOnlyMessagesAsSevereAsTheLevelSet()
        {
            // Every event raised while the handler is attached lands here, so the assertions see
            // exactly what passed the level filter.
            List<LogMessageEventArgs> received = new List<LogMessageEventArgs>();
            System.EventHandler<LogMessageEventArgs> handler = (sender, e) => received.Add(e);
            OcfHostInterface.Instance.LogMessage += handler;
            try
            {
                // With the level at Warning, the Info call is below the threshold and is dropped,
                // while Error is at least as severe and is raised.
                OcfHostInterface.SetLogLevel(LogLevel.Warning);
                OcfHostInterface.LogInfo("info {0}", 1);
                OcfHostInterface.LogError("error {0}", 2);
            }
            finally
            {
                // Detaching and resetting run even when a call above throws, so the shared
                // instance doesn't keep this handler or the Warning level for later tests.
                OcfHostInterface.Instance.LogMessage -= handler;
                OcfHostInterface.SetLogLevel(LogLevel.Debug);
            }
            // Assert.Single fails on zero or on two messages, so this one line checks both that
            // Info was filtered out and that Error arrived once.
            LogMessageEventArgs only = Assert.Single(received);
            Assert.Equal(LogLevel.Error, only.LogLevel);
            // The message is the format string with its argument filled in, so "error {0}" with 2
            // is raised as "error 2".
            Assert.Equal("error 2", only.Message);
        }

        [Fact]
        public void PreSharedKeyIsReplacedOnlyAfterTheStoredOneIsRemoved()
        {
            // As the ARNI tool does at start: the factory key replaces whatever is stored.
            string identity = "test-identity";
            byte[] old = { 1, 2, 3 };
            // AddPsk returns true when it stores the key and false when a key is already stored
            // under the identity, so a second add never overwrites.
            Assert.True(OcfHostInterface.Instance.AddPsk(identity, old));
            Assert.False(OcfHostInterface.Instance.AddPsk(identity, OmneoHostInterface.GetFactoryDefaultPsk()));
            // Removal needs the key that is currently stored; a different key is refused and
            // leaves the stored one in place.
            Assert.False(OcfHostInterface.Instance.RemovePsk(identity, new byte[] { 9 }));
            Assert.True(OcfHostInterface.Instance.RemovePsk(identity, OcfHostInterface.Instance.GetPsk(identity)));
            Assert.True(OcfHostInterface.Instance.AddPsk(identity, OmneoHostInterface.GetFactoryDefaultPsk()));
            // Assert.Equal compares the two byte arrays element by element, not by reference.
            Assert.Equal(OmneoHostInterface.GetFactoryDefaultPsk(), OcfHostInterface.Instance.GetPsk(identity));
        }

        [Fact]
        public void BrowsingReportsTheServiceRecordOfItsRegistrationTypeOnly()
        {
            // Two services are announced: one under "_oca._tcp." with TXT entries and one under
            // "_ocasec._tcp." without them; the browse below must report only the first.
            global::OcaNative.HostInterfaceNative.AnnounceService("amp-1", "_oca._tcp.", "local.", "amp-1.local.", "127.0.0.1", 65000, new[] { "txtvers=1", "modelGUID=0102030405060708" });
            global::OcaNative.HostInterfaceNative.AnnounceService("sec-1", "_ocasec._tcp.", "local.", "sec-1.local.", "127.0.0.1", 65001, null);
            List<Ocp1Service> found = new List<Ocp1Service>();
            using (OmneoServiceBrowser browser = OmneoHostInterface.Instance.RetrieveServiceBrowser())
            {
                // Adds from reply callbacks go through a lock on the list.
                browser.ServiceBrowseReply += (sender, e) => { lock (found) { found.Add(e.Service); } };
                Assert.Equal(ZeroConfStatusCode.SUCCESS, browser.Browse(0, Ocp1Network.InsecureRegistrationType, Ocp1Network.LocalRegistrationDomain, true));
                // Polls at most 50 times 20 ms, about one second, and stops as soon as the first
                // reply is in.
                for (int i = 0; i < 50 && found.Count == 0; i++)
                {
                    Thread.Sleep(20);
                }
                browser.Terminate(true);
            }
            // The reply's service stays readable after the reply, as the configurator keeps it.
            Ocp1Service service = Assert.Single(found);
            // The full name joins instance, type and domain: "amp-1" + "._oca._tcp." + "local."
            // gives "amp-1._oca._tcp.local.".
            Assert.Equal("amp-1._oca._tcp.local.", service.FullName);
            Assert.Equal("127.0.0.1", service.HostIpAddress);
            Assert.Equal((ushort)65000, service.Port);
            Assert.Contains("modelGUID=0102030405060708", service.TxtRecord);
            // Both announcements are withdrawn so they don't stay registered after the test.
            global::OcaNative.HostInterfaceNative.WithdrawService("amp-1", "_oca._tcp.", "local.");
            global::OcaNative.HostInterfaceNative.WithdrawService("sec-1", "_ocasec._tcp.", "local.");
        }

        [Fact]
        public void ConnectWithParametersToAnUnknownHostGivesTheInvalidSession()
        {
            Ocp1ConnectParameters parameters = new Ocp1ConnectParameters(new OcaString("192.0.2.1"), (ushort)65000, SocketNetworkProtocolType.Udp, null, new OcaString("dev"), true, new OcaString("OCA-PSK"), new byte[512]);
            // The getters return the values passed to the constructor, after the casts from their
            // wrapper types.
            Assert.Equal((ushort)65000, (ushort)parameters.Port);
            Assert.Equal(SocketNetworkProtocolType.Udp, parameters.SocketNetworkProtocolType);
            Assert.True((bool)parameters.Secure);
            // Connect reports the failure by returning OcaSessionID.Invalid instead of throwing.
            Assert.Equal(OcaSessionID.Invalid, OcaCommandHandlerController.Instance.Connect((OcaONo)9000u, parameters));
        }

        [Fact]
        public void StartSequenceOfTheProgramsRunsWithoutError()
        {
            // The start as the network configurator runs it: the three host interfaces, the director, the OMNEO
            // network object in the root block, then the command handler controller; the stop undoes it in reverse.
            OcfHostInterfaceWindowsFactory ocfFactory = new OcfHostInterfaceWindowsFactory(new byte[] { 1, 2, 3 }, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "OcaExt.Tests", "OmneoHostInterfaceConfig.ini"));
            Ocp1HostInterfaceWindowsFactory ocp1Factory = new Ocp1HostInterfaceWindowsFactory();
            OmneoHostInterfaceWindowsFactory omneoFactory = new OmneoHostInterfaceWindowsFactory();
            Assert.True(OcfHostInterface.Instance.Initialize(ocfFactory, 0, 0, 0, 0));
            Assert.True(Ocp1HostInterface.Instance.Initialize(ocp1Factory, 0, 0, 0, SupportedIpControlNetwork.IPv4));
            Assert.True(OmneoHostInterface.Instance.Initialize(omneoFactory, 0, 0));
            // ConstructObjects runs before OcaBlock.RootBlock is used to hold the network object.
            OcaDirector director = new OcaDirector(new OcaDeviceBuilder(), (ushort)0, false, true);
            Assert.True(director.ConstructObjects());
            OmneoOcp1Network network = new OmneoOcp1Network((OcaONo)9000u, true, new List<Ocp1NetworkSystemInterfaceID>(), new List<string>(), false, new List<OmneoDeviceType> { OmneoDeviceType.Nap });
            Assert.True((bool)OcaBlock.RootBlock.AddObject(network));
            // Initialize runs only after the network has been added to the root block, and Startup
            // only after Initialize.
            Assert.True((bool)network.Initialize(0, 0, 0, 4096u));
            Assert.Equal(OcaStatus.OK, network.Startup());
            ReadOnlyCollection<OcaNetworkSystemInterfaceID> interfaces;
            // The call must succeed once Startup has run; the list it returns is not checked.
            Assert.Equal(OcaStatus.OK, network.GetSystemInterfaces(out interfaces));
            // The object number is the 9000 given to the constructor.
            Assert.Equal(9000u, (uint)network.ObjectNumber);
            Assert.True(OcaCommandHandlerController.Instance.Initialize(4096u));

            // Teardown runs in reverse: the command handler controller first, then the network is
            // shut down, torn down and removed from the root block by its object number. After
            // that the director's objects are destroyed, the host interfaces are closed from last
            // to first, and the factories are disposed at the very end.
            OcaCommandHandlerController.Instance.Shutdown();
            network.Shutdown();
            network.Teardown();
            OcaBlock.RootBlock.RemoveObject(network.ObjectNumber);
            director.DestructObjects();
            network.Dispose();
            OmneoHostInterface.Instance.Terminate();
            OmneoHostInterface.Instance.Dispose();
            Ocp1HostInterface.Instance.Terminate();
            Ocp1HostInterface.Instance.Dispose();
            OcfHostInterface.Instance.Terminate();
            omneoFactory.Dispose();
            ocp1Factory.Dispose();
            ocfFactory.Dispose();
        }
    }
}
