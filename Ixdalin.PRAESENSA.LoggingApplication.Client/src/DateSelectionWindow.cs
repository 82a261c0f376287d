/*
 * Modal dialog for choosing a start and an end moment, each split over a short-format date picker
 * and an up/down time picker. StartDate and EndDate join the date part of one picker with the time
 * part of the other when read, and write the whole value into both pickers when set. OK and
 * Cancel, also bound to Enter and Escape, close it through DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.PRAESENSA.LoggingApplication.Client
{
	/// <summary>
	/// This form lets user select a custom date+time for filtering.
	/// </summary>
	public class DateSelectionWindow : Form
	{
		private System.ComponentModel.IContainer components;
		private Label startDateDescription;
		private Label endDateDescription;
		private DateTimePicker startDate;
		private DateTimePicker endDate;
		private DateTimePicker startTime;
		private DateTimePicker endTime;
		private Button ok;
		private Button cancel;

		public DateSelectionWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Start date including the selected time. 
		/// </summary>
		public DateTime StartDate {
			get {
				// Only whole seconds survive and milliseconds are dropped: a date picker on day D
				// and a time picker at 14:05:30 on any day give day D at 14:05:30.
				return new DateTime(startDate.Value.Year, startDate.Value.Month, startDate.Value.Day,
					startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second);
			}
			set {
				// Both pickers get the full value, and each shows only its own part because of its
				// Format.
				startDate.Value = value;
				startTime.Value = value;
			}
		}

		/// <summary>
		/// End date including the selected time.
		/// </summary>
		public DateTime EndDate {
			get {
				return new DateTime(endDate.Value.Year, endDate.Value.Month, endDate.Value.Day,
					endTime.Value.Hour, endTime.Value.Minute, endTime.Value.Second);
			}
			set {
				endDate.Value = value;
				endTime.Value = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateSelectionWindow));
			this.startDateDescription = new System.Windows.Forms.Label();
			this.endDateDescription = new System.Windows.Forms.Label();
			this.startDate = new System.Windows.Forms.DateTimePicker();
			this.endDate = new System.Windows.Forms.DateTimePicker();
			this.startTime = new System.Windows.Forms.DateTimePicker();
			this.endTime = new System.Windows.Forms.DateTimePicker();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// startDateDescription
			// 
			this.startDateDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.startDateDescription, "startDateDescription");
			this.startDateDescription.Name = "startDateDescription";
			// 
			// endDateDescription
			// 
			this.endDateDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.endDateDescription, "endDateDescription");
			this.endDateDescription.Name = "endDateDescription";
			// 
			// startDate
			// 
			resources.ApplyResources(this.startDate, "startDate");
			this.startDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.startDate.Name = "startDate";
			// 
			// endDate
			// 
			resources.ApplyResources(this.endDate, "endDate");
			this.endDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.endDate.Name = "endDate";
			// 
			// startTime
			// 
			resources.ApplyResources(this.startTime, "startTime");
			this.startTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.startTime.Name = "startTime";
			this.startTime.ShowUpDown = true;
			// 
			// endTime
			// 
			resources.ApplyResources(this.endTime, "endTime");
			this.endTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.endTime.Name = "endTime";
			this.endTime.ShowUpDown = true;
			// 
			// ok
			// 
			resources.ApplyResources(this.ok, "ok");
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Name = "ok";
			this.ok.UseVisualStyleBackColor = true;
			// 
			// cancel
			// 
			resources.ApplyResources(this.cancel, "cancel");
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Name = "cancel";
			this.cancel.UseVisualStyleBackColor = true;
			// 
			// DateSelectionWindow
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.cancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.endTime);
			this.Controls.Add(this.startTime);
			this.Controls.Add(this.endDate);
			this.Controls.Add(this.startDate);
			this.Controls.Add(this.endDateDescription);
			this.Controls.Add(this.startDateDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DateSelectionWindow";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
