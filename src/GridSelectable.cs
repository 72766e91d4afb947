/*
 * Adds a "show selected items only" option to a selectable grid. It does this with a checkable
 * context-menu item, which can be mirrored by an optional external checkbox. CreateFilter wraps a
 * list in a filterable binding list and stores it as Filter, and the menu item's check state then
 * switches that filter on or off. The menu text is refreshed with the number of selected items,
 * and the same text can go to the checkbox or its tooltip. Until CreateFilter is called, Filter is
 * null, and every filter action here does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravidor.Business;
using Dravidor.Business.Csla;

namespace Dravidor.Windows.Csla
{
    [ToolboxBitmap(typeof(DataGridView))]
    public partial class GridSelectable : GridSelectableBase, IShowSelectedItemsOnly
    {
        public ToolStripMenuItem MenuShowSelectedItemsOnly { get; private set; }
        public ToolStripItem Separator2 { get; private set; }

        private CheckBox m_chkShowSelectedItemsOnly = null;
        private bool m_useShortShowSelectedItemsOnlyText = false;
        private ToolTip m_toolTip = null;
        private string m_showSelectedItemsOnlyText = null;

        public GridSelectable()
        {
        }

        public GridSelectable(IContainer container)
            : base(container)
        {
        }

        protected override void SetDefaults()
        {
            base.SetDefaults();
            // Built after base.SetDefaults so that the base menu already exists; the separator and
            // item are appended after its entries, and F4 toggles the item because CheckOnClick is
            // set.
            MenuShowSelectedItemsOnly = new ToolStripMenuItem(StringsWin.ShowSelectedItemsOnly);
            MenuShowSelectedItemsOnly.CheckOnClick = true;
            MenuShowSelectedItemsOnly.Name = "menuShowSelectedItemsOnly";
            MenuShowSelectedItemsOnly.ShortcutKeys = Keys.F4;
            MenuShowSelectedItemsOnly.CheckStateChanged += OnShowSelectedItemsOnlyChanged;
            Separator2 = menu.Items.Add("-");
            menu.Items.Add(MenuShowSelectedItemsOnly);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterable Filter { get; set; }

        public FilterableBindingList<T> CreateFilter<T>(IList<T> list)
        {
            // Filter is cleared first so that unchecking the item below reaches
            // OnShowSelectedItemsOnlyChanged with a null Filter and returns without touching the
            // old list.
            Filter = null;
            bool wasChecked = MenuShowSelectedItemsOnly.Checked;
            MenuShowSelectedItemsOnly.Checked = false;
            FilterableBindingList<T> bindingList = new FilterableBindingList<T>(list);
            bindingList.FilterProvider = SelectableFilter.FilterSelected;
            Filter = bindingList;
            // Re-checking fires CheckStateChanged, which applies the filter to the new list.
            if (wasChecked)
                MenuShowSelectedItemsOnly.Checked = true;
            // The explicit call also covers the unchecked case: it removes any filter on the new
            // list and syncs the checkbox.
            OnShowSelectedItemsOnlyChanged();
            return bindingList;
        }

        protected override void OnSetAll(bool value)
        {
            base.OnSetAll(value);
            // Deselecting everything turns the option off, which removes the filter through the
            // CheckStateChanged handler.
            if (!value)
                MenuShowSelectedItemsOnly.Checked = false;
        }

        public void SetChkShowSelectedItemsOnly(CheckBox chkShowCheckedItemsOnly, bool useShortText = false, ToolTip toolTip = null)
        {
            m_chkShowSelectedItemsOnly = chkShowCheckedItemsOnly;
            m_useShortShowSelectedItemsOnlyText = useShortText;
            m_toolTip = toolTip;

            // Unsubscribing before subscribing keeps a single handler when this is called again
            // with the same checkbox.
            m_chkShowSelectedItemsOnly.CheckedChanged -= OnChkShowSelectedItemsOnlyCheckedChanged;
            m_chkShowSelectedItemsOnly.CheckedChanged += OnChkShowSelectedItemsOnlyCheckedChanged;
            // The checkbox's current state wins; if it differs, the menu handler applies or
            // removes the filter at once.
            MenuShowSelectedItemsOnly.Checked = m_chkShowSelectedItemsOnly.Checked;
        }

        private void OnChkShowSelectedItemsOnlyCheckedChanged(object sender, EventArgs e)
        {
            // The equality check stops the menu and checkbox from setting each other back and
            // forth.
            if (m_chkShowSelectedItemsOnly.Checked == MenuShowSelectedItemsOnly.Checked)
                return;
            MenuShowSelectedItemsOnly.Checked = m_chkShowSelectedItemsOnly.Checked;
        }

        public void UpdateShowSelectedItemsOnlyText()
        {
            SetShowSelectedItemsOnlyText();
        }

        public void ToggleShowSelectedItemsOnly()
        {
            MenuShowSelectedItemsOnly.Checked = !MenuShowSelectedItemsOnly.Checked;
        }

        private void OnShowSelectedItemsOnlyChanged(object sender, EventArgs e)
        {
            OnShowSelectedItemsOnlyChanged();
        }

        private void OnShowSelectedItemsOnlyChanged()
        {
            if (Filter == null)
                return;

            if (MenuShowSelectedItemsOnly.Checked)
                Filter.ApplyFilter(string.Empty, true);
            else Filter.RemoveFilter();

            if (m_chkShowSelectedItemsOnly != null)
                m_chkShowSelectedItemsOnly.Checked = MenuShowSelectedItemsOnly.Checked;
        }

        private void SetShowSelectedItemsOnlyText()
        {
            // The first menu text is cached so the count suffix is not stacked on every refresh;
            // for example, with 3 selected, the cached text T becomes "T (3)" rather than "T (2)
            // (3)".
            if (m_showSelectedItemsOnlyText == null)
                m_showSelectedItemsOnlyText = MenuShowSelectedItemsOnly.Text;

            int count = this.SelectedItemsCount;
            // A count of -1 means there is no Filter, and the menu text is left as it is.
            if (count >= 0)
                MenuShowSelectedItemsOnly.Text = m_showSelectedItemsOnlyText + " (" + count + ")";

            if (m_chkShowSelectedItemsOnly != null)
            {
                // With a tooltip, the checkbox keeps its own text and the full menu text goes into
                // the tooltip; without one, the checkbox shows either the bare count or the full
                // text.
                if (m_toolTip != null)
                    m_toolTip.SetToolTip(m_chkShowSelectedItemsOnly, MenuShowSelectedItemsOnly.Text);
                else
                {
                    if (m_useShortShowSelectedItemsOnlyText)
                        m_chkShowSelectedItemsOnly.Text = count.ToString();
                    else m_chkShowSelectedItemsOnly.Text = MenuShowSelectedItemsOnly.Text;
                }
            }
        }

        /// <summary>
        /// Returns -1 when there is no Filter; otherwise it counts the Selected items in
        /// Filter.SourceList and skips items that are not ISelectable.
        /// </summary>
        private int SelectedItemsCount
        {
            get
            {
                if (Filter == null)
                    return -1;
                else
                {
                    int cnt = 0;
                    foreach (object o in Filter.SourceList)
                    {
                        ISelectable s = o as ISelectable;
                        if (s != null)
                        {
                            if (s.Selected)
                                cnt++;
                        }
                    }
                    return cnt;
                }
            }
        }

        protected override void OnMenuOpening()
        {
            base.OnMenuOpening();

            // The item and its separator are shown only when there is a filter to toggle, and the
            // count is refreshed each time the menu opens.
            if (Filter == null)
            {
                this.Separator2.Visible = false;
                MenuShowSelectedItemsOnly.Visible = false;
            }
            else
            {
                this.Separator2.Visible = true;
                MenuShowSelectedItemsOnly.Visible = true;
                SetShowSelectedItemsOnlyText();
            }
        }

        protected override void OnSelectableChanged()
        {
            // Re-applying while the option is on makes the filtered rows follow the changed
            // selection.
            if (MenuShowSelectedItemsOnly.Checked && Filter != null)
                Filter.ApplyFilter(string.Empty, true);

            // The checkbox text is refreshed here; the menu text is refreshed when the menu opens.
            if (m_chkShowSelectedItemsOnly != null)
                SetShowSelectedItemsOnlyText();
            base.OnSelectableChanged();
        }
    }
}
