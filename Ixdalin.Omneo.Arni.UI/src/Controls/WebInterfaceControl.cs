/*
 * Edits web interface credentials: an enable checkbox, a user name and a masked password, exposed
 * to callers as a flag, a name and a hex hash. Property setters detach the change handlers while
 * they write, so loading values does not count as a user edit; the handlers set the change and
 * validation flags on user edits. PasswordHash returns the stored value until the user edits
 * something, then computes an MD5 hash from the user name and password. A value loaded through
 * PasswordHash sits in the password box as a placeholder that the first edit of either text box
 * clears.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Ixdalin.Omneo.Arni.UI.Properties;

namespace Ixdalin.Omneo.Arni.UI.Controls
{
  public class WebInterfaceControl 
    : UserControl
  {
    #region ** private members **
    /// <summary>
    /// Set by the change handlers and cleared by the WebInterfaceEnabled and UserName setters and
    /// after a hash is computed; while true, PasswordHash recomputes.
    /// </summary>
    private bool m_dataChanged = false;
    /// <summary>
    /// ValidateInputs checks fields only while this is true; a passing validation clears it.
    /// </summary>
    private bool m_validationRequired = false;
    /// <summary>
    /// Holds either the value loaded through the PasswordHash setter or the last computed hash.
    /// </summary>
    private string m_passwordHash = null;
    /// <summary>
    /// True while the password box still holds the loaded value rather than typed text.
    /// </summary>
    private bool m_placeholderShown = false;

    private Label m_lbPassword;

    private TextBox m_tbPassword;

    private Label m_lbUserName;

    private TextBox m_tbUserName;

    private CheckBox m_cbEnabled;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    #endregion

    #region ** public properties **
    public bool WebInterfaceEnabled
    {
      get
      {
        return m_cbEnabled.Checked;
      }
      set
      {
        // Detached so loading the flag is not taken as a user edit; UpdateGUI is called directly
        // instead, and with false it empties both text boxes.
        m_cbEnabled.CheckedChanged -= new EventHandler(OnEnabledCheckedChanged);
        m_cbEnabled.Checked = value;
        m_dataChanged = false;
        this.UpdateGUI();
        m_cbEnabled.CheckedChanged += new EventHandler(OnEnabledCheckedChanged);
      }
    }

    public string UserName
    {
      get
      {
        return m_tbUserName.Text;
      }
      set
      {
        m_tbUserName.TextChanged -= new EventHandler(OnTextChanged);
        m_tbPassword.TextChanged -= new EventHandler(OnTextChanged);
        m_tbUserName.Text = value;
        m_dataChanged = false;
        m_tbUserName.TextChanged += new EventHandler(OnTextChanged);
        m_tbPassword.TextChanged += new EventHandler(OnTextChanged);
      }
    }

    public string PasswordHash
    {
      get
      {
        // Without an edit, or while the placeholder is still shown, the stored value is returned
        // unchanged, so a loaded hash round-trips as is.
        if (m_dataChanged && !m_placeholderShown)
        {
          using (MD5 md5 = MD5.Create())
          {
            // For user name admin and password pw the hashed text is admin:ARNI Diagnostics:pw,
            // encoded as UTF-8.
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(m_tbUserName.Text + ":ARNI Diagnostics:" + m_tbPassword.Text));
            StringBuilder sb = new StringBuilder();
            // Each of the 16 hash bytes becomes two lowercase hex digits with invariant culture,
            // giving 32 characters.
            for (int i = 0; i < hash.Length; i++)
              sb.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));
            m_passwordHash = sb.ToString();
          }
          m_dataChanged = false;
        }

        // store as hash value
        return m_passwordHash;
      }
      set
      {
        m_tbUserName.TextChanged -= new EventHandler(OnTextChanged);
        m_tbPassword.TextChanged -= new EventHandler(OnTextChanged);

        // The loaded hash itself is put in the masked box as placeholder text; any non-empty value
        // counts as a placeholder.
        m_tbPassword.Text = value;
        m_placeholderShown = !string.IsNullOrEmpty(value);

        // store as hash value
        m_passwordHash = value;

        m_tbUserName.TextChanged += new EventHandler(OnTextChanged);
        m_tbPassword.TextChanged += new EventHandler(OnTextChanged);
      }
    }
    #endregion

    #region ** constructor / system overrides **
    /// <summary>
    /// Default constructor
    /// </summary>
    public WebInterfaceControl()
    {
      // Required for Windows.Forms Class Composition Designer support
      this.InitializeComponent();
      this.UpdateGUI();
    }
    #endregion

    #region ** override **
    public bool ValidateInputs(TabControl cntrl, TabPage page)
    {
      if (cntrl == null)
        throw new ArgumentNullException("cntrl");

      bool isOk = true;
      // Checks run only when the feature is on, something changed since the last passing
      // validation and the control is enabled; otherwise the result is true.
      if (m_cbEnabled.Checked && m_validationRequired && (this.Enabled))
      {
        // Blank names and names with a space, a tab or a colon are rejected; a colon also
        // separates the parts of the text PasswordHash hashes.
        if ((string.IsNullOrWhiteSpace(m_tbUserName.Text)) ||
            (m_tbUserName.Text.Contains(" ")) ||
            (m_tbUserName.Text.Contains(":")) ||
            (m_tbUserName.Text.Contains("\t")))
        {
          isOk = false;
          cntrl.SelectedTab = page;
          MessageBox.Show(Properties.Resources.WebInterfaceUserNameInvalid, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          m_tbUserName.Focus();
        }

        // The two checks run independently, so both messages can appear and focus ends on the
        // password box.
        if (string.IsNullOrWhiteSpace(m_tbPassword.Text))
        {
          isOk = false;
          cntrl.SelectedTab = page;
          MessageBox.Show(Properties.Resources.WebInterfacePasswordInvalid, Properties.Resources.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          m_tbPassword.Focus();
        }

        // clear flag
        if (isOk)
          m_validationRequired = false;

      }
      return isOk;
    }
    #endregion

    #region ** event handler **
    private void OnEnabledCheckedChanged(object sender, EventArgs e)
    {
      m_dataChanged = true;
      m_validationRequired = true;
      this.UpdateGUI();
    }

    private void OnTextChanged(object sender, EventArgs e)
    {
      m_dataChanged = true;
      m_validationRequired = true;

      // The first edit of either box drops the placeholder so a fresh password is typed; the flag
      // is cleared before the assignment, so the handler this re-enters does not clear again.
      if (m_placeholderShown)
      {
        m_placeholderShown = false;
        m_tbPassword.Text = string.Empty;
      }
    }
    #endregion

    #region ** private methods **
    private void UpdateGUI()
    {
      m_tbUserName.Enabled = m_cbEnabled.Checked;
      m_tbPassword.Enabled = m_cbEnabled.Checked;
      // Disabling clears both boxes; these assignments raise TextChanged and so go through
      // OnTextChanged.
      if (!m_cbEnabled.Checked)
      {
        m_tbPassword.Text = string.Empty;
        m_tbUserName.Text = string.Empty;
      }
    }
    #endregion

    #region ** dispose / initialize **
    /// <summary>
    /// Clean up any resources being used.
    /// </summary> 
    protected override void Dispose(bool disposing)
    {
      if ((disposing) && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support 
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources;
      resources = new System.ComponentModel.ComponentResourceManager(typeof(WebInterfaceControl));
      this.m_cbEnabled = new System.Windows.Forms.CheckBox();
      this.m_lbUserName = new System.Windows.Forms.Label();
      this.m_tbUserName = new System.Windows.Forms.TextBox();
      this.m_lbPassword = new System.Windows.Forms.Label();
      this.m_tbPassword = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // m_cbEnabled
      // 
      resources.ApplyResources(this.m_cbEnabled, "m_cbEnabled");
      this.m_cbEnabled.Name = "m_cbEnabled";
      this.m_cbEnabled.UseVisualStyleBackColor = true;
      this.m_cbEnabled.CheckedChanged += new System.EventHandler(this.OnEnabledCheckedChanged);
      // 
      // m_lbUserName
      // 
      resources.ApplyResources(this.m_lbUserName, "m_lbUserName");
      this.m_lbUserName.Name = "m_lbUserName";
      // 
      // m_tbUserName
      // 
      resources.ApplyResources(this.m_tbUserName, "m_tbUserName");
      this.m_tbUserName.Name = "m_tbUserName";
      this.m_tbUserName.TextChanged += new System.EventHandler(this.OnTextChanged);
      // 
      // m_lbPassword
      // 
      resources.ApplyResources(this.m_lbPassword, "m_lbPassword");
      this.m_lbPassword.Name = "m_lbPassword";
      // 
      // m_tbPassword
      // 
      resources.ApplyResources(this.m_tbPassword, "m_tbPassword");
      this.m_tbPassword.Name = "m_tbPassword";
      this.m_tbPassword.UseSystemPasswordChar = true;
      this.m_tbPassword.TextChanged += new System.EventHandler(this.OnTextChanged);
      // 
      // WebInterfaceControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_cbEnabled);
      this.Controls.Add(this.m_lbUserName);
      this.Controls.Add(this.m_tbUserName);
      this.Controls.Add(this.m_lbPassword);
      this.Controls.Add(this.m_tbPassword);
      this.Name = "WebInterfaceControl";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
