using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dravidor.Windows.Base
{
    /// <summary>
    /// A form that knows the product it belongs to, for its icon, title and settings.
    /// </summary>
    public class FormBase : Form
    {
        private string m_registeredProductName;

        /// <summary>
        /// The product given by the caller, else the one registered for the form's type.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RegisteredProductName
        {
            get { return m_registeredProductName ?? ControlOwnerHelper.GetProductName(this); }
            set { m_registeredProductName = value; }
        }

        ///<summary>If true, the form text is suffixed with the product name</summary>
        public virtual bool UseFormTextSuffix
        {
            get { return true; }
        }

        ///<summary>Help keyword for the help file</summary>
        public virtual string HelpKeyword
        {
            get { return null; }
        }

        /// <summary>Shows the icon registered for the product.</summary>
        protected virtual void SetIcon()
        {
            Icon icon = IconHelper.GetIcon(RegisteredProductName);
            if (icon != null)
                Icon = icon;
        }

        public void SetAsCentredFormManualStartPosition(Form owner)
        {
            StartPosition = FormStartPosition.Manual;
            Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
        }

        protected override void OnLoad(EventArgs e)
        {
            SetIcon();
            if (UseFormTextSuffix && RegisteredProductName != null)
                Text += " - " + RegisteredProductName;
            base.OnLoad(e);
        }

        /// <summary>The form's grid shows whole rows, read-only, as a list to pick from.</summary>
        protected void SetGrid(DataGridView grid, bool multiSelect)
        {
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = multiSelect;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
        }
    }

    /// <summary>
    /// A dialog with its content in pnlMain above the OK and Cancel buttons.
    /// </summary>
    public class FormBaseDialog : FormBase
    {
        protected Panel pnlMain;
        protected Panel pnlBottomBaseDialog;
        protected BtnButton btnOK;
        protected BtnButton btnCancel;

        public FormBaseDialog()
        {
            pnlMain = new Panel { Dock = DockStyle.Fill, Name = "pnlMain" };
            pnlBottomBaseDialog = new Panel { Dock = DockStyle.Bottom, Height = 35, Name = "pnlBottomBaseDialog" };
            Controls.Add(pnlMain);
            Controls.Add(pnlBottomBaseDialog);

            // Placed once the panel has the form's width, so the right anchor keeps them in the corner.
            int right = pnlBottomBaseDialog.Width - 12;
            btnCancel = new BtnButton { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
            btnOK = new BtnButton { Text = "OK", Name = "btnOK" };
            btnCancel.SetBounds(right - 75, 5, 75, 25);
            btnOK.SetBounds(right - 156, 5, 75, 25);
            btnCancel.Anchor = btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Click += OnOKClick;
            pnlBottomBaseDialog.Controls.Add(btnOK);
            pnlBottomBaseDialog.Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private async void OnOKClick(object sender, EventArgs e)
        {
            await OKAsync();
        }

        /// <summary>Closes the dialog with OK.</summary>
        protected virtual Task OKAsync()
        {
            DialogResult = DialogResult.OK;
            return Task.CompletedTask;
        }

        protected void SetGrid(DataGridView grid)
        {
            SetGrid(grid, false);
        }
    }

    public class UserControlBase : UserControl
    {
    }
}
