/*
 * Draws an audio routing matrix as a custom-painted control: receiving devices are rows down the
 * left, transmitting devices are columns across the top, and each cell where a transmit channel
 * meets a receive channel shows that pair's connection state. Every repaint lays out the whole
 * matrix from the device view models and writes device header positions back onto them, so that
 * later painting and the click handler can hit-test against those positions. Mouse moves store the
 * pointer and force a repaint, and hover colours, cursors and tooltips are decided during
 * painting, then applied at its end. A left click collapses or expands devices, or toggles a
 * channel-to-channel connection through the receive channel view model. Device and channel events
 * from the controller trigger delayed repaints until Cleanup unsubscribes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ixdalin.Omneo.MelriRia.ApplicationLayer;
using Ixdalin.Omneo.MelriRia.Business.Services;
using Ixdalin.Omneo.MelriRia.Domain;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Ixdalin.Omneo.MelriRia.GUI.Dialogs;
using Ixdalin.Omneo.MelriRia.ViewModel;
using Ixdalin.Omneo.MelriRia.ViewModel.Enums;
using Ixdalin.Omneo.MelriRia.ViewModel.EventArgs;
using Ixdalin.Omneo.MelriRia.ViewModel.ViewModels;
using Convert = System.Convert;
using Drawing = System.Drawing;


namespace Ixdalin.Omneo.MelriRia.App.GUI.Controls
{
    /// <summary>
    /// Coordinates are client pixels. The top-left 200×200 square holds the bulk collapse/expand
    /// buttons, the receiver header band lies below it, the transmitter header band lies to its
    /// right, and the connection grid fills the bottom-right area. Scroll bar values shift the
    /// bands and the grid but not the corner square.
    /// </summary>
    public class RoutingControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Half of the 196-pixel header length. The collapser triangles, dividers and hit
        /// rectangles split the corner at this value; for example, the receive expand button spans
        /// 82 pixels from x 16 (98 − 16) and the collapse button starts at x 99.
        /// </summary>
        private static int s_audioDeviceRectangleCenterPoint = Convert.ToInt32(98);
        /// <summary>
        /// Size of the header bands. When unscrolled, receiver rows start at y 200 and transmitter
        /// columns at x 200, and the connection grid begins at (200, 200).
        /// </summary>
        private const int XOFFSET = 200;
        private const int YOFFSET = 200;
        /// <summary>
        /// Indent of channel labels inside a header band, so a label spans 25 to 196 (width 200 −
        /// 25 − 4 = 171).
        /// </summary>
        private const int CHANNELOFFSET = 25;
        /// <summary>
        /// Side length of every square cell and thickness of every row or column. Together with
        /// CHANNELMARGIN, one row or column advances 17 pixels.
        /// </summary>
        private const int TEXTFIELDHEIGHT = 16;
        /// <summary>
        /// Length of a device name field, 196 pixels. Pointer coordinates beyond it mark the
        /// connection grid for the hover and click tests.
        /// </summary>
        private const int DEVICENAMEWIDTH = 196;
        /// <summary>
        /// Gap after a device. A collapsed device advances 16 + 4 = 20 pixels. After an expanded
        /// device's last channel the layout adds 4 − 1 = 3 pixels on top of the usual 17-pixel
        /// step.
        /// </summary>
        private const int DEVICEMARGIN = 4;
        private const int CHANNELMARGIN = 1;
        /// <summary>
        /// Gradient angles in degrees for LinearGradientBrush. At 90 the colour shades from top to
        /// bottom, used for the horizontal receive collapsers; at 0 it shades from left to right,
        /// used for the vertical transmit ones.
        /// </summary>
        private const float FADECOLORANGLE = 90f;
        private const float FADECOLORVERTICLEANGLE = 0f;
        /// <summary>
        /// Four hit-and-draw rectangles in the fixed corner, indexed by meaning: 0 expands and 1
        /// collapses all receivers, 2 expands and 3 collapses all transmitters.
        /// ExpandOrCollapseAllDeviceChannels and CollapseOrExpandDeviceChannels depend on this
        /// order.
        /// </summary>
        private List<Rectangle> m_collapsers;

        /// <summary>
        /// GDI+ brushes built once in the constructor from the colours below and released in
        /// Dispose. Drawing code swaps between them to mark normal, hovered and selected cells.
        /// </summary>
        private Brush m_deviceBgBrush;
        private Brush m_channelBgBrush;
        private Brush m_disabledBgBrush;
        private Brush m_grayBgBrush;
        private Brush m_rowHooverBgBrush;
        private Brush m_selectedBgBrush;
        private Brush m_ixdalinDarkBlueBrush;
        private Brush m_ixdalinLightBlueBrush;
        private LinearGradientBrush m_receiveCollapseExpandBrush;
        private LinearGradientBrush m_transmitCollapseExpandbrush;

        private Drawing.Color m_deviceBgColor = Drawing.Color.FromArgb(204, 221, 240);
        private Drawing.Color m_channelBgColor = Drawing.Color.FromArgb(235, 241, 248);
        private Drawing.Color m_grayBgColor = Drawing.Color.FromArgb(244, 244, 244);
        private Drawing.Color m_disabledGrayBgColor = Drawing.Color.FromArgb(220, 220, 220);
        private Drawing.Color m_rowHooverBgColor = Drawing.Color.FromArgb(98, 140, 178);
        private Drawing.Color m_selectedBgColor = Drawing.Color.FromArgb(168, 188, 213);
        private Drawing.Color m_ixdalinLightBlueColor = Drawing.Color.FromArgb(98, 140, 178);
        private Drawing.Color m_ixdalinDarkBlueColor = Drawing.Color.FromArgb(6, 64, 111);

        /// <summary>
        /// Connection-state icons looked up by resource name. The as cast leaves a field null when
        /// no Icon resource of that name exists.
        /// </summary>
        private Icon labelBasedIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("LabelBased") as Icon;
        private Icon LocalLoopBackIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("LocalLoopback") as Icon;
        private Icon unicastSecureIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("UniSec") as Icon;
        private Icon unicastUnsecureIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("UniUnsec") as Icon;
        private Icon multicastSecureIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("MultiSec") as Icon;
        private Icon multicastUnsecureIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("MultiUnsec") as Icon;
        private Icon connectingIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("SetupConnection") as Icon;
        private Icon connectionErrorIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("Error") as Icon;
        private Icon transmitDeviceConnectionIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("TransmitDeviceConnectionIcon") as Icon;
        private Icon receiveDeviceConnectionIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("ReceiveDeviceConnectionIcon") as Icon;
        private Icon notCompatibleIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("NotCompatible") as Icon;
        private Icon audioPresetsLockeIcon = Omneo.MelriRia.Properties.Resources.ResourceManager.GetObject("padlock") as Icon;

        /// <summary>
        /// Gradient bounds for the two collapse/expand brushes: a 200×20 band for the horizontal
        /// receive shapes and a 20×200 band for the vertical transmit ones.
        /// </summary>
        private Drawing.Rectangle fadeRectangle = new Drawing.Rectangle(0, 0, XOFFSET, 20);
        private Drawing.Rectangle fadeVertRectangle = new Drawing.Rectangle(0, 0, 20, XOFFSET);
        /// <summary>
        /// Corner background: a right triangle with its right angle at (196, 196) and its other
        /// corners at (-1, 196) and (196, -1), covering the lower-right half of the corner square.
        /// </summary>
        private Drawing.Point[] baseTriangle = new Point[] { new Point(-1, XOFFSET - 4), new Point(XOFFSET - 4, XOFFSET - 4), new Point(XOFFSET - 4, -1) };
        /// <summary>
        /// A 3-pixel white notch filled over baseTriangle's right-angle vertex, where the diagonal
        /// splitter ends.
        /// </summary>
        private Drawing.Point[] transmitReceiveDeviceSplitterTriangle = new Point[] { new Point(XOFFSET - 7, XOFFSET - 4), new Point(XOFFSET - 4, XOFFSET - 4), new Point(XOFFSET - 4, XOFFSET - 7) };
        /// <summary>
        /// Receive expand shape: from (-1, 196) across to (16, 196) and up to (16, 180), a wedge to
        /// the left of collapser 0.
        /// </summary>
        private Drawing.Point[] receiveExpandTriangle = new Point[] { new Point(-1, YOFFSET - 4), new Point(TEXTFIELDHEIGHT, YOFFSET - 4), new Point(TEXTFIELDHEIGHT, YOFFSET - 20) };
        /// <summary>
        /// Receive collapse shape, derived from the centre value 98. Its corners are (181, 180),
        /// (79, 196) and (197, 196), so it lies under collapser 1 and reaches the corner's right
        /// edge.
        /// </summary>
        private Drawing.Point[] receiveCollapseTriangle = new Point[] { new Point(s_audioDeviceRectangleCenterPoint + 1 + s_audioDeviceRectangleCenterPoint - TEXTFIELDHEIGHT, YOFFSET - 20), new Point(s_audioDeviceRectangleCenterPoint - TEXTFIELDHEIGHT - 3, YOFFSET - 4), new Point(s_audioDeviceRectangleCenterPoint + 1 + s_audioDeviceRectangleCenterPoint, YOFFSET - 4) };
        /// <summary>
        /// Transmit collapse shape at the corner's bottom-right: (196, 196), (196, 178) and (180,
        /// 178).
        /// </summary>
        private Drawing.Point[] transmitCollapseTriangle = new Point[] { new Point(XOFFSET - 4, YOFFSET - 4), new Point(XOFFSET - 4, YOFFSET - 22), new Point(XOFFSET - 20, YOFFSET - 22) };
        /// <summary>
        /// Transmit expand shape at the top of the vertical strip: (180, 16), (196, 16) and (196,
        /// 0).
        /// </summary>
        private Drawing.Point[] transmitExpandTriangle = new Point[] { new Point(XOFFSET - 20, TEXTFIELDHEIGHT), new Point(XOFFSET - 4, TEXTFIELDHEIGHT), new Point(XOFFSET - 4, 0) };

        /// <summary>
        /// One-pixel white dividers between each pair of collapse and expand buttons. The receive
        /// one sits at x 98, y 178 (200 − 4 − 98 and 200 − 22) and is 19 pixels tall; the transmit
        /// one mirrors it at x 178, y 98.
        /// </summary>
        private Drawing.Rectangle receiversplitter = new Drawing.Rectangle(XOFFSET - 4 - s_audioDeviceRectangleCenterPoint, YOFFSET - 22, 1, TEXTFIELDHEIGHT + 3);
        private Drawing.Rectangle transmitsplitter = new Drawing.Rectangle(XOFFSET - 22, YOFFSET - 4 - s_audioDeviceRectangleCenterPoint, TEXTFIELDHEIGHT + 3, 1);
        /// <summary>
        /// Drawn under a 45-degree rotation about the origin. The rotation carries this bar onto a
        /// diagonal running roughly from (103, 101) to (194, 194), between the receive and transmit
        /// halves of the corner.
        /// </summary>
        private Drawing.Rectangle devicesplitter = new Drawing.Rectangle(145, -2, 130, 4);

        /// <summary>
        /// Zero-size rectangle at the last pointer position seen by MouseMove; every hover and
        /// click hit test uses it. The initial empty value at (0, 0) matches no cell, because
        /// Overlap needs a point strictly inside.
        /// </summary>
        private Rectangle m_currentMousePosition;

        /// <summary>
        /// Clip areas for the receiver band, the transmitter band and the grid, rebuilt from the
        /// current size on each paint that has devices.
        /// </summary>
        private Region m_clipReceiversRegion;
        private Region m_clipTransmittersRegion;
        private Region m_clipRoutingRegion;

        /// <summary>
        /// Cleared at the start of each paint and set by any drawing step that assigns a
        /// non-default cursor. UpdateCursorAndTooltip restores the default cursor only when this is
        /// still false.
        /// </summary>
        private bool m_cursorChanged;
        /// <summary>
        /// Marks a tooltip requested by SetTooltip during the current paint. It is cleared at each
        /// paint start, so a tooltip survives only while some hovered cell keeps requesting it.
        /// </summary>
        private bool m_toolTipVisible;
        private string m_tooltipText;
        private string m_tooltipTitle;
        private ToolTipIcon m_toolTipIcon;
        /// <summary>
        /// Text last handed to the ToolTip component. It is compared with m_tooltipText so that an
        /// unchanged tooltip is not set again on every repaint.
        /// </summary>
        private string m_oldTooltipText;

        /// <summary>
        /// Holds the value returned by the last SetupConnection call and is cleared by
        /// OnFlowConnectionProcessingFinished; m_locker guards it. While it is true, connection
        /// clicks are ignored, removals included.
        /// </summary>
        private bool m_processingConnection;
        private object m_locker = new Object();
        /// <summary>
        /// One-shot 500 ms timer, configured in the constructor, that collapses a burst of device
        /// events into a single repaint.
        /// </summary>
        private System.Timers.Timer m_uiUpdateTimer = new System.Timers.Timer();
        /// <summary>
        /// Cached copy of the controller's LockAudioPresets. When true, grid cells show a no-entry
        /// cursor and clicks do not change connections.
        /// </summary>
        private bool m_lockedPresets;

        /// <summary>
        /// Builds the brushes and the corner collapser rectangles, starts both scroll bars with an
        /// empty range, and subscribes to controller, filter and connection-service events. Those
        /// subscriptions stay in place until Cleanup is called.
        /// </summary>
        public RoutingControl()
        {
            InitializeComponent();
            // Tooltips appear after 400 ms over a hovered cell and close on their own after 10
            // seconds.
            toolTip.UseFading = true;
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 400;
            m_deviceBgBrush = new SolidBrush(m_deviceBgColor);
            m_channelBgBrush = new SolidBrush(m_channelBgColor);
            m_grayBgBrush = new SolidBrush(m_grayBgColor);
            m_rowHooverBgBrush = new SolidBrush(m_rowHooverBgColor);
            m_selectedBgBrush = new SolidBrush(m_selectedBgColor);
            m_disabledBgBrush = new SolidBrush(m_disabledGrayBgColor);
            m_ixdalinLightBlueBrush = new SolidBrush(m_ixdalinLightBlueColor);
            m_ixdalinDarkBlueBrush = new SolidBrush(m_ixdalinDarkBlueColor);
            m_receiveCollapseExpandBrush = new LinearGradientBrush(fadeRectangle, m_ixdalinLightBlueColor, m_ixdalinDarkBlueColor, RoutingControl.FADECOLORANGLE);
            m_transmitCollapseExpandbrush = new LinearGradientBrush(fadeVertRectangle, m_ixdalinLightBlueColor, m_ixdalinDarkBlueColor, RoutingControl.FADECOLORVERTICLEANGLE);
            m_currentMousePosition = new Rectangle();
            m_collapsers = new List<Rectangle>();
            // Order matters: indices 0 to 3 are read as receive-expand, receive-collapse,
            // transmit-expand and transmit-collapse. With the centre at 98, the receive pair spans
            // x 16–97 and 99–177 at y 180, and the transmit pair spans the same y ranges at x 180.
            m_collapsers.Add(new Rectangle(TEXTFIELDHEIGHT, YOFFSET - 20, s_audioDeviceRectangleCenterPoint - TEXTFIELDHEIGHT, TEXTFIELDHEIGHT));
            m_collapsers.Add(new Rectangle(s_audioDeviceRectangleCenterPoint + 1, YOFFSET - 20, s_audioDeviceRectangleCenterPoint - TEXTFIELDHEIGHT - 3, TEXTFIELDHEIGHT));
            m_collapsers.Add(new Rectangle(XOFFSET - 20, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT, s_audioDeviceRectangleCenterPoint - TEXTFIELDHEIGHT));
            m_collapsers.Add(new Rectangle(XOFFSET - 20, s_audioDeviceRectangleCenterPoint + 1, TEXTFIELDHEIGHT, s_audioDeviceRectangleCenterPoint - TEXTFIELDHEIGHT - 3));
            // Both scroll bars start with an empty range. UpdateScrollbars sets Maximum and
            // LargeChange on the first paint, and SmallChange moves one 16-pixel row or column.
            vScrollBar.Minimum = 0;
            vScrollBar.Maximum = 0;
            vScrollBar.Value = 0;
            vScrollBar.SmallChange = TEXTFIELDHEIGHT;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = 0;
            hScrollBar.Value = 0;
            hScrollBar.SmallChange = TEXTFIELDHEIGHT;
            // These handlers keep the control referenced by the controller, the filters and the
            // connection service, and they keep firing until Cleanup removes them.
            MainController.Instance.ViewModelController.DeviceAdded += new EventHandler<DeviceViewModelEventArgs>(OnDeviceAdded);
            MainController.Instance.ViewModelController.DeviceRemoved += new EventHandler<AudioDeviceReferenceEventArgs>(OnDeviceRemoved);
            MainController.Instance.ViewModelController.DeviceChannelPropertyChanged += new EventHandler(OnDeviceChannelPropertyChanged);
            MainController.Instance.ViewModelController.LockAudioPresetsPropertyChanged += new EventHandler(OnLockAudioPresetsPropertyChanged);
            // The current lock state is read here because the change event reports only later
            // changes.
            m_lockedPresets = MainController.Instance.ViewModelController.LockAudioPresets;
            DeviceFilters.DeviceFiltersChanged += new EventHandler(OnDeviceFiltersChanged);
            FlowConnectionService.Instance.ProcessingFinished += new EventHandler<ProcessingFinishedEventArgs>(OnFlowConnectionProcessingFinished);
            // With AutoReset false the timer fires once per Start. Its Elapsed handler runs on a
            // thread-pool thread, and UpdateControls moves the repaint back to the UI thread.
            m_uiUpdateTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnUiUpdateTimerElapsed);
            m_uiUpdateTimer.Interval = 500;
            m_uiUpdateTimer.AutoReset = false;

        }

        /// <summary>
        /// Unsubscribes every handler the constructor attached and disposes the timer; without this
        /// call the subscriptions keep the control referenced. Removal works with fresh delegate
        /// instances because delegates compare equal by target and method.
        /// </summary>
        public void Cleanup()
        {
            m_uiUpdateTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnUiUpdateTimerElapsed);
            FlowConnectionService.Instance.ProcessingFinished -= new EventHandler<ProcessingFinishedEventArgs>(OnFlowConnectionProcessingFinished);
            DeviceFilters.DeviceFiltersChanged -= new EventHandler(OnDeviceFiltersChanged);
            MainController.Instance.ViewModelController.LockAudioPresetsPropertyChanged -= new EventHandler(OnLockAudioPresetsPropertyChanged);
            MainController.Instance.ViewModelController.DeviceChannelPropertyChanged -= new EventHandler(OnDeviceChannelPropertyChanged);
            MainController.Instance.ViewModelController.DeviceRemoved -= new EventHandler<AudioDeviceReferenceEventArgs>(OnDeviceRemoved);
            MainController.Instance.ViewModelController.DeviceAdded -= new EventHandler<DeviceViewModelEventArgs>(OnDeviceAdded);
            m_uiUpdateTimer.Close();
            m_uiUpdateTimer.Dispose();
        }

        #region Input

        /// <summary>
        /// Scrolls the view vertically by an amount the caller supplies. The value is negated, so a
        /// negative argument raises the scroll value and moves the view down. Worked: Value 100
        /// with argument −40 gives a step of +40; if 100 + 40 + Height is below Maximum, Value
        /// becomes 140, otherwise it is clamped to the bottom. Nothing happens while the vertical
        /// bar is hidden.
        /// </summary>
        public void OnScrollwheel(int scrollvalue)
        {
            scrollvalue = -scrollvalue;
            if (vScrollBar.Visible)
            {
                if (scrollvalue > 0)
                    if (vScrollBar.Value + scrollvalue + Height < vScrollBar.Maximum)
                    {
                        vScrollBar.Value = vScrollBar.Value + scrollvalue;
                    }
                    else if (vScrollBar.Value + scrollvalue + Height >= vScrollBar.Maximum)
                    {
                        // Clamp to the bottom. With Height 403, a 17-pixel horizontal bar and
                        // Maximum 600 this gives 600 − 403 + 17 = 214, which equals Maximum minus
                        // the LargeChange (403 − 17 = 386) set by UpdateScrollbars.
                        vScrollBar.Value = vScrollBar.Maximum - Height + hScrollBar.Height;
                    }
                // Scrolling up adds the negative step while the result stays at or above Minimum.
                // Otherwise Value snaps to Minimum only when Value − LargeChange is at or below
                // Minimum; in any other case Value is left unchanged.
                if (scrollvalue < 0)
                    if (vScrollBar.Value + scrollvalue >= vScrollBar.Minimum)
                    {
                        vScrollBar.Value = vScrollBar.Value + scrollvalue;
                    }
                    else if (vScrollBar.Value - vScrollBar.LargeChange <= vScrollBar.Minimum)
                    {
                        vScrollBar.Value = vScrollBar.Minimum;
                    }
            }
            // Repaints even when no scroll bar is visible.
            UpdateControls();
        }

        #endregion Input

        #region GUI

        /// <summary>
        /// Repaints synchronously on the UI thread. Calls from other threads, such as the timer's
        /// Elapsed, are queued with BeginInvoke and re-enter here on the UI thread.
        /// </summary>
        private void UpdateControls()
        {
            if (InvokeRequired)
            {
                MethodInvoker invoker = new MethodInvoker(() => { UpdateControls(); });
                BeginInvoke(invoker);
                return;
            }
            Refresh();
        }

        /// <summary>
        /// Runs at the end of each paint to apply the cursor and tooltip decided while drawing.
        /// sender is the painted control and is passed on to SetToolTip.
        /// </summary>
        private void UpdateCursorAndTooltip(object sender)
        {
            if (m_cursorChanged == false)
            {
                // No hovered element claimed the cursor during this paint, so the cursor returns
                // to the default arrow.
                Cursor.Current = Cursors.Default;
                Cursor = Cursor.Current;
            }
            if (!Focused)
                return; // Don't set tooltip if control doesn't have focus to avoid secondary tooltip to popup
            // Don't reset if the tooltip is the same, flickering effect can occur if the tooltip popup is at the control location
            if (m_toolTipVisible && m_oldTooltipText != m_tooltipText)
            {
                // A tooltip was requested with new text. Icon, title and text are applied
                // together, and the text is remembered so the next paint skips this step.
                toolTip.ToolTipIcon = m_toolTipIcon;
                toolTip.ToolTipTitle = m_tooltipTitle;
                toolTip.SetToolTip(sender as Control, m_tooltipText);
                m_oldTooltipText = m_tooltipText;
            }
            else if (!m_toolTipVisible && m_oldTooltipText == m_tooltipText)
            {
                // No tooltip was requested but the last one applied is still showing. It is
                // cleared and hidden, and the remembered text is blanked so that later paints with
                // no request fall through both branches.
                m_oldTooltipText = String.Empty;
                toolTip.RemoveAll();
                toolTip.Hide(this);
            }
        }

        /// <summary>
        /// Sizes the scroll bars to a content extent of x by y in unscrolled pixels. Worked: Width
        /// 693 minus a 17-pixel vertical bar leaves 676 visible; content 900 wide gives Maximum 900
        /// and LargeChange 676, and clamps Value to at most 900 − 676 = 224. When the content fits,
        /// the bar is hidden.
        /// </summary>
        private void UpdateScrollbars(int x, int y)
        {
            // x- scrollbar?
            int oldwidth = Width - vScrollBar.Width;
            if (x > oldwidth)
            {
                int newoffset = x - oldwidth;
                // Value is shrunk before the range changes, so content that got narrower does not
                // leave the view scrolled past its end.
                if (hScrollBar.Value > newoffset)
                    hScrollBar.Value = newoffset;
                hScrollBar.Maximum = x;
                hScrollBar.LargeChange = oldwidth;
                hScrollBar.Visible = true;
            }
            else
            {
                hScrollBar.Visible = false;
                hScrollBar.Maximum = 0;
            }
            // y-scrollbar?
            int oldheight = Height - hScrollBar.Height;
            if (y > oldheight)
            {
                int newoffset = y - oldheight;
                if (vScrollBar.Value > newoffset)
                    vScrollBar.Value = newoffset;
                vScrollBar.Maximum = y;
                vScrollBar.LargeChange = oldheight;
                vScrollBar.Visible = true;
            }
            else
            {
                vScrollBar.Visible = false;
                vScrollBar.Maximum = 0;
            }
        }

        /// <summary>
        /// Paints the fixed corner square: the background triangle, the four gradient
        /// collapse/expand buttons with their labels, the dividers, and the Receivers and
        /// Transmitters captions. None of these coordinates are shifted by scrolling.
        /// </summary>
        private void DrawCollapsers(Graphics g)
        {
            g.FillPolygon(m_ixdalinLightBlueBrush, baseTriangle);
            g.FillPolygon(m_receiveCollapseExpandBrush, receiveExpandTriangle);
            g.FillPolygon(m_receiveCollapseExpandBrush, receiveCollapseTriangle);
            g.FillPolygon(m_transmitCollapseExpandbrush, transmitCollapseTriangle);
            g.FillPolygon(m_transmitCollapseExpandbrush, transmitExpandTriangle);
            g.FillRectangle(Brushes.WhiteSmoke, receiversplitter);
            g.FillRectangle(Brushes.WhiteSmoke, transmitsplitter);
            // A fresh identity matrix rotated 45 degrees draws the device splitter diagonally.
            // ResetTransform restores normal coordinates before anything else is drawn.
            using (Matrix newtransform = new Matrix())
            {
                newtransform.Rotate(45, MatrixOrder.Append);
                g.Transform = newtransform;
                g.FillRectangle(Brushes.WhiteSmoke, devicesplitter);
                g.ResetTransform();
                g.FillPolygon(Brushes.WhiteSmoke, transmitReceiveDeviceSplitterTriangle);
                // Passing Cursors.Hand makes DrawTextField show the hand cursor while the pointer
                // is over a button, matching the click areas tested in
                // ExpandOrCollapseAllDeviceChannels.
                DrawTextField(g, m_collapsers[0], "   ▼ Expand", Brushes.White, m_receiveCollapseExpandBrush, false, Cursors.Hand);
                DrawTextField(g, m_collapsers[1], "   ▲ Collapse", Brushes.White, m_receiveCollapseExpandBrush, false, Cursors.Hand);
                // A fully transparent brush, so the Receivers caption is drawn without a visible
                // backing square.
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(0, 0, 0, 0)))
                {
                    DrawTextField(g, new Rectangle(s_audioDeviceRectangleCenterPoint - 29, 146, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT), "Receivers", Brushes.White, brush, false);
                }
                DrawTextField(g, m_collapsers[2], "   ▶ Expand", Brushes.White, m_transmitCollapseExpandbrush, true, Cursors.Hand);
                DrawTextField(g, m_collapsers[3], "   ◀ Collapse", Brushes.White, m_transmitCollapseExpandbrush, true, Cursors.Hand);
                // The Transmitters caption is drawn vertically on a light blue square at (149,
                // 64).
                using (SolidBrush brush = new SolidBrush(m_ixdalinLightBlueColor))
                {
                    DrawTextField(g, new Rectangle(149, s_audioDeviceRectangleCenterPoint - 34, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT), "Transmitters", Brushes.White, brush, true);
                }
            }
        }

        /// <summary>
        /// Draws one device: its receiver row and channels, its transmitter column and channels,
        /// and every grid cell where these meet other devices. It advances the running layout
        /// positions, y by the receiver block's height and x by the transmitter block's width.
        /// Paint calls it for each device in list order, so each device starts where the previous
        /// one ended.
        /// </summary>
        private void DrawDevice(Graphics g, DeviceViewModel device, ref int x, ref int y)
        {
            Brush textColor = Brushes.Black;
            Brush bgColor = m_deviceBgBrush;
            bool rxRectangleUnderMouseCursor = false;
            bool txRectangleUnderMouseCursor = false;

            // Receiver header drawing is limited to the band below the corner.
            g.Clip = m_clipReceiversRegion;
            Rectangle rxRect = new Rectangle(0, y, DEVICENAMEWIDTH, TEXTFIELDHEIGHT);
            // Stored even for hidden devices. The click handler and the other devices' grid cells
            // hit-test against this position.
            device.RxPosition = rxRect;
            // A hidden device, or one without receive channels, takes no rows and leaves y
            // unchanged.
            if (device.RxVisible && device.RxChannelViewModels.Count > 0)
            {
                // The hover test widens the name row to the control width, so hovering anywhere
                // along the row, grid cells included, highlights the name.
                rxRectangleUnderMouseCursor = RoutingControl.Overlap(new Rectangle(rxRect.X, rxRect.Y, Width, rxRect.Height), m_currentMousePosition);
                // Device name
                textColor = Brushes.White;
                bgColor = m_ixdalinDarkBlueBrush;
                if (rxRectangleUnderMouseCursor)
                {
                    textColor = Brushes.White;
                    bgColor = m_rowHooverBgBrush;
                }
                DrawDeviceName(g, rxRect, device, textColor, bgColor, false);
                // Collapsed: only the name row plus the device gap, 16 + 4 = 20 pixels.
                if (device.RxCollapsed)
                {
                    y += (TEXTFIELDHEIGHT + DEVICEMARGIN);
                }
                else
                {
                    // Device channels
                    y += (TEXTFIELDHEIGHT + 1);
                    int channel = 1;
                    // Each channel takes a 16-pixel row plus a 1-pixel gap. Worked: with the name
                    // at y 200, three channels sit at 217, 234 and 251, and after the device gap
                    // the next device starts at 271.
                    foreach (ReceiveChannelViewModel receiveChannel in device.RxChannelViewModels)
                    {
                        // Channel row
                        bgColor = m_channelBgBrush;
                        textColor = Brushes.Black;
                        // Hovering anywhere across the row highlights the channel label.
                        if (RoutingControl.Overlap(new Rectangle(0, y, Width, TEXTFIELDHEIGHT), m_currentMousePosition))
                        {
                            bgColor = m_rowHooverBgBrush;
                            textColor = Brushes.White;
                        }
                        DrawTextField(g, new Rectangle(CHANNELOFFSET, y, XOFFSET - CHANNELOFFSET - DEVICEMARGIN, TEXTFIELDHEIGHT), receiveChannel.Label, textColor, bgColor, false);
                        // Does the channel have connections

                        bool isReceiving = receiveChannel.IsReceiving();
                        // Status icon spot at x 180, just inside the band's right edge. It is
                        // drawn only while the channel is receiving.
                        Rectangle rect = new Rectangle(XOFFSET - 20, y, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT);
                        if (isReceiving == true)
                        {
                            ConnectionState connectedTo = receiveChannel.GetRoutingState();
                            DrawIconField(g, rect, connectedTo, bgColor);
                        }
                        y += (TEXTFIELDHEIGHT + CHANNELMARGIN);
                        channel++;
                    }
                    // Device bottom margin
                    if (device.RxChannelViewModels.Count > 0)
                        y += DEVICEMARGIN - CHANNELMARGIN;
                }
            }
            // Transmitter header: a vertical 16×196 name column at the current x. TxPosition is
            // updated only here, so a hidden transmitter keeps whatever position was last stored
            // for it.
            if (device.TxVisible && device.TxChannelViewModels.Count > 0)
            {
                g.Clip = m_clipTransmittersRegion;
                // Device name
                Rectangle txRect = new Rectangle(x, 0, TEXTFIELDHEIGHT, DEVICENAMEWIDTH);
                device.TxPosition = txRect;
                // The hover test extends the column to the full control height.
                txRectangleUnderMouseCursor = RoutingControl.Overlap(new Rectangle(txRect.X, txRect.Y, txRect.Width, Height), m_currentMousePosition);
                textColor = Brushes.White;
                bgColor = m_ixdalinDarkBlueBrush;
                if (txRectangleUnderMouseCursor)
                {
                    textColor = Brushes.White;
                    bgColor = m_rowHooverBgBrush;
                }
                DrawDeviceName(g, txRect, device, textColor, bgColor, true);
                if (device.TxCollapsed)
                {
                    // Collapsed: the name column plus the gap, 20 pixels. Expanded: only the
                    // 17-pixel name step, because channel columns are advanced in the loop further
                    // down.
                    x += (TEXTFIELDHEIGHT + DEVICEMARGIN);
                }
                else
                {
                    // Device channels
                    x += (TEXTFIELDHEIGHT + CHANNELMARGIN);
                }
            }
            // Device-level grid cells, drawn for every device in the list, this one included. They
            // are the cell where the other device's transmitter column crosses this receiver's
            // name row, and the grey status cells in this transmitter's name column along the
            // other device's channel rows.
            if (device.RxVisible || device.TxVisible)
            {
                // Collapsed transmitter/transmitter routing and status
                g.Clip = m_clipRoutingRegion;
                // Draw other collapsed device channels/connection/transmit
                foreach (DeviceViewModel otherDevice in MainController.Instance.ViewModelController.DeviceViewModels)
                {
                    if (otherDevice.TxVisible || otherDevice.RxVisible)
                    {
                        // Horizontal
                        if (device.RxVisible && device.RxChannelViewModels.Count > 0 && otherDevice.TxVisible)
                        {
                            // Routing
                            Rectangle transmitDevice = otherDevice.TxPosition;
                            // otherDevice.TxPosition is whatever was last stored for it. For
                            // devices later in the list, that value comes from the previous paint.
                            Rectangle collapsedTransmitDevice = new Rectangle(transmitDevice.X, 0, TEXTFIELDHEIGHT, DEVICENAMEWIDTH);
                            bool collapsedTransmitDeviceUnderMouseCursor = RoutingControl.Overlap(new Rectangle(collapsedTransmitDevice.X, collapsedTransmitDevice.Y, collapsedTransmitDevice.Width, Height), m_currentMousePosition);
                            Rectangle routingIntersectRectangle = new Rectangle(otherDevice.TxPosition.X, device.RxPosition.Y, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT);
                            bgColor = m_ixdalinLightBlueBrush;
                            if (rxRectangleUnderMouseCursor || collapsedTransmitDeviceUnderMouseCursor)
                            {
                                // Both pointer coordinates must exceed 196, so that cells scrolled
                                // under a header band, where the grid clip hides them, do not
                                // react. Hovering this cell shows the hand cursor; clicking it
                                // collapses or expands both devices in RoutingControl_MouseClick.
                                if (RoutingControl.Overlap(routingIntersectRectangle, m_currentMousePosition) && m_currentMousePosition.Y > DEVICENAMEWIDTH && m_currentMousePosition.X > DEVICENAMEWIDTH)
                                {
                                    m_cursorChanged = true;
                                    Cursor.Current = Cursors.Hand;
                                    Cursor = Cursor.Current;
                                    bgColor = m_selectedBgBrush;
                                }
                                else
                                    bgColor = m_ixdalinDarkBlueBrush;
                            }
                            // ◤ appears only when both devices are expanded and ◢ otherwise, the
                            // same glyphs DrawDeviceName uses for expanded and collapsed.
                            string routinepointer = "◢";
                            if (!device.RxCollapsed && !otherDevice.TxCollapsed)
                                routinepointer = "◤";
                            DrawTextField(g, routingIntersectRectangle, routinepointer, Brushes.White, bgColor, false);
                        }
                        // Status
                        if (device.TxVisible && otherDevice.RxVisible && !otherDevice.RxCollapsed)
                        {
                            // j counts channel rows from 1, so row j sits at RxPosition.Y + j ×
                            // 17. For a receiver named at y 200 this gives 217 and 234, matching
                            // the channel rows drawn above.
                            int j = 1;
                            for (int i = 0; i < otherDevice.RxChannelViewModels.Count; i++)
                            {
                                Rectangle rowRectangle = new Rectangle(0, otherDevice.RxPosition.Y + 1 + (j * (TEXTFIELDHEIGHT + CHANNELMARGIN)) - CHANNELMARGIN, Width, TEXTFIELDHEIGHT);
                                bool rowRectangleUnderMouseCursor = RoutingControl.Overlap(rowRectangle, m_currentMousePosition);
                                Rectangle transmitDevice = device.TxPosition;
                                Rectangle statusIntersectRectangle = new Rectangle(transmitDevice.X, otherDevice.RxPosition.Y + 1 + (j * (TEXTFIELDHEIGHT + CHANNELMARGIN)) - CHANNELMARGIN, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT);
                                bgColor = m_grayBgBrush;
                                // The cell is highlighted when the pointer is in this
                                // transmitter's column or on the row; the exact cell under the
                                // pointer gets the selected colour.
                                if (txRectangleUnderMouseCursor || rowRectangleUnderMouseCursor)
                                {
                                    if (RoutingControl.Overlap(statusIntersectRectangle, m_currentMousePosition))
                                        bgColor = m_selectedBgBrush;
                                    else
                                        bgColor = m_rowHooverBgBrush;
                                }
                                DrawTextField(g, statusIntersectRectangle, "", Brushes.Black, bgColor, false);
                                j += 1;
                            }
                        }
                    }
                }
            }
            // Channel columns of an expanded transmitter. For a hidden transmitter, every drawing
            // step and x advance below checks TxVisible, so nothing is drawn and x does not move.
            if (!device.TxCollapsed && device.TxChannelViewModels.Count > 0)
            {
                int channel = 1;

                foreach (TransmitChannelViewModel transmitChannel in device.TxChannelViewModels)
                {
                    // Channel column
                    Rectangle collTransmitChannelColumnMouseCursor = new Rectangle(x, 0, TEXTFIELDHEIGHT, Height);
                    // A full-height column rectangle for the hover test, so hovering any cell in
                    // the column highlights its label.
                    bool transmitChannelUnderMouseCursor = RoutingControl.Overlap(collTransmitChannelColumnMouseCursor, m_currentMousePosition);
                    if (device.TxVisible)
                    {
                        bgColor = m_channelBgBrush;
                        textColor = Brushes.Black;
                        if (transmitChannelUnderMouseCursor)
                        {
                            bgColor = m_rowHooverBgBrush;
                            textColor = Brushes.White;
                        }
                        g.Clip = m_clipTransmittersRegion;
                        // Vertical label from y 25 down to 196. The status icon at y 180 is drawn
                        // only while the channel is transmitting.
                        DrawTextField(g, new Rectangle(x, CHANNELOFFSET, TEXTFIELDHEIGHT, XOFFSET - CHANNELOFFSET - DEVICEMARGIN), transmitChannel.Label, textColor, bgColor, true);
                        bool isTransmitting = transmitChannel.IsTransmitting();
                        Rectangle TransmitChannelHeight = new Rectangle(x, YOFFSET - 20, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT);
                        if (isTransmitting == true)
                            DrawIconField(g, TransmitChannelHeight, transmitChannel.GetRoutingState(), bgColor);
                    }
                    // The per-receiver cells in this transmit column are drawn inside the grid
                    // clip.
                    g.Clip = m_clipRoutingRegion;
                    // Routing indicator, shows which receive device-channel the transmit channel is connected
                    foreach (DeviceViewModel otherDevice in MainController.Instance.ViewModelController.DeviceViewModels)
                    {
                        if (device.TxVisible && otherDevice.RxVisible && otherDevice.RxChannelViewModels.Count > 0)
                        {
                            // Routing
                            Rectangle receiveDevice = otherDevice.RxPosition;
                            // First channel row of that receiver: the 16-pixel name row plus 1,
                            // e.g. 217 for a name at 200. It advances by 17 per channel below.
                            int ch = (receiveDevice.Y + TEXTFIELDHEIGHT) + CHANNELMARGIN;
                            Rectangle rowRectangle = new Rectangle(0, otherDevice.RxPosition.Y, Width, TEXTFIELDHEIGHT);
                            bool rowRectangleUnderMouseCursor = RoutingControl.Overlap(rowRectangle, m_currentMousePosition);
                            // Blank cell where this transmit channel crosses the receiver's name
                            // row.
                            Rectangle routingIntersectRectangle = new Rectangle(x, otherDevice.RxPosition.Y, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT);
                            bgColor = m_deviceBgBrush;
                            if (rowRectangleUnderMouseCursor || transmitChannelUnderMouseCursor)
                            {
                                if (RoutingControl.Overlap(routingIntersectRectangle, m_currentMousePosition))
                                    bgColor = m_selectedBgBrush;
                                else
                                    bgColor = m_rowHooverBgBrush;
                            }
                            DrawTextField(g, routingIntersectRectangle, "", Brushes.Black, bgColor, false);
                            // Channel cells are drawn only for expanded receivers; a collapsed
                            // receiver shows just the name-row cell above.
                            if (!otherDevice.RxCollapsed)
                                foreach (ReceiveChannelViewModel receiveChannel in otherDevice.RxChannelViewModels)
                                {
                                    // Routing row rectangle
                                    Rectangle receiveRowRectangle = new Rectangle(0, ch, Width, TEXTFIELDHEIGHT);
                                    bool receiveRowRectangleUnderMouseCursor = RoutingControl.Overlap(receiveRowRectangle, m_currentMousePosition);
                                    // Routing intersect rectangle
                                    Rectangle receieveRectangle = new Rectangle(x, ch, TEXTFIELDHEIGHT, TEXTFIELDHEIGHT);
                                    // This result decides the icon, and also which tooltip and
                                    // cursor a hovered cell gets.
                                    bool channelsCompatible = receiveChannel.CheckIfChannelsAreCompatible(transmitChannel);
                                    // Set bgcolor of cell
                                    bgColor = m_channelBgBrush;
                                    // Special bgcolors if one of the rows are hovered
                                    if (transmitChannelUnderMouseCursor || receiveRowRectangleUnderMouseCursor)
                                    {
                                        // The pointer is on this exact cell inside the grid area.
                                        // Cursor and tooltip are chosen by priority: the preset
                                        // lock first, then channel compatibility.
                                        if (RoutingControl.Overlap(receieveRectangle, m_currentMousePosition) && m_currentMousePosition.Y > DEVICENAMEWIDTH && m_currentMousePosition.X > DEVICENAMEWIDTH)
                                        {
                                            // Cell the mouse cursor is over
                                            if (m_lockedPresets == true)
                                            {
                                                // With presets locked, the no-entry cursor is shown
                                                // even for compatible channels. This matches the
                                                // click handler, which refuses changes while locked.
                                                m_cursorChanged = true;
                                                Cursor.Current = Cursors.No;
                                                Cursor = Cursor.Current;
                                                SetTooltip("Audio Preset Lock", string.Format(System.Globalization.CultureInfo.InvariantCulture, "Audio connections cannot be changed due to state lock"), ToolTipIcon.Info);
                                            }
                                            else if (channelsCompatible)
                                            {
                                                // The tooltip names the transmit channel and device
                                                // first, then the receive channel and device.
                                                SetTooltip("Connect Channels", string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\" of \"{1}\" -> \"{2}\" of \"{3}\"",
                                                    transmitChannel.Label, device.Name, receiveChannel.Label, otherDevice.Name), ToolTipIcon.Info);
                                            }
                                            else
                                            {
                                                m_cursorChanged = true;
                                                Cursor.Current = Cursors.No;
                                                Cursor = Cursor.Current;
                                                // Incompatible channels with the same device
                                                // reference are reported as unsupported local
                                                // loopback. On different devices they are reported
                                                // as a sample-rate mismatch.
                                                if (transmitChannel.DeviceReferenceId.Equals(receiveChannel.DeviceReferenceId))
                                                {
                                                    SetTooltip("Connection not possible",
                                                        "This device does not support local loopback",
                                                        ToolTipIcon.Error);
                                                }
                                                else
                                                {
                                                    SetTooltip("Connection not possible",
                                                               "Channels are incompatible (different sample rates)",
                                                               ToolTipIcon.Error);

                                                }

                                            }
                                            bgColor = m_selectedBgBrush;
                                        }
                                        else
                                            bgColor = m_rowHooverBgBrush;
                                    }
                                    else if (device == otherDevice)
                                    {
                                        // Where a device's transmit channels cross its own receive
                                        // channels, cells that are not hovered get the grey
                                        // background.
                                        bgColor = m_grayBgBrush;
                                    }
                                    else
                                    {
                                        bgColor = m_channelBgBrush;
                                    }
                                    // Connection state of this exact transmit/receive pair.
                                    ConnectionState connectedTo = receiveChannel.GetRoutingState(transmitChannel);
                                    // Icon priority: an incompatible pair always shows the
                                    // not-compatible icon, whatever its state. A disconnected pair
                                    // is a plain cell, and any other state shows that state's
                                    // icon.
                                    if (!channelsCompatible)
                                    {
                                        DrawIconField(g, receieveRectangle, notCompatibleIcon, bgColor);
                                    }
                                    else if (connectedTo == ConnectionState.Disconnected)
                                    {
                                        DrawTextField(g, receieveRectangle, string.Empty, Brushes.Black, bgColor, false);
                                    }
                                    else
                                    {
                                        DrawIconField(g, receieveRectangle, connectedTo, bgColor);
                                    }
                                    // Same 17-pixel step as the receiver rows drawn above, which
                                    // keeps the cells aligned with their rows.
                                    ch += TEXTFIELDHEIGHT + 1; // Height of receivechannel field + 1
                                }
                        }
                    }
                    // Advances one 17-pixel column per channel, and after the last one the device
                    // gap adds 3 more. Worked: with the name at x 200, two channels sit at 217 and
                    // 234, and the next device starts at 254.
                    if (device.TxVisible)
                    {
                        x += (TEXTFIELDHEIGHT + 1);
                        channel++;
                    }
                }
                if (device.TxVisible)
                    x += DEVICEMARGIN - CHANNELMARGIN;
            }
            g.Clip.MakeInfinite();
        }

        /// <summary>
        /// Only records the request and marks it wanted for this paint; UpdateCursorAndTooltip
        /// applies it after drawing finishes. A later call in the same paint overwrites an earlier
        /// one.
        /// </summary>
        private void SetTooltip(string title, string text, ToolTipIcon toolTipIcon)
        {
            m_toolTipIcon = toolTipIcon;
            m_tooltipTitle = title;
            m_tooltipText = text;
            m_toolTipVisible = true;
        }
        /// <summary>
        /// Draws a device's name field with a leading clickable ◢/◤ status square and, when that
        /// side is collapsed, a 14×14 combined-state icon. angled true selects the vertical
        /// transmitter layout and false the horizontal receiver row. Nothing is drawn for a side
        /// with no channels.
        /// </summary>
        private void DrawDeviceName(Graphics g, Rectangle rect, DeviceViewModel device, Brush textColor, Brush bgColor, bool angled)
        {
            int x = rect.X;
            int y = rect.Y;

            int width = TEXTFIELDHEIGHT;
            int height = TEXTFIELDHEIGHT;

            int nameX, nameY, nameWidth, nameHeight, iconX, iconY;

            bool deviceCollapsed = false;
            bool hasConnections = false;
            if (angled)
            {
                deviceCollapsed = device.TxCollapsed;
                if (device.TxChannelViewModels != null)
                    if (device.TxChannelViewModels.Count > 0)
                        hasConnections = true;
                // Vertical: the status square takes the top 16 pixels, the name runs below it to
                // 196, and the icon sits at y 180 (196 − 16).
                nameX = rect.X;
                nameY = rect.Y + TEXTFIELDHEIGHT;
                nameWidth = rect.Width;
                nameHeight = rect.Height - TEXTFIELDHEIGHT;
                iconX = nameX;
                iconY = nameHeight;
            }
            else
            {
                if (device.RxChannelViewModels != null)
                    if (device.RxChannelViewModels.Count > 0)
                        hasConnections = true;
                deviceCollapsed = device.RxCollapsed;
                // Horizontal: the status square sits at the left, the name follows it, and the
                // icon sits at x 179 (196 − 16 − 1).
                nameX = rect.X + TEXTFIELDHEIGHT;
                nameY = rect.Y;
                nameWidth = rect.Width - TEXTFIELDHEIGHT;
                nameHeight = rect.Height;
                iconX = nameWidth - 1;
                iconY = nameY;
            }

            if (hasConnections)
            {
                Rectangle statusLocation = new Rectangle(x, y, width, height);
                // ◢ marks collapsed and ◤ expanded. The hand cursor signals that clicking the
                // square toggles the device in OpenOrCloseTransmitterAndReceiverChannels.
                DrawTextField(g, statusLocation, deviceCollapsed ? "◢" : "◤", Brushes.White, m_ixdalinLightBlueBrush, angled, Cursors.Hand);
                Rectangle nameLocation = new Rectangle(nameX, nameY, nameWidth, nameHeight);
                DrawTextField(g, nameLocation, device.Name, textColor, bgColor, angled);
                Rectangle iconLocation = new Rectangle(iconX, iconY, 14, 14);
                // The icon is drawn after the name, so it lies on top of the name field's end. The
                // last argument picks the transmit or the receive connection icon.
                if (device.RxCollapsed && !angled)
                {
                    DeviceConnectionState rxState = device.GetCombinedRxChannelState();
                    DrawIconField(g, iconLocation, rxState, bgColor, false);
                }
                if (device.TxCollapsed && angled)
                {
                    DeviceConnectionState txState = device.GetCombinedTxChannelState();
                    DrawIconField(g, iconLocation, txState, bgColor, true);
                }
            }
        }

        /// <summary>
        /// Plain field with no hover cursor.
        /// </summary>
        private void DrawTextField(Graphics g, Rectangle rect, String text, Brush textColor, Brush bgColor, bool angled)
        {
            DrawTextField(g, rect, text, textColor, bgColor, angled, Cursors.Default);
        }

        /// <summary>
        /// Fills a cell and draws bold text in it, vertically when angled. It first switches to
        /// cursorOnMouseOver when the control has focus and the pointer is inside rect.
        /// </summary>
        private void DrawTextField(Graphics g, Rectangle rect, String text, Brush textColor, Brush bgColor, bool angled, Cursor cursorOnMouseOver)
        {
            if (Focused && cursorOnMouseOver != Cursors.Default && RoutingControl.Overlap(rect, m_currentMousePosition))
            {
                m_cursorChanged = true;
                Cursor.Current = cursorOnMouseOver;
                Cursor = Cursor.Current;
            }
            // A field is drawn only when its right and bottom edges lie strictly inside the
            // control. With Width 693, a 16-wide field at x 676 is drawn (692 < 693), but one at x
            // 677 is skipped entirely rather than cut off. Fields scrolled past the top or left
            // still pass this test.
            if (rect.X + rect.Width < Width && rect.Y + rect.Height < Height)
            {
                g.FillRectangle(bgColor, rect);
                // A bold copy of the control font is created and disposed for each field.
                using (Font font = new Font(Font, FontStyle.Bold))
                {
                    if (angled == true)
                    {
                        using (StringFormat drawformat = new StringFormat(StringFormatFlags.DirectionVertical))
                            g.DrawString(text, font, textColor, rect.X, rect.Y, drawformat);
                    }
                    else
                        g.DrawString(text, font, textColor, rect.X, rect.Y);
                }
            }
        }

        /// <summary>
        /// Draws a device-level status square. Connected shows the transmit or receive device icon,
        /// chosen by the flag, and Faulty shows the error icon, each with an explanatory tooltip
        /// while hovered. Any other state leaves only the background.
        /// </summary>
        private void DrawIconField(Graphics g, Rectangle rect, DeviceConnectionState state, Brush bgColor, bool transmitOrReceiveDevice)
        {
            if (rect.X + rect.Width < Width && rect.Y + rect.Height < Height)
            {
                g.FillRectangle(bgColor, rect);
                switch (state)
                {
                    case DeviceConnectionState.Connected:
                        if (transmitOrReceiveDevice == true)
                            g.DrawIcon(transmitDeviceConnectionIcon, rect.X, rect.Y);
                        else
                            g.DrawIcon(receiveDeviceConnectionIcon, rect.X, rect.Y);
                        if (RoutingControl.Overlap(rect, m_currentMousePosition))
                            SetTooltip("Device has connections", "Expand the device to show channel connections", ToolTipIcon.Info);
                        break;
                    case DeviceConnectionState.Faulty:
                        g.DrawIcon(connectionErrorIcon, rect.X, rect.Y);
                        if (RoutingControl.Overlap(rect, m_currentMousePosition))
                            SetTooltip("Device has errors", "Expand the device to show connection errors", ToolTipIcon.Warning);
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Draws one channel's connection state as its icon over the cell background. Disconnected
        /// and unlisted states leave only the background. Uses the same strict bounds test as
        /// DrawTextField.
        /// </summary>
        private void DrawIconField(Graphics g, Rectangle rect, ConnectionState state, Brush bgColor)
        {
            if (rect.X + rect.Width < Width && rect.Y + rect.Height < Height)
            {
                g.FillRectangle(bgColor, rect);
                switch (state)
                {
                    case ConnectionState.Disconnected:
                        // do not draw anything
                        break;
                    case ConnectionState.LabelChannel:
                        g.DrawIcon(labelBasedIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.LocalLoopback:
                        g.DrawIcon(LocalLoopBackIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.UnicastSecure:
                        g.DrawIcon(unicastSecureIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.UnicastUnsecure:
                        g.DrawIcon(unicastUnsecureIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.MulticastSecure:
                        g.DrawIcon(multicastSecureIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.MulticastUnsecure:
                        g.DrawIcon(multicastUnsecureIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.Error:
                        g.DrawIcon(connectionErrorIcon, rect.X, rect.Y);
                        break;
                    case ConnectionState.Connecting:
                        g.DrawIcon(connectingIcon, rect.X, rect.Y);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Fills the background and draws the given icon, using the same strict bounds test.
        /// </summary>
        private void DrawIconField(Graphics g, Rectangle rect, Icon icon, Brush bgColor)
        {
            if (rect.X + rect.Width < Width && rect.Y + rect.Height < Height)
            {
                g.FillRectangle(bgColor, rect);
                g.DrawIcon(icon, rect.X, rect.Y);

            }
        }
        /// <summary>
        /// IntersectsWith against the zero-size pointer rectangle is true only for a point strictly
        /// inside. For a cell at (200, 217, 16, 16), a pointer x of 200 or 216 misses, while 201
        /// through 215 hits.
        /// </summary>
        private static bool Overlap(Rectangle rectangle, Rectangle mousePosition)
        {
            bool contains = rectangle.IntersectsWith(mousePosition);
            return contains;
        }
        #endregion GUI

        /// <summary>
        /// Handles a click on a device's ◢/◤ status square after the click handler has found at
        /// most one device of each kind under the pointer. A receiver toggles when the click lies
        /// within the first 16 pixels across and on its name row. A transmitter toggles when the
        /// click lies within the top 16 pixels and the first square of its name column. Devices
        /// without channels are not toggled.
        /// </summary>
        private void OpenOrCloseTransmitterAndReceiverChannels(DeviceViewModel receiverDevice, DeviceViewModel transmitterDevice)
        {
            if (receiverDevice != null && transmitterDevice == null)
            {
                if (m_currentMousePosition.X <= TEXTFIELDHEIGHT)
                {
                    if (m_currentMousePosition.Y <= receiverDevice.RxPosition.Y + receiverDevice.RxPosition.Height)
                    {
                        // Expand/Collapse receiver
                        if (receiverDevice.RxChannelViewModels != null)
                        {
                            if (receiverDevice.RxChannelViewModels.Count > 0)
                            {
                                receiverDevice.RxCollapsed = !receiverDevice.RxCollapsed;
                                UpdateControls();
                            }
                        }
                    }
                }
            }
            else if (receiverDevice == null && transmitterDevice != null)
            {
                if (m_currentMousePosition.Y <= TEXTFIELDHEIGHT)
                {
                    if (m_currentMousePosition.X <= transmitterDevice.TxPosition.X + transmitterDevice.TxPosition.Width)
                    {
                        // Expand/Collapse transmitter
                        if (transmitterDevice.TxChannelViewModels != null)
                        {
                            if (transmitterDevice.TxChannelViewModels.Count > 0)
                            {
                                transmitterDevice.TxCollapsed = !transmitterDevice.TxCollapsed;
                                UpdateControls();
                            }
                        }
                    }
                }
            }
            else if (receiverDevice != null && transmitterDevice != null)
            {
                // Both devices were found, and any toggle already happened in the click handler,
                // so only a repaint is needed.
                UpdateControls();
            }
        }
        /// <summary>
        /// Tests the pointer against the four corner buttons and applies the first one hit. Indices
        /// 0 and 1 act on receivers, 2 and 3 on transmitters.
        /// </summary>
        private void ExpandOrCollapseAllDeviceChannels()
        {
            for (int i = 0; i < 4; i++)
            {
                if (RoutingControl.Overlap(m_collapsers[i], m_currentMousePosition))
                {
                    // Collapse/Expand device channels
                    if (i == 0 || i == 1)
                    {
                        CollapseOrExpandDeviceChannels(true, i);
                        break;
                    }
                    else if (i == 2 || i == 3)
                    {
                        CollapseOrExpandDeviceChannels(false, i);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the collapsed flag of every device that has channels on the chosen side. Index 1
        /// (receivers) or 3 (transmitters) collapses; any other index expands. Takes the same lock
        /// on the device list as painting.
        /// </summary>
        private void CollapseOrExpandDeviceChannels(bool RxChannels, int i)
        {
            lock (MainController.Instance.ViewModelController.DeviceViewModels)
            {
                foreach (DeviceViewModel currentDevice in MainController.Instance.ViewModelController.DeviceViewModels)
                {
                    if (RxChannels == true)
                    {
                        if (currentDevice.RxChannelViewModels != null)
                        {
                            if (currentDevice.RxChannelViewModels.Count > 0)
                                currentDevice.RxCollapsed = (i == 1) ? true : false;
                        }
                    }
                    else
                    {
                        if (currentDevice.TxChannelViewModels != null)
                        {
                            if (currentDevice.TxChannelViewModels.Count > 0)
                                currentDevice.TxCollapsed = (i == 3) ? true : false;
                        }
                    }
                }
            }
            UpdateControls();
        }

        #region Eventhandling

        /// <summary>
        /// Refreshes the cached lock flag and repaints at once, so cursors and tooltips reflect the
        /// new state.
        /// </summary>
        private void OnLockAudioPresetsPropertyChanged(object sender, EventArgs e)
        {
            m_lockedPresets = MainController.Instance.ViewModelController.LockAudioPresets;
            UpdateControls();
        }

        private void OnDeviceFiltersChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Device and channel changes start the one-shot timer only if it is idle, so events
        /// arriving within 500 ms of the first share one repaint. For example, events at 0, 100 and
        /// 300 ms produce a single repaint at about 500 ms.
        /// </summary>
        void OnDeviceAdded(object sender, DeviceViewModelEventArgs e)
        {
            if (!m_uiUpdateTimer.Enabled)
                m_uiUpdateTimer.Start();
        }

        private void OnDeviceRemoved(object sender, AudioDeviceReferenceEventArgs e)
        {
            if (!m_uiUpdateTimer.Enabled)
                m_uiUpdateTimer.Start();
        }

        private void OnDeviceChannelPropertyChanged(object sender, EventArgs e)
        {
            if (!m_uiUpdateTimer.Enabled)
                m_uiUpdateTimer.Start();
        }


        /// <summary>
        /// Runs on a timer thread; UpdateControls moves the repaint to the UI thread.
        /// </summary>
        void OnUiUpdateTimerElapsed(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Lays out and paints the whole control from the device list. Afterwards it sizes the
        /// scroll bars from the content extent and applies the cursor and tooltip chosen while
        /// drawing.
        /// </summary>
        private void RoutingControl_Paint(object sender, PaintEventArgs e)
        {
            SuspendLayout();
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            // Don't show visual hint for connection anymore, setting cursor => ide resets it for some reason
            m_cursorChanged = false;
            // Don't show visual hint for tooltip anymore, setting tooltip => if currently visible => remove, ide resets it for some reason
            m_toolTipVisible = false;
            // Start drawing at up-left device channel
            int x = XOFFSET - hScrollBar.Value, y = YOFFSET - vScrollBar.Value;

            // Set once the device list is non-empty; it decides whether the no-devices labels are
            // shown. It stays true even if drawing then throws.
            bool fChannelsDrawn = false;

            // Padlock icon in the fixed corner while presets are locked.
            if (m_lockedPresets)
            {
                Rectangle rect = new Rectangle(31, 31, 30, 30);
                DrawIconField(g, rect, audioPresetsLockeIcon, Brushes.White);
            }

            // Draw devices
            if (MainController.Instance.ViewModelController.DeviceViewModels != null)
            {
                // Locks the same object as the click handler and the bulk collapse, for the whole
                // drawing pass.
                lock (MainController.Instance.ViewModelController.DeviceViewModels)
                {
                    if (MainController.Instance.ViewModelController.DeviceViewModels.Count != 0)
                    {
                        // Draw connection collapsers
                        fChannelsDrawn = true;
                        DrawCollapsers(g);
                        try
                        {
                            // Clip regions
                            m_clipReceiversRegion = new Region(new Rectangle(0, XOFFSET, Width, Height - XOFFSET));
                            // The clip regions follow the current size: receivers below y 200,
                            // transmitters right of x 200, and the grid where both overlap.
                            m_clipTransmittersRegion = new Region(new Rectangle(XOFFSET, 0, Width - XOFFSET, Height));
                            m_clipRoutingRegion = new Region(new Rectangle(XOFFSET, XOFFSET, Width - XOFFSET, Height - XOFFSET));
                            // Devices are laid out in list order, each continuing from the x and y
                            // the previous one left.
                            foreach (DeviceViewModel device in MainController.Instance.ViewModelController.DeviceViewModels)
                            {
                                DrawDevice(g, device, ref x, ref y);
                            }
                            // Adding the scroll values back turns the end positions into the
                            // unscrolled content size. Worked: with hScrollBar.Value 50, x starts
                            // at 150; one expanded transmitter with two channels ends at 204,
                            // which gives an extent of 254.
                            x += hScrollBar.Value;
                            y += vScrollBar.Value;
                            UpdateScrollbars(x, y);
                        }
                        catch (Exception ex)
                        {
                            // A drawing failure is only written to the console. The rest of the
                            // pass still runs, including the label and cursor updates; a failure
                            // before UpdateScrollbars leaves the previous scroll range in place.
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
            }

            if (fChannelsDrawn)
            {
                lblNoDevicesFound.Visible = false;
                lblNetworkExplanation.Visible = false;
            }
            else
            {
                lblNoDevicesFound.Visible = true;
                lblNetworkExplanation.Visible = true;
            }

            // Runs last, so it sees the cursor and tooltip requests from the whole pass.
            UpdateCursorAndTooltip(sender);
            ResumeLayout();
        }

        /// <summary>
        /// Stores the pointer as a zero-size rectangle and repaints synchronously, because hover
        /// highlighting is decided only while painting.
        /// </summary>
        private void RoutingControl_MouseMove(object sender, MouseEventArgs e)
        {
            m_currentMousePosition = new Rectangle(e.X, e.Y, 0, 0);
            UpdateControls();
        }

        /// <summary>
        /// Handles a left click in stages: the corner buttons first, then a search for the receiver
        /// and transmitter (and their channels) under the pointer, then device toggling, then
        /// connecting or disconnecting a channel pair. The designer also wires MouseDoubleClick
        /// here, so a quick second click, which WinForms reports as a double-click instead of a
        /// click, is still handled.
        /// </summary>
        private void RoutingControl_MouseClick(object sender, MouseEventArgs e)
        {

            if (e.Button != MouseButtons.Left)
                return;
            // device channel expand/collapsers

            ExpandOrCollapseAllDeviceChannels();

            // Locate and remember devices and channels currently under mouse cursor
            DeviceViewModel receiveDevice = null, transmitDevice = null;
            ReceiveChannelViewModel foundReceiveChannel = null;
            TransmitChannelViewModel foundTransmitChannel = null;

            // Hit tests use the position stored by the last MouseMove, not e.Location. Only the
            // first receiver and the first transmitter found under the pointer are kept.
            lock (MainController.Instance.ViewModelController.DeviceViewModels)
            {
                foreach (DeviceViewModel currentDevice in MainController.Instance.ViewModelController.DeviceViewModels)
                {
                    // Check receive devices and channels
                    if (receiveDevice == null && currentDevice.RxChannelViewModels.Count > 0)
                    {
                        int currentDeviceHeight = TEXTFIELDHEIGHT;
                        // When an expanded, visible receiver is clicked below y 196, it is tested
                        // over its full height: the name row plus one 17-pixel step per channel.
                        // Otherwise only its 16-pixel name row counts.
                        if (!currentDevice.RxCollapsed && currentDevice.RxVisible && m_currentMousePosition.Y > DEVICENAMEWIDTH)
                        {
                            currentDeviceHeight += currentDevice.RxChannelViewModels.Count * (TEXTFIELDHEIGHT + CHANNELMARGIN);

                            if (RoutingControl.Overlap(new Rectangle(currentDevice.RxPosition.X, currentDevice.RxPosition.Y, Width, currentDeviceHeight), m_currentMousePosition))
                            {
                                receiveDevice = currentDevice;
                                // The offset below the name row picks the channel. A name at 200
                                // and a pointer at 240 give 24 / 17 = 1, the second channel, whose
                                // row spans 234 to 249. An offset of zero or less falls on the
                                // name row and selects no channel.
                                int derp = m_currentMousePosition.Y - currentDevice.RxPosition.Y - TEXTFIELDHEIGHT;
                                if (derp > 0)
                                {
                                    int currentChannelRowIndex = derp / (TEXTFIELDHEIGHT + CHANNELMARGIN);
                                    if (currentChannelRowIndex < currentDevice.RxChannelViewModels.Count)
                                    {
                                        foundReceiveChannel = currentDevice.RxChannelViewModels[currentChannelRowIndex];
                                    }
                                }
                            }
                        }
                        else if (currentDevice.RxVisible)
                        {
                            if (RoutingControl.Overlap(new Rectangle(currentDevice.RxPosition.X, currentDevice.RxPosition.Y, Width, currentDeviceHeight), m_currentMousePosition))
                            {
                                receiveDevice = currentDevice;
                            }
                        }
                    }
                    // Check transmit devices and channels
                    if (transmitDevice == null && currentDevice.TxChannelViewModels.Count > 0)
                    {
                        int currentDeviceWidth = TEXTFIELDHEIGHT;
                        // Same search for transmitters along x. A channel is picked only when the
                        // click is also below y 201, so clicks on the vertical labels do not
                        // select one.
                        if (!currentDevice.TxCollapsed && currentDevice.TxVisible && m_currentMousePosition.X > DEVICENAMEWIDTH)
                        {
                            currentDeviceWidth += currentDevice.TxChannelViewModels.Count * (TEXTFIELDHEIGHT + CHANNELMARGIN);

                            if (RoutingControl.Overlap(new Rectangle(currentDevice.TxPosition.X, currentDevice.TxPosition.Y, currentDeviceWidth, Height), m_currentMousePosition))
                            {
                                transmitDevice = currentDevice;
                                int derp = m_currentMousePosition.X - currentDevice.TxPosition.X - TEXTFIELDHEIGHT;
                                if (derp > 0 && m_currentMousePosition.Y > YOFFSET + 1)
                                {
                                    int currentChannelColumnIndex = derp / (TEXTFIELDHEIGHT + CHANNELMARGIN);
                                    if (currentChannelColumnIndex < currentDevice.TxChannelViewModels.Count)
                                    {
                                        foundTransmitChannel = currentDevice.TxChannelViewModels[currentChannelColumnIndex];
                                    }
                                }
                            }
                        }
                        else if (currentDevice.TxVisible)
                        {
                            if (RoutingControl.Overlap(new Rectangle(currentDevice.TxPosition.X, currentDevice.TxPosition.Y, currentDeviceWidth, Height), m_currentMousePosition))
                            {
                                transmitDevice = currentDevice;
                            }
                        }
                    }
                    // Both devices were found. If the pointer is on the device-level cell where
                    // the transmitter's name column meets the receiver's name row (both offsets
                    // negative, both coordinates beyond 196), both devices are toggled together.
                    // Otherwise the search stops and the pair is left to the channel logic below.
                    if (receiveDevice != null && transmitDevice != null)
                    {
                        // Expand/Collapse device routing
                        int derp = m_currentMousePosition.X - transmitDevice.TxPosition.X - TEXTFIELDHEIGHT;
                        int derp2 = m_currentMousePosition.Y - receiveDevice.RxPosition.Y - TEXTFIELDHEIGHT;

                        if (derp >= 0 || derp2 >= 0 || m_currentMousePosition.Y <= DEVICENAMEWIDTH || m_currentMousePosition.X <= DEVICENAMEWIDTH)
                        {
                            break;
                        }
                        // If either device is collapsed, both are expanded; only when both are
                        // already expanded are both collapsed.
                        if (receiveDevice.RxCollapsed || transmitDevice.TxCollapsed)
                        {
                            receiveDevice.RxCollapsed = false;
                            transmitDevice.TxCollapsed = false;
                        }
                        else
                        {
                            receiveDevice.RxCollapsed = true;
                            transmitDevice.TxCollapsed = true;
                        }
                        break;
                    }
                }
            }

            // Toggles a single device when its status square was clicked, or repaints when both
            // devices were found.
            OpenOrCloseTransmitterAndReceiverChannels(receiveDevice, transmitDevice);

            // Is there a receive channel currently connected to a transmit channel
            if (foundReceiveChannel != null && foundTransmitChannel != null)
            {
                bool channelsCompatible = foundReceiveChannel.CheckIfChannelsAreCompatible(foundTransmitChannel);
                // Incompatible pairs and locked presets make the click do nothing.
                if (channelsCompatible && m_lockedPresets == false)
                {
                    lock (m_locker)
                    {
                        // A setup still in progress blocks every further connection change,
                        // removals included.
                        if (m_processingConnection == false)
                        {
                            // if(Receiving) remove Conn
                            if (foundReceiveChannel.IsReceiving(foundTransmitChannel))
                            {
                                // Clicking a pair that is already connected removes that
                                // connection.
                                foundReceiveChannel.RemoveConnection(foundTransmitChannel);

                            }
                            else
                            {
                                // Setup Multicast or Unicast, yes = Multicast
                                bool ReceiverMulticastAvailable = !transmitDevice.DeviceReference.Equals(receiveDevice.DeviceReference) && foundReceiveChannel.CheckNewConnectionOptimization(foundTransmitChannel); // Can't setup a real multicast connection between one device unfortunately

                                // Multicast is offered only between different devices and only
                                // when CheckNewConnectionOptimization returns true. Otherwise a
                                // unicast setup is requested directly.
                                if (ReceiverMulticastAvailable)
                                {
                                    using (ConfirmMulticastDialog form = new ConfirmMulticastDialog())
                                    {

                                        // The dialog's answer becomes the setup mode. Cancel
                                        // leaves both the connection and the processing flag
                                        // unchanged.
                                        ConnectionSetupEnum resultCmd = form.ShowDialogExt();
                                        if (ConnectionSetupEnum.cancel != resultCmd)
                                        {
                                            // The returned flag blocks further connection clicks
                                            // until the flow connection service raises
                                            // ProcessingFinished.
                                            m_processingConnection = foundReceiveChannel.SetupConnection(false, foundTransmitChannel, resultCmd);
                                        }
                                    }
                                }
                                else
                                {
                                    m_processingConnection = foundReceiveChannel.SetupConnection(false, foundTransmitChannel,
                                                                                                 ConnectionSetupEnum.unicast);
                                }
                            }
                        }
                    }
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// Clears the in-progress flag under m_locker, which re-enables connection clicks; it does
        /// not repaint.
        /// </summary>
        private void OnFlowConnectionProcessingFinished(object sender, ProcessingFinishedEventArgs e)
        {
            lock (m_locker)
            {
                m_processingConnection = false;
            }
        }

        /// <summary>
        /// Resizing changes the clip regions and scroll ranges, and these are recomputed only while
        /// painting.
        /// </summary>
        private void RoutingControl_Resize(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Shared by both scroll bars; painting reads their values directly.
        /// </summary>
        private void OnScroll(object sender, ScrollEventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Releases the designer components, then the brushes, clip regions and icons this control
        /// created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_channelBgBrush != null)
                {
                    m_channelBgBrush.Dispose();
                }
                if (m_selectedBgBrush != null)
                {
                    m_selectedBgBrush.Dispose();
                }
                if (m_rowHooverBgBrush != null)
                {
                    m_rowHooverBgBrush.Dispose();
                }
                if (m_clipRoutingRegion != null)
                {
                    m_clipRoutingRegion.Dispose();

                }
                if (m_clipTransmittersRegion != null)
                {
                    m_clipTransmittersRegion.Dispose();

                }
                if (m_channelBgBrush != null)
                {
                    m_channelBgBrush.Dispose();

                }
                if (m_deviceBgBrush != null)
                {
                    m_deviceBgBrush.Dispose();

                }
                if (m_grayBgBrush != null)
                {
                    m_grayBgBrush.Dispose();

                }
                if (m_transmitCollapseExpandbrush != null)
                {
                    m_transmitCollapseExpandbrush.Dispose();

                }
                if (m_receiveCollapseExpandBrush != null)
                {
                    m_receiveCollapseExpandBrush.Dispose();

                }
                if (m_clipReceiversRegion != null)
                {
                    m_clipReceiversRegion.Dispose();

                }
                if (connectionErrorIcon != null)
                {
                    connectionErrorIcon.Dispose();

                }
                if (labelBasedIcon != null)
                {
                    labelBasedIcon.Dispose();

                }
                if (multicastSecureIcon != null)
                {
                    multicastSecureIcon.Dispose();

                }
                if (notCompatibleIcon != null)
                {
                    notCompatibleIcon.Dispose();

                }
                if (unicastSecureIcon != null)
                {
                    unicastSecureIcon.Dispose();

                }
                if (unicastUnsecureIcon != null)
                {
                    unicastUnsecureIcon.Dispose();

                }
                if (multicastUnsecureIcon != null)
                {
                    multicastUnsecureIcon.Dispose();

                }
                if (m_disabledBgBrush != null)
                {
                    m_disabledBgBrush.Dispose();

                }
                if (transmitDeviceConnectionIcon != null)
                {
                    transmitDeviceConnectionIcon.Dispose();

                }
                if (receiveDeviceConnectionIcon != null)
                {
                    receiveDeviceConnectionIcon.Dispose();

                }
                if (connectingIcon != null)
                {
                    connectingIcon.Dispose();

                }
                if (LocalLoopBackIcon != null)
                {
                    LocalLoopBackIcon.Dispose();

                }
                if (m_ixdalinDarkBlueBrush != null)
                {
                    m_ixdalinDarkBlueBrush.Dispose();

                }
                if (m_ixdalinLightBlueBrush != null)
                {
                    m_ixdalinLightBlueBrush.Dispose();

                }
            }
            base.Dispose(disposing);
        }

        #endregion Eventhandling

        #region WinFormCode
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private HScrollBar hScrollBar;
        private VScrollBar vScrollBar;
        /// <summary>
        /// Fills the 17×17 square at the bottom-right where the two scroll bars meet.
        /// </summary>
        private Panel panel1;
        private ToolTip toolTip;
        private Label lblNoDevicesFound;
        private Label lblNetworkExplanation;

        /// <summary>
        /// Designer layout: scroll bars anchored to the edges and hidden until UpdateScrollbars
        /// shows them, centred no-devices labels, and double buffering for the frequent full
        /// repaints. It also wires the paint, mouse and resize handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblNoDevicesFound = new System.Windows.Forms.Label();
            this.lblNetworkExplanation = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.Location = new System.Drawing.Point(200, 386);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(477, 17);
            this.hScrollBar.TabIndex = 0;
            this.hScrollBar.Visible = false;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.Location = new System.Drawing.Point(676, 200);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 186);
            this.vScrollBar.TabIndex = 1;
            this.vScrollBar.Visible = false;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(676, 386);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(17, 17);
            this.panel1.TabIndex = 2;
            // 
            // lblNoDevicesFound
            // 
            this.lblNoDevicesFound.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.lblNoDevicesFound.AutoSize = true;
            this.lblNoDevicesFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoDevicesFound.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblNoDevicesFound.Location = new System.Drawing.Point(101, 136);
            this.lblNoDevicesFound.Name = "lblNoDevicesFound";
            this.lblNoDevicesFound.Size = new System.Drawing.Size(465, 24);
            this.lblNoDevicesFound.TabIndex = 3;
            this.lblNoDevicesFound.Text = "There seem to be no connected audio devices...";
            this.lblNoDevicesFound.Visible = false;
            // 
            // lblNetworkExplanation
            // 
            this.lblNetworkExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.lblNetworkExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNetworkExplanation.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblNetworkExplanation.Location = new System.Drawing.Point(151, 176);
            this.lblNetworkExplanation.Name = "lblNetworkExplanation";
            this.lblNetworkExplanation.Size = new System.Drawing.Size(347, 80);
            this.lblNetworkExplanation.TabIndex = 7;
            this.lblNetworkExplanation.Text = "Please check if this computer is connected to the correct network and in the same" +
    " ip range as the audio devices. Try to restart the application after connecting" +
    " to a different network.";
            // 
            // RoutingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblNetworkExplanation);
            this.Controls.Add(this.lblNoDevicesFound);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);
            this.DoubleBuffered = true;
            this.Name = "RoutingControl";
            this.Size = new System.Drawing.Size(693, 403);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RoutingControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RoutingControl_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.RoutingControl_MouseClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RoutingControl_MouseMove);
            this.Resize += new System.EventHandler(this.RoutingControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Winform
    }
}
