/*
 * Shows an about dialog for a given assembly. The constructor stores the assembly and an optional
 * help link, then builds a two-column table of bold captions and values read from the assembly's
 * attributes and file. Captions come from localized resources and values from the private
 * accessors below, each of which yields an empty string when no assembly was given. Title text and
 * logo are resolved only when the form loads, so callers may set them after construction, but the
 * help button's visibility is decided in the constructor from the link passed in.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    public partial class AboutBox : Form
    {
        #region Konstructor
        /// <summary>
        /// The help link must be passed here rather than set through the property later, because
        /// the help button's visibility is decided during construction.
        /// </summary>
        public AboutBox(System.Reflection.Assembly productAssembly, string helplink = "")
        {
            this.ProductAssembly = productAssembly;
            this.HelpLink = helplink;
            InitializeComponents();
        }

        /// <summary>
        /// The designer controls must exist before the table is filled, so InitializeComponent runs
        /// first.
        /// </summary>
        private void InitializeComponents()
        {
            InitializeComponent();     // designer controls

            // other controls
            this.tlpProductInfo.Controls.Add(GetLabel(Properties.Resources.About_Product, FontStyle.Bold),       0, 0);
            this.tlpProductInfo.Controls.Add(GetLabel(Properties.Resources.About_Description, FontStyle.Bold),   0, 1);
            this.tlpProductInfo.Controls.Add(GetLabel(Properties.Resources.About_Version, FontStyle.Bold),       0, 2);
            this.tlpProductInfo.Controls.Add(GetLabel(Properties.Resources.About_Library, FontStyle.Bold),       0, 3);
            this.tlpProductInfo.Controls.Add(GetLabel(Properties.Resources.About_Copyright, FontStyle.Bold),     0, 4);

            this.btnHelp.Text = Properties.Resources.About_Help;

            // Each value goes in column 1 at the same row index as its caption in column 0, so a
            // new row needs both a caption and a value.
            this.tlpProductInfo.Controls.Add(GetLabel(this.AssemblyProduct),                                 1, 0);
            this.tlpProductInfo.Controls.Add(GetLabel(this.AssemblyDescription),                             1, 1);
            this.tlpProductInfo.Controls.Add(GetLabel(this.AssemblyVersion),                                 1, 2);
            // Only the file name is shown, e.g. a Location of C:\Tools\Lib.dll displays Lib.dll;
            // with no assembly the path and the label are empty.
            this.tlpProductInfo.Controls.Add(GetLabel(Path.GetFileName(AssemblyFullFileName)),               1, 3);
            this.tlpProductInfo.Controls.Add(GetLabel(this.AssemblyCopyright),                               1, 4);
            // This caption is a literal rather than a resource, so it is not localized.
            this.tlpProductInfo.Controls.Add(GetLabel("Web", FontStyle.Bold),                                0, 5);

            Control ctrCompanyLink = GetLinkLabel("www.vendor.example");
            // The link is opened through Click rather than LinkClicked, and the handler reads the
            // target back from the control's own text.
            ctrCompanyLink.Click += CompanyLink_Click;
            this.tlpProductInfo.Controls.Add(ctrCompanyLink, 1, 5);

            #region HelpLink button
            // A whitespace-only link counts as absent and leaves the button as the designer set
            // it.
            if (!string.IsNullOrWhiteSpace(this.HelpLink))
            {
                this.btnHelp.Visible = true;
            }
            #endregion
        }
        #endregion

        #region Form events

        /// <summary>
        /// Defaults are applied here so that values set between construction and showing take
        /// effect; a blank title falls back to the resource text and a null logo to the built-in
        /// image.
        /// </summary>
        private void AboutBox_Load(Object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.TitleText))
            {
                this.TitleText = Properties.Resources.About_TitleTextDefault;
            }

            if (this.Logo == null)
            {
                this.Logo = Graphics.ixsato200x200;
            }

            this.Text = this.TitleText;
            this.pbLogo.Image = this.Logo;
        }

        private void CompanyLink_Click(Object sender, EventArgs e)
        {
            try
            {
                // The sender is the link label created in InitializeComponents; LinkLabel derives
                // from Label, so the cast holds.
                string tolink = ((Label)sender).Text;
                if (tolink.StartsWith("http://") == false)
                {
                    tolink = "http://" + tolink;
                }

                // The URL goes to the shell, and any failure is shown in a message box instead of
                // escaping the event handler.
                Process.Start(tolink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "Company link error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors such as a link the shell cannot open are reported to the user rather than
                // thrown.
                Process.Start(this.HelpLink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                    "Help link error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        #endregion

        #region just helping methods

        Control GetLabel(string text, FontStyle fontStyle = FontStyle.Regular)
        {
            // Labels use the form's font family but a fixed 8-point size, so they do not follow
            // the form's font size.
            return new Label { Text = text, AutoSize = true, Font = new Font(this.Font.Name, 8f, fontStyle) };
        }

        Control GetLinkLabel(string text)
        {
            return new LinkLabel { Text = text, AutoSize = true };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read at load; a null value selects the default image.
        /// </summary>
        public Image Logo { get; set; }
        public string HelpLink { get; set; }
        /// <summary>
        /// Read at load; a null, empty or whitespace value selects the default resource title.
        /// </summary>
        public string TitleText { get; set; }

        Assembly ProductAssembly { get; set; }
        Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection VltCn { get; set; }

        #region Assembly Attribute Accessors

        /// <summary>
        /// Prefers a non-blank title attribute and otherwise falls back to the code base file name
        /// without extension, e.g. Tool.dll gives Tool.
        /// </summary>
        string AssemblyTitle
        {
            get
            {
                if (ProductAssembly != null)
                {
                    object[] productAttrs = ProductAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

                    if (0 < productAttrs.Length)
                    {
                        AssemblyTitleAttribute titleAttribute
                            = (AssemblyTitleAttribute)productAttrs[0];

                        if (false == string.IsNullOrWhiteSpace(titleAttribute.Title))
                        {
                            return titleAttribute.Title;
                        }
                    }

                    return Path.GetFileNameWithoutExtension(ProductAssembly.CodeBase);
                }
                return string.Empty;
            }
        }

        string AssemblyVersion
        {
            get
            {
                if (ProductAssembly != null)
                {
                    // Reports the product version from the file's version resource, which can
                    // differ from the assembly version.
                    return FileVersionInfo.GetVersionInfo(ProductAssembly.Location).ProductVersion;
                }
                return string.Empty;
            }
        }

        string AssemblyFullFileName
        {
            get
            {
                if (ProductAssembly != null)
                {
                    return ProductAssembly.Location;
                }
                return string.Empty;
            }
        }


        string AssemblyDescription
        {
            get
            {
                if (ProductAssembly != null)
                {
                    // Only the first attribute found is read, and an assembly without one yields
                    // an empty string.
                    object[] attrs = ProductAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                    if (0 == attrs.Length)
                        return string.Empty;

                    return ((AssemblyDescriptionAttribute)attrs[0]).Description;
                }
                return string.Empty;
            }
        }

        string AssemblyProduct
        {
            get
            {
                if (ProductAssembly != null)
                {
                    object[] attrs = ProductAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                    if (0 == attrs.Length)
                        return string.Empty;

                    return ((AssemblyProductAttribute)attrs[0]).Product;
                }
                return string.Empty;
            }
        }

        string AssemblyCopyright
        {
            get
            {
                if (ProductAssembly != null)
                {
                    object[] attrs = ProductAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                    if (0 == attrs.Length)
                        return string.Empty;

                    return ((AssemblyCopyrightAttribute)attrs[0]).Copyright;
                }
                return string.Empty;
            }
        }

        string AssemblyCompany
        {
            get
            {
                if (ProductAssembly != null)
                {
                    object[] attrs = ProductAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                    if (0 == attrs.Length)
                        return string.Empty;

                    return ((AssemblyCompanyAttribute)attrs[0]).Company;
                }
                return string.Empty;
            }
        }
        #endregion

        #endregion

    }
}
