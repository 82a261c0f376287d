using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Ixdalin.Omneo.Gui
{
    /// <summary>
    /// The About dialog of a tool: name, version, copyright, company and description, read from
    /// the tool's assembly attributes.
    /// </summary>
    public class AboutBox : Form
    {
        /// <summary>
        /// Creates the dialog for the tool.
        /// </summary>
        /// <param name="toolName">Name of the tool.</param>
        /// <param name="assembly">The tool's assembly.</param>
        public AboutBox(string toolName, Assembly assembly)
        {
            this.Text = "About " + toolName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 250);

            Label product = new Label();
            product.Text = toolName;
            product.Font = new Font(this.Font, FontStyle.Bold);
            product.SetBounds(12, 12, 396, 20);

            Label details = new Label();
            details.Text = string.Join(Environment.NewLine, new string[]
                {
                    "Version " + assembly.GetName().Version,
                    GetAttribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright),
                    GetAttribute<AssemblyCompanyAttribute>(assembly, a => a.Company)
                });
            details.SetBounds(12, 40, 396, 60);

            TextBox description = new TextBox();
            description.Multiline = true;
            description.ReadOnly = true;
            description.ScrollBars = ScrollBars.Vertical;
            description.Text = GetAttribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
            description.SetBounds(12, 104, 396, 100);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(333, 215, 75, 23);

            this.AcceptButton = ok;
            this.CancelButton = ok;
            this.Controls.Add(product);
            this.Controls.Add(details);
            this.Controls.Add(description);
            this.Controls.Add(ok);
        }

        /// <summary>
        /// Text of an assembly attribute, or empty when the assembly has none.
        /// </summary>
        private static string GetAttribute<T>(Assembly assembly, Func<T, string> text) where T : Attribute
        {
            object[] attributes = assembly.GetCustomAttributes(typeof(T), false);
            return attributes.Length > 0 ? text((T)attributes[0]) : string.Empty;
        }
    }
}
