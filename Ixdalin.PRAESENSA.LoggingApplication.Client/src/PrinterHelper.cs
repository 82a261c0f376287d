using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
    class PrinterHelper
    {
        private float yPosition;
        private Graphics graphics;
        private float topMargin;

        private float initialYOffset;

        /// <summary>
        /// initialYOffset is replaced by the current yPosition when page 1 is drawn, so the
        /// constructor value only matters if a later page is drawn first.
        /// </summary>
        public PrinterHelper(Graphics graphics, float topMargin, float initialYOffset)
        {
            this.graphics = graphics;
            // Content starts topMargin below the printable top; the page number sits just above
            // this line.
            this.yPosition = graphics.VisibleClipBounds.Top + topMargin;
            this.topMargin = topMargin;
            this.initialYOffset = initialYOffset;
        }

        public void IncrementYPosition(float increment)
        {
            this.yPosition += increment;
        }

        public float YPosition
        {
            get { return yPosition; }
        }

        /// <summary>
        /// Draws a string on the printer
        /// </summary>
        /// <param name="text">The string to be drawn</param>
        /// <param name="font">The font used to draw text</param>
        /// <param name="fieldNumber">The field we are drawing in - will have the yPos reset to the line directly below this field</param>
        /// <param name="fieldWidths">The relative field widths based on report width (our reports are from 0 -> 1) think about it -> percentage widths</param>
        /// <returns>The size of the font rectangle</returns>
        public SizeF DrawStringToPrinter(String text, Font font, int fieldNumber, float[] fieldWidths, bool wrapping)
        {
            return DrawStringToPrinterInternal(text, font, fieldNumber, fieldWidths, true, false, wrapping);
        }

        /// <summary>
        /// Draws the page number.
        /// </summary>
        public void PrintPageNumber(int pageNumber, Font font)
        {
            float pageWidth = (float)this.graphics.VisibleClipBounds.Width;
            String pageStr = String.Format("-{0}-", pageNumber.ToString());
            SizeF size = this.graphics.MeasureString(pageStr, font);
            float x = (pageWidth - size.Width) / 2;
            // Bottom of the number lines up with the top margin, so it never overlaps the first
            // content line.
            float y = this.graphics.VisibleClipBounds.Top + this.topMargin - size.Height;
            RectangleF rect = new RectangleF(x, y, size.Width, size.Height);
            this.graphics.DrawString(pageStr, font, Brushes.Black, rect);
        }

        /// <summary>
        /// The array of strings are drawn in corresponding positions across the page, column by column. Used to print the header for a grid.
        /// </summary>
        /// <param name="textArray">The array of strings, one for each field position.</param>
        /// <param name="font">The font used to draw text</param>
        /// <param name="fieldWidths">The relative field widths based on report width (our reports are from 0 -> 1) think about it -> percentage widths</param>
        /// <returns>The size of the largest font rectangle measured.</returns>
        public SizeF DrawStringArrayToPrinter(String[] textArray, Font font, float[] fieldWidths, bool wrapping)
        {
            SizeF bottomLeft = SizeF.Empty;

            // The loop runs over fieldWidths, so textArray must have at least as many entries as
            // there are columns.
            for (int i = 0; i < fieldWidths.Length; i++)
            {
                SizeF size = DrawStringToPrinterInternal(textArray[i], font, i, fieldWidths, false, false, wrapping);
                if (size.Height > bottomLeft.Height)
                {
                    bottomLeft.Height = size.Height;
                }
            }
            // Each cell is drawn at the same y, then the y moves down once by the tallest cell;
            // for cells 14 and 28 high, y moves 28.
            this.yPosition += bottomLeft.Height;
            return bottomLeft;
        }

        public void DrawGridToPrinter(DataGrid grid, Font headerFont, Font dataFont, DataGridTableStyle tableStyle,
            int pageNumber, PrintRange printRange)
        {
            if (pageNumber == 1)
            {
                // Remembers where the grid starts on page 1 (below any text drawn first), so later
                // page breaks are found the same way.
                this.initialYOffset = this.yPosition;
            }

            // Page count and page start rows are found by measuring the whole view again for every
            // printed page, so cost grows with rows times pages.
            int requiredPages = this.CalculateGridRequiredPages(grid, headerFont, dataFont, tableStyle, printRange);

            int nrColumns = tableStyle.GridColumnStyles.Count;

            float[] fieldWidths = this.GetRelativeFieldWidths(grid, tableStyle);

            DataView gridDataView = (DataView)grid.DataSource;

            String[] headerTextArray = new String[nrColumns];
            for (int j = 0; j < nrColumns; j++)
            {
                headerTextArray[j] = tableStyle.GridColumnStyles[j].HeaderText;
            }
            this.DrawStringArrayToPrinter(headerTextArray, headerFont, fieldWidths, false);

            int initialRow = this.GetRowIndexAtStartOfPage(grid, headerFont, dataFont, tableStyle, pageNumber, printRange);

            int lastRow;
            if (pageNumber < requiredPages)
            {
                // This page ends where the next page starts, so both must use the same measuring
                // rules as the drawing loop.
                lastRow = this.GetRowIndexAtStartOfPage(grid, headerFont, dataFont, tableStyle, pageNumber + 1, printRange);
            }
            else
            {
                lastRow = gridDataView.Count;
            }

            // Go and print the actual data
            for (int i = initialRow; i < lastRow; i++)
            {
                if (!this.MustPrint(grid, i, printRange))
                {
                    continue;
                }
                DataRow dataRow = gridDataView[i].Row;
                String[] rowTextArray = this.GetRowValues(tableStyle, nrColumns, dataRow);
                this.DrawStringArrayToPrinter(rowTextArray, dataFont, fieldWidths, true);
            }
        }

        public int CalculateGridRequiredPages(DataGrid grid, Font headerFont, Font dataFont, DataGridTableStyle tableStyle, PrintRange printRange)
        {
            // Despite the name, this holds the y used so far, starting from where the grid began
            // on page 1 (the current position while page 1 is drawn, as nothing is drawn yet at the
            // top of a later page), and is compared with the page height.
            float spaceRemaining = (this.yPosition == this.graphics.VisibleClipBounds.Top + this.topMargin) ? this.initialYOffset : this.yPosition;

            float[] fieldWidths = this.GetRelativeFieldWidths(grid, tableStyle);

            int nrColumns = tableStyle.GridColumnStyles.Count;

            SizeF requiredRectSize;

            int row = 0;
            int pages = 1;
            bool rowOnPage = false;

            DataView gridDataView = (DataView)grid.DataSource;

            bool printHeaderRow = true;
            while (row < gridDataView.Count)
            {
                DataRow dataRow = gridDataView[row].Row;

                if (printHeaderRow)
                {
                    printHeaderRow = false;
                    String[] headerTextArray = new String[nrColumns];
                    for (int j = 0; j < nrColumns; j++)
                    {
                        headerTextArray[j] = tableStyle.GridColumnStyles[j].HeaderText;
                    }
                    requiredRectSize = this.MeasureStringArrayOnPrinter(headerTextArray, headerFont, fieldWidths, false);
                    spaceRemaining += requiredRectSize.Height;
                }

                if (!this.MustPrint(grid, row, printRange))
                {
                    row++;
                    continue;
                }

                String[] rowTextArray = this.GetRowValues(tableStyle, nrColumns, dataRow);
                requiredRectSize = this.MeasureStringArrayOnPrinter(rowTextArray, dataFont, fieldWidths, true);

                // A row that does not fit starts a new page and is measured again on it; a row
                // taller than a whole page is placed alone on a page after page 1.
                if ( (rowOnPage || pages == 1) && (spaceRemaining + requiredRectSize.Height) > graphics.VisibleClipBounds.Height )
                {
                    printHeaderRow = true;
                    spaceRemaining = this.graphics.VisibleClipBounds.Top + this.topMargin;
                    pages++;
                    rowOnPage = false;
                }
                else
                {
                    spaceRemaining = spaceRemaining + requiredRectSize.Height;
                    row++;
                    rowOnPage = true;
                }
            }
            return pages;
        }
  
        /// <summary>
        /// Do the actual drawing - method draws the text to the printer and also
        /// can be used to measure the string if necessary (used in the Measure methods)
        /// </summary>
        /// <param name="text">The text to be drawn</param>
        /// <param name="font">The font used to draw the text</param>
        /// <param name="fieldNumber">The column we want to draw in</param>
        /// <param name="fieldWidths">The relative column widths</param>
        /// <param name="incrementYPos">If true, the global yPosition is incremented af rectangle of text drawn</param>
        /// <param name="measureOnly">If true, the method does not draw text</param>
        /// <returns>Returns the size required to draw text</returns>
        private SizeF DrawStringToPrinterInternal(String text, Font font, int fieldNumber, float[] fieldWidths, bool incrementYPos, bool measureOnly, bool wrapping)
        {
            float pageWidth = (float)this.graphics.VisibleClipBounds.Width;

            // The fraction times the printable width; for a 0.25 share of a 800 wide page the
            // column is 200 wide.
            float fieldWidth = pageWidth * fieldWidths[fieldNumber];

            SizeF size = new SizeF(0, 0);

            // A column of zero width is neither drawn nor measured and adds no height.
            if (fieldWidth != 0)
            {
                float fieldStart = 0;

                if (fieldNumber > 0)
                {
                    for (int i = 0; i < fieldNumber; i++)
                    {
                        fieldStart += fieldWidths[i] * pageWidth;
                    }
                }

                // Height 0 leaves the height unbounded, so wrapped text may grow over several
                // lines.
                SizeF measurements = new SizeF(fieldWidth, 0);

                if (wrapping)
                {
                    size = this.graphics.MeasureString(text, font, measurements);
                }
                else
                {
                    StringFormat format = new StringFormat();
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    size = this.graphics.MeasureString(text, font, measurements, format);
                }

                RectangleF drawRect = new RectangleF(fieldStart, yPosition, size.Width, size.Height);

                if (!measureOnly)
                {
                    this.graphics.DrawString(text, font, Brushes.Black, drawRect);
                }

                if (incrementYPos)
                {
                    this.yPosition += size.Height;
                }
            }
            return size;
        }

        /// <summary>
        /// Measure the text - will not write to the printer
        /// </summary>
        /// <param name="text">The text to be drawn</param>
        /// <param name="font">The font used to draw the text</param>
        /// <param name="fieldNumber">The column we want to draw in</param>
        /// <param name="fieldWidths">The relative column widths</param>
        /// <returns>Returns the size required to draw text</returns>
        private SizeF MeasureStringOnPrinter(String text, Font font, int fieldNumber, float[] fieldWidths, bool wrapping)
        {
            return this.DrawStringToPrinterInternal(text, font, fieldNumber, fieldWidths, false, true, wrapping);
        }

        /// <summary>
        /// Measure an array of strings - will not write to the printer
        /// </summary>
        /// <param name="textArray">The array of strings, one for each field including empty ones.</param>
        /// <param name="font">The font used to draw test</param>
        /// <param name="fieldWidths">The relative field widths in percentage terms</param>
        /// <returns>The size of the largest font rectangle measured.</returns>
        private SizeF MeasureStringArrayOnPrinter(String[] textArray, Font font, float[] fieldWidths, bool wrapping)
        {
            SizeF bottomLeft = SizeF.Empty;
            for (int i = 0; i < fieldWidths.Length; i++)
            {
                SizeF size = this.DrawStringToPrinterInternal(textArray[i], font, i, fieldWidths, false, true, wrapping);
                if (size.Height > bottomLeft.Height)
                {
                    bottomLeft.Height = size.Height;
                }
            }
            return bottomLeft;
        }

        /// <summary>
        /// Get all the fieldWidths
        /// </summary>
        /// <returns>An array of field widths relative to page size - ie all field widths are between 0 and 1</returns>
        private float[] GetRelativeFieldWidths(DataGrid grid, DataGridTableStyle tableStyle)
        {
            int nrColumns = tableStyle.GridColumnStyles.Count;
            float[] fieldWidths = new float[nrColumns];

            float totalWidth = 0;
            for (int i = 0; i < nrColumns; i++)
            {
                fieldWidths[i] = tableStyle.GridColumnStyles[i].Width;
                totalWidth += fieldWidths[i];
            }
            for (int i = 0; i < nrColumns; i++)
            {
                // If every column has width 0 this divides by zero and the widths become NaN.
                fieldWidths[i] = fieldWidths[i] / totalWidth;
            }

            return fieldWidths;
        }

        /// <summary>
        /// Get the values for each column for a row
        /// </summary>
        private String[] GetRowValues(DataGridTableStyle tableStyle, int nrColumns, DataRow dataRow)
        {
            String[] textArray = new String[nrColumns];

            for (int i = 0; i < nrColumns; i++)
            {
                DataGridColumnStyle dataGridColumn = tableStyle.GridColumnStyles[i];
                // DBNull prints as empty text rather than the text of DBNull.
                if (Convert.IsDBNull(dataRow[dataGridColumn.MappingName]))
                {
                    textArray[i] = "";
                }
                else
                {
                    textArray[i] = dataRow[dataGridColumn.MappingName].ToString();
                }
            }
            return textArray;
        }

        /// <summary>
        /// Find the index of the starting line for a page.
        /// Used to set the initial value for yPos - this should be the same as yPos for the very first field on a page after the first one
        /// </summary>
        private int GetRowIndexAtStartOfPage(DataGrid grid, Font headerFont, Font dataFont, DataGridTableStyle tableStyle, int pageNumber, PrintRange printRange)
        {
            // Have to loop through until we find the page  ...
            float spaceRemaining = this.initialYOffset;

            int pageCount = 1;
            bool rowOnPage = false;

            if (pageNumber == 1)
            {
                return 0;
            }

            float[] fieldWidths = this.GetRelativeFieldWidths(grid, tableStyle);

            int nrColumns = tableStyle.GridColumnStyles.Count;

            SizeF requiredRectSize;

            int dataRow = 0;

            DataView gridDataView = (DataView)grid.DataSource;

            bool printHeaderRow = true;
            do
            {
                // A do-while reads row 0 before checking the count, so an empty view throws here
                // for any page after the first.
                DataRow currentRow = gridDataView[dataRow].Row;

                if (printHeaderRow)
                {
                    printHeaderRow = false;
                    String[] headerTextArray = new String[nrColumns];
                    for (int i = 0; i < nrColumns; i++)
                    {
                        headerTextArray[i] = tableStyle.GridColumnStyles[i].HeaderText;
                    }
                    requiredRectSize = this.MeasureStringArrayOnPrinter(headerTextArray, headerFont, fieldWidths, false);
                    spaceRemaining += requiredRectSize.Height;
                }

                if (!this.MustPrint(grid, dataRow, printRange))
                {
                    dataRow++;
                    continue;
                }

                String[] rowTextArray = this.GetRowValues(tableStyle, nrColumns, currentRow);
                requiredRectSize = this.MeasureStringArrayOnPrinter(rowTextArray, dataFont, fieldWidths, true);

                if ((rowOnPage || pageCount == 1) && spaceRemaining + requiredRectSize.Height > this.graphics.VisibleClipBounds.Height)
                {
                    printHeaderRow = true;
                    // fit too many on the page
                    spaceRemaining = this.graphics.VisibleClipBounds.Top + this.topMargin;
                    pageCount++;
                    rowOnPage = false;
                    if (pageCount == pageNumber)
                    {
                        return dataRow;
                    }
                }
                else
                {
                    spaceRemaining += requiredRectSize.Height;
                    dataRow++;
                    rowOnPage = true;
                }
            }
            while (dataRow < gridDataView.Count);
            // -1 means the requested page was never reached.
            return -1;
        }

        private bool MustPrint(DataGrid grid, Int32 rowIndex, PrintRange printRange)
        {
            bool print = true;
            // With Selection, unselected rows are skipped but still counted as indexes, so start
            // and end rows stay view indexes.
            if (printRange == PrintRange.Selection && !grid.IsSelected(rowIndex))
            {
                print = false;
            }
            return print;
        }
    }   // class PrinterHelper
}
