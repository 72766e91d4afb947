using System.ComponentModel;
using System.Drawing;
using Csla.Core;
using Dravidor.Business;

namespace System.Windows.Forms
{
    public class TxtTextBox : TextBox
    {
        /// <summary>False makes the box read-only.</summary>
        [DefaultValue(true)]
        public bool Editable
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }
    }

    /// <summary>A text box that shows a cue in grey while it is empty.</summary>
    public class TxtCue : TxtTextBox
    {
        private const int WM_PAINT = 0x000F;
        private string m_cue;

        public string Cue
        {
            get { return m_cue; }
            set
            {
                m_cue = value;
                Invalidate();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && Text.Length == 0 && !string.IsNullOrEmpty(m_cue))
                using (Graphics g = CreateGraphics())
                    TextRenderer.DrawText(g, m_cue, Font, ClientRectangle, SystemColors.GrayText, BackColor, TextFormatFlags.Left);
        }
    }

    public class CboComboBox : ComboBox
    {
    }

    public class CtlRadioButton : RadioButton
    {
    }

    /// <summary>A check box whose text can follow its state.</summary>
    public class ChkToggle : CheckBox
    {
        [DefaultValue(BoolDisplay.None)]
        public BoolDisplay TextDisplay { get; set; }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (TextDisplay == BoolDisplay.YesNo)
                Text = Checked ? "Yes" : "No";
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>A flat, borderless check box, shown as a toolbar toggle.</summary>
    public class ChkLightweight : CheckBox
    {
        public ChkLightweight()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }
    }

    public class BtnButton : Button
    {
        /// <summary>True gives a flat, borderless look for toolbars.</summary>
        [DefaultValue(false)]
        public bool IsLightweight
        {
            get { return FlatStyle == FlatStyle.Flat; }
            set
            {
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = value ? 0 : 1;
            }
        }
    }

    public class BtnLightweight : BtnButton
    {
        public BtnLightweight()
        {
            IsLightweight = true;
        }
    }

    public class LblLabel : Label
    {
    }

    public static class ControlBindingExtensions
    {
        /// <summary>
        /// Binds the control's value, its check state or its text, both ways to the property; the
        /// object gets each change at once.
        /// </summary>
        public static Binding Bind(this Control control, BindingSource source, IPropertyInfo property)
        {
            string controlProperty = control is CheckBox || control is RadioButton ? "Checked" : "Text";
            return control.DataBindings.Add(controlProperty, source, property.Name, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>Enables the control while the bool property is true.</summary>
        public static Binding BindEnabled(this Control control, BindingSource source, IPropertyInfo property)
        {
            return control.DataBindings.Add("Enabled", source, property.Name, false, DataSourceUpdateMode.Never);
        }
    }
}
