using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravidor.Business;

namespace Dravidor.Windows.Csla
{
    public interface IHasCtlSelectableStrings
    {
        SelectableStrings GetSelectableStrings();
        void OnSelectableStringsChanged(SelectableStrings selectableStrings);
    }

    /// <summary>
    /// A small drop-down button that lists its owner's strings as menu items to tick.
    /// </summary>
    public class CtlSelectableStrings : BtnLightweight
    {
        private IHasCtlSelectableStrings m_owner;

        public CtlSelectableStrings()
        {
            Text = "\u25BE";
            // Grows to show the arrow when the form's scaling leaves it too little height.
            AutoSize = true;
        }

        /// <summary>True opens the menu to the left, under the button's right edge.</summary>
        [DefaultValue(false)]
        public bool AlignRight { get; set; }

        public void SetIHasCtlSelectableStrings(IHasCtlSelectableStrings owner)
        {
            m_owner = owner;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_owner == null)
                return;

            SelectableStrings strings = m_owner.GetSelectableStrings();
            var dropDown = new ContextMenuStrip();
            foreach (SelectableValue<string> value in strings)
            {
                var item = new ToolStripMenuItem(value.Value) { Checked = value.Selected, CheckOnClick = true, Tag = value };
                item.CheckedChanged += OnItemCheckedChanged;
                dropDown.Items.Add(item);
            }
            dropDown.Tag = strings;
            // The menu stays open while options are ticked.
            dropDown.Closing += (sender, a) => a.Cancel = a.CloseReason == ToolStripDropDownCloseReason.ItemClicked;
            if (AlignRight)
                dropDown.Show(this, new Point(Width, Height), ToolStripDropDownDirection.BelowLeft);
            else dropDown.Show(this, new Point(0, Height));
        }

        private void OnItemCheckedChanged(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            ((SelectableValue<string>)item.Tag).Selected = item.Checked;
            m_owner.OnSelectableStringsChanged((SelectableStrings)item.Owner.Tag);
        }
    }
}
