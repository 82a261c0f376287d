/*
 * Draws a read-only DataGrid text column that can wrap its text and grow each row to fit the
 * tallest wrapped cell. On its first Paint the column takes the grid, its DataView and the grid's
 * row objects, and hooks list, data-source and font events so that the cached row list and the
 * character width stay current. For each row, the first column to paint it measures every column's
 * text and writes the new height into the grid's row object by reflection. It then sets RowNumber
 * on every column, so the other columns painting that row skip the measuring.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    /// <summary>
    /// Custom read-only column that wraps text and adjusts the row height to its content
    /// </summary>
    class MultiLineColumn : DataGridTextBoxColumn
    {
        #region Private Properties
        /// <summary>
        /// Padding in pixels added to each measured text height.
        /// </summary>
        private const  int TEXT_SPACE = 3;
        private StringFormat drawText = new StringFormat();
        /// <summary>
        /// Sample text whose measured width, divided by its 36 characters, gives the average
        /// character width used for the wrapping thresholds.
        /// </summary>
        private const string AVERAGE_CHARACTER = "abcdefghijklmnopqrstuvwxyz0123456789";
        private const int LARGE_COLUMN_WIDTH = 500; 
        /// <summary>
        /// Floor for a row's height, kept even when no column measures taller.
        /// </summary>
        private const int MINIMUM_HEIGHT = 17;
        private bool adjustHeight = true;
        private HorizontalAlignment textAlignment;
        private DataGrid dataGrid;
        /// <summary>
        /// Grid row objects indexed by row number; Paint reads and writes their Height through this
        /// list.
        /// </summary>
        private ArrayList dataGridRows;
        /// <summary>
        /// Stays false until the first adjusted Paint has hooked the events and drawn once.
        /// </summary>
        private bool painted = false;
        private int rowNumber;
        /// <summary>
        /// Width in average characters a column must exceed before its text counts toward row
        /// height; 0 leaves the column out.
        /// </summary>
        private int minimumColumnWidthForWrapping;
        private DataView dataView;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiLineColumn ()
        {
            textAlignment = HorizontalAlignment.Left;
            drawText.Alignment = StringAlignment.Near;
            ReadOnly = true;
            rowNumber = -1;
            minimumColumnWidthForWrapping = 0;
        }
        
        /// <summary>
        /// Gets or sets adjust height mode
        /// </summary>
        public bool AutoAdjustHeight
        {
            set
            {
                // Invalidating makes the grid repaint under the new mode; any exception from the
                // grid is swallowed.
                adjustHeight = value;
                try
                {
                    if (dataGrid != null)
                    {
                        dataGrid.Invalidate();
                    }
                }
                catch (Exception)
                {

                }

            }
            get
            {
                return adjustHeight;
            }
        }
        
        /// <summary>
        /// Gets or sets row number
        /// </summary>
        public int RowNumber
        {
            get {return rowNumber;}
            set {rowNumber = value;}
        }

        /// <summary>
        /// Gets or sets minimum column width
        /// </summary>
        public int MinimumColumnWidthForWrapping
        {
            get { return minimumColumnWidthForWrapping; }
            set { minimumColumnWidthForWrapping = value; }
        }
        
        /// <summary>
        /// Override Edit
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            TextBox.TextAlign = textAlignment;
            TextBox.Multiline = adjustHeight;

            // refresh the rows when the last row is edited
            if (rowNum==source.Count - 1)
            {
                GetDataGridRows();
            }
        }

        /// <summary>
        /// Override Paint
        /// </summary>
        protected override void Paint(
           Graphics graphics,
           Rectangle bounds,
           CurrencyManager source,
           int rowNum,
           Brush backBrush,
           Brush foreBrush,
           bool alignToRight)
        {
            // call the original Paint method if not adjusting height
            if (!adjustHeight)
            {
                base.Paint(
                       graphics,
                       bounds,
                       source,
                       rowNum,
                       backBrush,
                       foreBrush,
                       alignToRight);
                return;
            }

            // With adjustment off the code above hands off to the base painter and skips all
            // row-height logic.
            this.BeginUpdate();
            
            if (!painted)
            {
                // One-time setup: the data source is cast to DataView, so it must be one.
                dataGrid = DataGridTableStyle.DataGrid;

                dataView = (DataView)dataGrid.DataSource;
                dataView.ListChanged += new ListChangedEventHandler(dataView_ListChanged);
                dataGrid.DataSourceChanged += new EventHandler(dataGrid_DataSourceChanged);
                GetDataGridRows();
                TextBox.FontChanged += new EventHandler(TextBox_FontChanged);
            }
            
            // averageCharacterWidth is static and shared by all instances, so one measurement
            // serves every column until a font change resets it to -1.
            if (averageCharacterWidth < 0)
            {
                // The 500-pixel layout width gives the sample room to be measured on one line.
                SizeF sizeF = graphics.MeasureString(AVERAGE_CHARACTER, TextBox.Font, LARGE_COLUMN_WIDTH, drawText);
                averageCharacterWidth = sizeF.Width / AVERAGE_CHARACTER.Length;
            }

            lock (dataGrid)
            {
                graphics.FillRectangle(backBrush, bounds);

                string output = GetColumnValueAtRow(source, rowNum).ToString ();
                
                RectangleF tstRect = new RectangleF (bounds.X, bounds.Y, bounds.Width, bounds.Height);

                // adjust the height of the new text string
                tstRect.Inflate(0, -1);
                
                // Only the first column to paint a row measures it; the loop below stamps rowNum
                // on every column, so later columns of the same row skip this block.
                if (rowNum != RowNumber)
                {
                    DataTable table = dataView.Table;
                    int cellHeight = MINIMUM_HEIGHT;
                    int height;
                    
                    // calculate cell wrapping for columns
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        // Every grid column style is cast to MultiLineColumn, so the table style
                        // must use this class for each column.
                        MultiLineColumn col = (MultiLineColumn)dataGrid.TableStyles[0].GridColumnStyles[c];
                        col.RowNumber = rowNum;

                        // check if minimum column width for wrapping
                        if (col.MinimumColumnWidthForWrapping > 0)
                        {
                            int minimumColumnWidthForWrapping = col.MinimumColumnWidthForWrapping;
                            
                            // calculate minumum width
                            int wrappingWidth = (int) (averageCharacterWidth * minimumColumnWidthForWrapping);

                            // check if width wide enough
                            if (col.Width > wrappingWidth)
                            {
                                // Example: text measuring 45.6 high gives 45 + 3 = 48, which beats
                                // the 17-pixel floor and becomes the row height.
                                height = (int) graphics.MeasureString (dataGrid[rowNum,c].ToString(), col.TextBox.Font, col.Width, drawText).Height + TEXT_SPACE;
                                if (height > cellHeight)
                                    cellHeight = height;
                            }
                        }
                    }
                   
                    height = cellHeight;
                    
                    // set row height if adjusting
                    if (adjustHeight)
                    {
                        try
                        {
                            // The row's Height property is read and written by reflection on the
                            // row object's runtime type.
                            PropertyInfo pi = dataGridRows[rowNum].GetType().GetProperty("Height");
                            int curHeight = (int)pi.GetValue(dataGridRows[rowNum], null);

                            // check if height changed
                            if (height!=curHeight)
                            {
                                // set new height
                                pi.SetValue(dataGridRows[rowNum], height, null);
                                ((EventGrid) dataGrid).RowHeightChanged();
                            }
                        }
                        catch
                        {
                            // A failed lookup, such as a stale row index, reloads the row list for
                            // the next paint.
                            GetDataGridRows();
                        }
                    }

                }
                // draw the new text into the new rectangle
                graphics.DrawString(output,
                                       this.TextBox.Font,
                                        foreBrush,
                                        tstRect, 
                                        drawText);
                // Set under the lock after drawing, so later paints skip the event hooking.
                painted = true;

            }

            this.EndUpdate();
        }

        /// <summary>
        /// Get DataGridRows
        /// </summary>
        private void GetDataGridRows()
        {
            // Finds the grid's DataGridRows getter by reflection, including non-public members.
            MethodInfo propInfo = typeof(DataGrid).GetMethod("get_DataGridRows", BindingFlags.Instance|BindingFlags.Static|BindingFlags.FlattenHierarchy|BindingFlags.IgnoreCase|BindingFlags.Public|BindingFlags.NonPublic);

            // a DataGrid in its DataSourceChanged event handler may not retrieve the new datagridrows
            try
            {
                Array arr = (Array)propInfo.Invoke(dataGrid, null);
                dataGridRows = new ArrayList();

                foreach (object o in arr)
                {
                    // Keeps only objects whose ToString text ends with DataGridRelationshipRow, so
                    // list indices line up with row numbers.
                    if (o.ToString().EndsWith("DataGridRelationshipRow"))
                    {
                        dataGridRows.Add(o);
                    }
                }               
            }
            catch (Exception)
            {
            }

        }
        #region Events       

        /// <summary>
        /// Changes that add, remove, move or reset rows reload the cached row list; value edits
        /// leave it as it is.
        /// </summary>
        private void dataView_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                    GetDataGridRows();
                    break;
            }
        
        }

        private void TextBox_FontChanged(object sender, EventArgs e)
        {
            // -1 makes the next Paint measure the average width again with the new font.
            averageCharacterWidth = -1;
        }

        private void dataGrid_DataSourceChanged(object sender, EventArgs e)
        {
            // Reloads the rows and moves the ListChanged handler from the old view to the new one,
            // so only the current view raises refreshes.
            GetDataGridRows();

            // remove bind to dataview
            if (dataView != null)
            {
                dataView.ListChanged -= new ListChangedEventHandler(dataView_ListChanged);
            }

            // get new dataview
            dataView = (DataView)dataGrid.DataSource;
            
            // add new bind to dataview
            if (dataView != null)
            {
                dataView.ListChanged += new ListChangedEventHandler(dataView_ListChanged);
            }
        }

        #endregion

        /// <summary>
        /// Negative means not yet measured; shared by every instance of the class.
        /// </summary>
        private static float averageCharacterWidth = -1;
    }
}
