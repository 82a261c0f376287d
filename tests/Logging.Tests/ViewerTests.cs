/*
 * Drives the log viewer's options window and its print path through reflection, reaching private
 * controls and event handlers by name. The options test stores a server name through the OK
 * handler and reads it back through a newly built settings object. A finally block then puts the
 * earlier value back. The print tests draw on an in-memory bitmap instead of a printer. One test
 * checks for dark pixels near the top of the page; the other checks that pages after the first,
 * laid out from where the grid starts on page one, stay within the page height.
 */
using System;
using System.Data;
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
        /// <summary>
        /// Reads a private instance field by name. If no such field exists, GetField returns null
        /// and the GetValue call throws NullReferenceException.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void Options_OkStoresTheServerNameForTheNextConnection()
        {
            // Holds the value in force before the test so the finally block can restore it,
            // because the test changes stored settings and not just the window.
            string stored = new OptionsWindow().ServerName;
            try
            {
                OptionsWindow options = new OptionsWindow();
                ((TextBox)Field(options, "textServer")).Text = "localhost:19452";
                // Invokes the private OK handler directly, with a null sender, so the window's
                // save path runs without the window being shown.
                options.GetType().GetMethod("ok_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(options, new object[] { null, EventArgs.Empty });

                // The settings are read once per start: a new settings object reads what was stored.
                PersistentSettings next = (PersistentSettings)Activator.CreateInstance(typeof(PersistentSettings), true);
                // This can only match if the OK handler persisted the value, because next came
                // from the non-public constructor and not from getInstance.
                Assert.Equal("localhost:19452", next.ServerName);
            }
            finally
            {
                // Writes the earlier name back through the shared instance so later runs and tests
                // see the original server.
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
                // With a white background, any pixel whose red component is below 128 counts as
                // drawn ink.
                graphics.Clear(Color.White);
                // The page bounds match the 850 by 1100 bitmap, and the margin bounds start 50 in
                // from the left and top, giving a 750 by 1000 area.
                PrintPageEventArgs arguments = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings());
                // Calls the private PrintPage handler with a null sender, in the same way a
                // PrintDocument would for a single page.
                window.GetType().GetMethod("printDocument_PrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, arguments });

                // The handler must leave HasMorePages false, which means the shown events end on
                // this page.
                Assert.False(arguments.HasMorePages);
                bool drawn = false;
                // Scans only the top 200 rows and every second column, and stops at the first dark
                // pixel. Finding one shows that the handler drew something near the top of the
                // page.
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

        [Fact]
        public void Print_LaterPagesBreakWhereTheGridStartOnPageOneSaysSo()
        {
            // Uses 180 single-column rows so the grid can run past one page.
            DataTable table = new DataTable("Events");
            table.Columns.Add("Text");
            for (int i = 0; i < 180; i++)
            {
                table.Rows.Add("Event " + i);
            }
            // The grid and style exist only in memory. The style's single 100-wide column maps the
            // Text column.
            DataGrid grid = new DataGrid();
            grid.DataSource = table.DefaultView;
            DataGridTableStyle style = new DataGridTableStyle();
            style.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Text", HeaderText = "Text", Width = 100 });
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics graphics = Graphics.FromImage(page))
            using (Font font = new Font("Arial", 8))
            {
                // As the viewer's first print: offset 0 given, the grid starts below the captions of page 1.
                PrinterHelper first = new PrinterHelper(graphics, 50, 0);
                // Moves the start down by 300 to stand in for the captions above the grid before
                // counting pages.
                first.IncrementYPosition(300);
                int pages = first.CalculateGridRequiredPages(grid, font, font, style, PrintRange.AllPages);
                // Repeats the count from the first helper's resulting Y position, plus the same
                // 300. The page count must not change.
                PrinterHelper again = new PrinterHelper(graphics, 50, first.YPosition);
                again.IncrementYPosition(300);
                Assert.Equal(again.CalculateGridRequiredPages(grid, font, font, style, PrintRange.AllPages), pages);
                // Each later page gets its own helper, seeded with that Y position, and must end
                // within the visible clip height. Page 1 itself is not drawn here.
                for (int number = 2; number <= pages; number++)
                {
                    PrinterHelper helper = new PrinterHelper(graphics, 50, first.YPosition);
                    helper.DrawGridToPrinter(grid, font, font, style, number, PrintRange.AllPages);
                    Assert.True(helper.YPosition <= graphics.VisibleClipBounds.Height, "page " + number + " of " + pages);
                }
            }
        }
    }
}
