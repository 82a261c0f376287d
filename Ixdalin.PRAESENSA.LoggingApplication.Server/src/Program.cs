/*
 * Starts the logging server from the desktop. It first applies an optional culture name from the
 * first argument, restoring the saved cultures if that name is rejected. It then builds a net.tcp
 * channel to the detector endpoint of an already running server. If building the channel raises
 * none of the three caught exceptions, a server is taken as detected: an error is shown and the
 * singleton is disposed. Otherwise control passes to ServerApplication.Initialize.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Ixdalin.PRAESENSA.LoggingApplication.Library;
using System.ServiceModel;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>

    /// Main entry point for the application.

    /// </summary>

    static class Program
    {
        /// <summary>
        /// Resource keys resolved through ServerApplication.GetResourceString, which uses the main
        /// window culture once that window exists.
        /// </summary>
        private const string LOGGINGSERVER_ALREADY_ACTIVE = "LoggingServerAlreadyActive";
        private const string SOCKET_TIME_OUT = "SocketTimeOut";
        /// <summary>
        /// The default port number on which the server listens for connections.
        /// </summary>
        private const int DEFAULT_PORT_NUMBER = 19451;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Store culture of current thread
            CultureInfo currentUICulture = Thread.CurrentThread.CurrentUICulture;
            // Both cultures are saved first so that either catch block can undo a partly applied
            // argument.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                if(args.Length != 0)
                { 
                    // Set culture for current thread
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[0]);
                    // A two-letter name such as "de" sets only the UI culture. A longer name such
                    // as "de-DE" also sets the formatting culture.
                    if (args[0].Length > 2)
                    {
                        Thread.CurrentThread.CurrentCulture = new CultureInfo(args[0]);
                    }
                }
            }
            catch (ArgumentException exception)
            {
                MessageBox.Show(exception.Message + "  Using the default Culture.", "Logging Application Client");
                // Reset culture
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
            catch (NotSupportedException exception)
            {
                MessageBox.Show(exception.Message + "  Using the default Culture.", "Logging Application Client");
                // Reset culture
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }

            // Starts true and is cleared only by one of the three catch blocks below, so a channel
            // created without an exception counts as a running server.
            bool bLoggingServerDetected = true;
            bool bPortNumberBindingError = false;

            try
            {
                NetTcpBinding netTcp = new NetTcpBinding(SecurityMode.None);
                EndpointAddress address = new EndpointAddress("net.tcp://localhost:" + (DEFAULT_PORT_NUMBER + 1) + "/loggingapplicationserverdetector");
                ChannelFactory<ILoggingApplicationServerDetector> channelFactory = new ChannelFactory<ILoggingApplicationServerDetector>(netTcp, address);

                ILoggingApplicationServerDetector channel = channelFactory.CreateChannel();
                // Any exception raised here, or while creating the channel, decides detection
                // through the catch blocks below.
                channel.ToString();
            }
            catch (System.TimeoutException)
            {
                bLoggingServerDetected = false;
            }
            catch (System.ServiceModel.CommunicationException)
            {
                bLoggingServerDetected = false;
            }
            catch (System.Net.Sockets.SocketException)
            {
                bLoggingServerDetected = false;
            }

            if (bLoggingServerDetected || bPortNumberBindingError)
            {
                if (bLoggingServerDetected) //Logging Server is already available
                {
                    MessageBox.Show(null, 
                        ServerApplication.getInstance().GetResourceString(LOGGINGSERVER_ALREADY_ACTIVE),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else //Time out is occurred during creating the channel  
                {
                    MessageBox.Show(null,
                       ServerApplication.getInstance().GetResourceString(SOCKET_TIME_OUT),
                       Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

                // Logging Server is already active, dispose the application
                ServerApplication.getInstance().Dispose();
                // Returning here ends the process without opening service hosts or writing the
                // started event.
                return;
            }

            Application.EnableVisualStyles();
            Application.DoEvents();
            // Initialize checks the OpenInterface library, opens the service hosts and blocks in
            // Application.Run until the application exits.
            ServerApplication.getInstance().Initialize();
        }
    }
}
