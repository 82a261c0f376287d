using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
	/// <summary>
	/// A specialized version of DataGrid.
	/// 
	/// This version has the functionality required by this application:
	/// - row selection
	///   (via left mouse click, optionally with SHIFT or CTRL, or CRSR UP/DOWN)
	///   selected row is also current row
	/// - sorting by clicking a column header
	/// </summary>
	internal class EventGrid : DataGrid
	{
		#region private members
		private int		selectedRowNumber;			// number of the selected row (0 .. rowcount-1)
		private bool	scrollToSelectedRow;		// scroll to the selected event row         
		private bool	m_bResetHorizontalScrollPosition;		// Resets the horizontal scroll position 
		private MethodInfo computeVisibleRowsMethod;			// reflection information for the ComputeVisibleRows method
		#endregion

		public EventGrid()
		{
			// Int32.MinValue means no row has been selected yet; key and shift-click handling
			// treat any negative value as row 0.
			selectedRowNumber = Int32.MinValue;
			scrollToSelectedRow = false;
			m_bResetHorizontalScrollPosition = false;
			this.MouseDown += new MouseEventHandler(this.EventGrid_MouseDown);
			this.Paint += new PaintEventHandler(this.EventGrid_Paint);

			// ComputeVisibleRows is not public on DataGrid, so it is found by reflection;
			// RowHeightChanged calls it and depends on this lookup succeeding.
			computeVisibleRowsMethod = typeof(System.Windows.Forms.DataGrid).GetMethod("ComputeVisibleRows", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
		}

		/// <summary>
		/// Selects row in the grid.
		/// </summary>
		/// <param name="rowNumber"></param>
		/// <param name="scroll">Should the grid scroll to the selected row?</param>
		/// <param name="bResetHorizontalPos">Should thee horizontal scroll position be reset</param>
		public void SelectRow(int rowNumber, bool scroll, bool bResetHorizontalPos) 
		{
			DataView myView = (DataView) this.DataSource;
			// Out-of-range row numbers are ignored, so Down on the last row or End on an empty
			// view leaves the selection unchanged.
			if (rowNumber >= 0 && rowNumber < myView.Count) 
			{
				ResetSelection();
				this.Select(rowNumber);
				selectedRowNumber = rowNumber;

				// scroll down or up?
				if (selectedRowNumber - (this.VertScrollBar.Value + this.VisibleRowCount - 1) == 1)
					GridVScrolled(this, new ScrollEventArgs(ScrollEventType.EndScroll, this.VertScrollBar.Value + 1));
				else
				if (selectedRowNumber < this.VertScrollBar.Value)
					GridVScrolled(this, new ScrollEventArgs(ScrollEventType.EndScroll, this.VertScrollBar.Value - 1));

				this.scrollToSelectedRow = scroll;
				m_bResetHorizontalScrollPosition = bResetHorizontalPos;

				// The selected row is also made the current row, and the main window is told its
				// number counted from 1.
				this.CurrentRowIndex = this.selectedRowNumber;
				MainWindow.getInstance().SetSelectedEventNr(Name, selectedRowNumber + 1);
			}
		}
		public new ScrollBar VertScrollBar
		{
			get{
				return base.VertScrollBar;
			}
		}

        /// <summary>
        /// Gets a value indicating whether there are marked rows in the grid.
        /// </summary>
        public bool HasRowsSelected
        {
            get
            {
	            bool rowsSelected = false;
	            DataView gridDataView = (DataView)this.DataSource;
	            if (gridDataView != null)
	            {
		            for (int rowIndex = 0; rowIndex < gridDataView.Count; rowIndex++)
		            {
			            if (IsSelected(rowIndex))
			            {
				            rowsSelected = true;							
				            break;
			            }
		            }
	            }
	            return rowsSelected;
            }
        }

		/// <summary>
		/// For some reason the .Net class DataGrid does not adjust the scroll bar
		/// when the row height changes. This method has to be called whenever the
		/// row height is changed so that the scroll bar is adjusted accordingly.
		/// </summary>
		public void RowHeightChanged() {
			// compute the visible row count
			int oldCount = this.VisibleRowCount;
			// Recomputes VisibleRowCount, which the scroll bar check and LargeChange below read.
			computeVisibleRowsMethod.Invoke(this, null);

			// activate/deactivate scollbar
			if (oldCount != VisibleRowCount && 
				((DataView)this.DataSource).Count >= this.VisibleRowCount){
				VertScrollBar.Visible = true;
				VertScrollBar.LargeChange = this.VisibleRowCount;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool handled = false;
			DataView myView = (DataView) this.DataSource;

			// A negative selection, including the initial Int32.MinValue, starts keyboard
			// navigation from row 0.
			if (selectedRowNumber < 0)
				selectedRowNumber = 0;

			switch (keyData)
			{
				case Keys.Down:
					if (selectedRowNumber != Int32.MaxValue) 
					{
						SelectRow(selectedRowNumber + 1, false, false);
						handled = true;
					}
					break;

				case Keys.Up:
					if (selectedRowNumber != 0)
						SelectRow(selectedRowNumber - 1, false, false);
					else
						SelectRow(selectedRowNumber, false, false);

					handled = true;
					break;

				case Keys.PageDown:  
						// Moves by one page; with 20 visible rows, row 5 becomes row 25, then is
						// limited to the last row.
						selectedRowNumber = selectedRowNumber + VertScrollBar.LargeChange;
						if (selectedRowNumber >= myView.Count)
							selectedRowNumber  = myView.Count - 1;
						SelectRow(selectedRowNumber, false, false);
						handled = true;
					break;

				case Keys.PageUp:
						// Unlike the other keys, PageUp asks Paint to scroll the selected row into
						// view.
						selectedRowNumber = selectedRowNumber - VertScrollBar.LargeChange;
						if (selectedRowNumber < 0)
							selectedRowNumber = 0;
						SelectRow(selectedRowNumber, true, false);
						handled = true;
					break;

				case Keys.Left:
					if (this.HorizScrollBar.Visible)
						CurrentCell = new DataGridCell(selectedRowNumber, FirstVisibleColumn - 1);
					handled = true;
					break;

				case Keys.Right:
					if (this.HorizScrollBar.Visible)
						CurrentCell = new DataGridCell(selectedRowNumber, VisibleColumnCount + FirstVisibleColumn + 1);
					handled = true;
					break;

				case Keys.Home:
				case Keys.Control|Keys.Home:
				case Keys.Shift|Keys.Home:  
						selectedRowNumber = 0;
						SelectRow(selectedRowNumber, false, false);
						handled = true;
					break;

				case Keys.End:
				case Keys.Control|Keys.End:
				case Keys.Shift|Keys.End:  
						selectedRowNumber = myView.Count - 1;
						SelectRow(selectedRowNumber, false, false);
						handled = true;
					break;

				// Tab and Escape are swallowed so focus and the grid state stay where they are.
				case Keys.Tab:
				case Keys.Escape:
					handled = true;
					break;

				default:  
					handled = base.ProcessCmdKey(ref msg, keyData);
					break;
			}

			return handled;
		}

		protected override void OnMouseDown(MouseEventArgs e) 
		{
			DataGrid.HitTestInfo hitTest = HitTest(e.X, e.Y);
			if (hitTest.Type == DataGrid.HitTestType.Cell) 
			{
				// Cell clicks are handled here without calling the base class, so DataGrid's own
				// selection logic never runs for them.
				if (hitTest.Row >= 0)
				{
					this.CurrentRowIndex = hitTest.Row;

					if (Control.ModifierKeys == Keys.Shift)
					{
						ResetSelection();
						if (this.selectedRowNumber < 0)
							this.selectedRowNumber = 0;
						// Shift selects the whole range between the previous selection and the
						// clicked row, in either direction; selectedRowNumber stays the range
						// anchor.
						if (this.selectedRowNumber < hitTest.Row)
							for (int intRow = selectedRowNumber; intRow <= hitTest.Row; intRow++)
								this.Select(intRow);
						else
							for (int intRow = hitTest.Row; intRow <= selectedRowNumber; intRow++)
								this.Select(intRow);
					}
					else if (Control.ModifierKeys == Keys.Control)
					{
						if (IsSelected(this.CurrentRowIndex))
							UnSelect(this.CurrentRowIndex);
						else
							this.Select(this.CurrentRowIndex);

						this.selectedRowNumber = CurrentRowIndex;
					}
					else
					{
						ResetSelection();
						this.Select(this.CurrentRowIndex);
						this.selectedRowNumber = CurrentRowIndex;
					}

					MainWindow.getInstance().SetSelectedEventNr(Name, CurrentRowIndex + 1);

					return;
				}
			}
			else
				base.OnMouseDown(e);
		}

		/// <summary>
		/// Header clicks are not consumed by OnMouseDown, so this handler sees them and changes the
		/// sort.
		/// </summary>
		private void EventGrid_MouseDown(object sender, MouseEventArgs e)
		{
			Point clickPoint = new Point(e.X, e.Y);
			DataGrid.HitTestInfo hitTest = HitTest(clickPoint);
			if (hitTest.Type == DataGrid.HitTestType.ColumnHeader) 
				SetSortExpression(hitTest.Column);
		}

		private void SetSortExpression(int columnIndex)
		{
			// get the current sort expression
			DataView myView = (DataView) this.DataSource;
			string strCurRowFilterExpression = myView.Sort;
			string strOrderBy;
			// get the column name from the clicked column index
			string	columnName = TableStyles[0].GridColumnStyles[columnIndex].MappingName;
			// A plain substring test: a column whose name occurs inside the current sort text
			// counts as already sorted.
			if (strCurRowFilterExpression.IndexOf(columnName) < 0 )
			{
				// sort asc. if not already sorted using this column
				strOrderBy = String.Format("[{0}], [ID]", columnName);
			}
			else if (strCurRowFilterExpression.IndexOf("DESC") < 0)
			{
				// already sorted ascending: sort descending
				strOrderBy = String.Format("[{0}] DESC, [ID] DESC", columnName);
			}
			else
			// already sorted descending: sort ascending
			{
				strOrderBy = String.Format("[{0}], [ID]", columnName);
			}
			// set the modified sort expression on the DataView
			myView.Sort = strOrderBy;
		}

		private void EventGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (scrollToSelectedRow) {
				if (VertScrollBar.Visible) {
					// Set to the minimum when the row is at or beyond the scroll bar maximum,
					// which avoids assigning an out-of-range Value.
					if (selectedRowNumber >= VertScrollBar.Maximum)
						VertScrollBar.Value = VertScrollBar.Minimum;
					else
						VertScrollBar.Value = selectedRowNumber;
					GridVScrolled(this, new ScrollEventArgs(ScrollEventType.EndScroll, selectedRowNumber));
				}
				scrollToSelectedRow = false;
			}
			
			// Runs on every paint so paging always moves by the current number of visible rows.
			VertScrollBar.LargeChange = this.VisibleRowCount;

			if (m_bResetHorizontalScrollPosition) 
			{
				if (this.HorizScrollBar.Visible) 
				{
					this.HorizScrollBar.Value = 0;
					GridHScrolled(this, new ScrollEventArgs(ScrollEventType.First, 0));
				}
				// Moving the current cell to column 0 brings the leftmost column into view for the
				// selected row.
				CurrentCell = new DataGridCell(selectedRowNumber, 0);
				m_bResetHorizontalScrollPosition = false;
			}
		}

		// Mono: the grid starts an edit of its current cell on enter and ends it on leave, also when
		// it is read only, and fails when the rows of the view changed in between.
		protected override void OnEnter(EventArgs e)
		{
			if (!ReadOnly) base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (!ReadOnly) base.OnLeave(e);
		}
	}
}
