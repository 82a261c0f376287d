using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Ixdalin.PRAESENSA.LoggingApplication.Client;
using Xunit;

namespace Logging.Tests
{
    public class ViewerTests
    {
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void Options_OkStoresTheServerNameForTheNextConnection()
        {
            string stored = new OptionsWindow().ServerName;
            try
            {
                OptionsWindow options = new OptionsWindow();
                ((TextBox)Field(options, "textServer")).Text = "localhost:19452";
                options.GetType().GetMethod("ok_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(options, new object[] { null, EventArgs.Empty });

                // The settings are read once per start: a new settings object reads what was stored.
                PersistentSettings next = (PersistentSettings)Activator.CreateInstance(typeof(PersistentSettings), true);
                Assert.Equal("localhost:19452", next.ServerName);
            }
            finally
            {
                PersistentSettings.getInstance().ServerName = stored;
            }
        }

        [Fact]
        public void Print_DrawsTheShownEventsPage()
        {
            // No printer here: the page is drawn on a bitmap as a print preview would.
            MainWindow window = MainWindow.getInstance();
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                PrintPageEventArgs arguments = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings());
                window.GetType().GetMethod("printDocument_PrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, arguments });

                Assert.False(arguments.HasMorePages);
                bool drawn = false;
                for (int y = 0; y < 200 && !drawn; y++)
                {
                    for (int x = 0; x < 850 && !drawn; x += 2)
                    {
                        drawn = page.GetPixel(x, y).R < 128;
                    }
                }
                Assert.True(drawn);
            }
        }
    }
}
