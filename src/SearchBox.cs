/*
 * Filters an IFilterable source as the user types, after a short delay, then puts the bound grid's
 * current row and selection back. Search options are property names taken from grid columns. The
 * selected names are joined with "|", and that string goes with the typed text to ApplyFilter. The
 * cue text names the option being searched, or says none, all or multiple. The options are kept in
 * m_items, whose values are display texts and whose tags are property names; btnMenu is linked to
 * this control as its selectable-strings owner.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dravidor.Business;
using Dravidor.Windows.Base;
using Dravidor.Business.Csla;

namespace Dravidor.Windows.Csla
{
    public interface ISearchBox
    {
        string Cue { get; set; }
        bool Focus();
    }

    public partial class SearchBox : UserControlBase, ISearchBox, IHasCtlSelectableStrings
    {
        /// <summary>
        /// Option list: each value is display text and each Tag is the property name passed to the
        /// filter.
        /// </summary>
        private SelectableStrings m_items = new SelectableStrings();
        private DataGridView m_gridToSearch = null;
        private IFilterable m_filtered;
        /// <summary>
        /// Last text seen by the event handler, so that clicks and repeated events with unchanged
        /// text do not restart the delay.
        /// </summary>
        private string m_lastText = null;
        /// <summary>
        /// Debounce timer: each text change restarts it, so filtering runs once, 475 ms after the
        /// last change.
        /// </summary>
        private Timer m_timer = new Timer();
        /// <summary>
        /// DateTime ticks at the last real clear, read by WasClearedRecently.
        /// </summary>
        private long m_clearedTicks;
        /// <summary>
        /// Selected property names joined by "|", for example "Name|Code" when both are selected.
        /// </summary>
        private string m_selectedSearchOption;

        public SearchBox()
        {
            InitializeComponent();
            this.btnMenu.SetIHasCtlSelectableStrings(this);
            this.EnabledChanged += OnEnabledChanged;
        }

        private void OnEnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.pnlInner.BackColor = SystemColors.Window;
                this.txtSearch.BackColor = SystemColors.Window;
            }
            else
            {
                this.pnlInner.BackColor = SystemColors.Control;
                this.txtSearch.BackColor = SystemColors.Control;
            }
        }

        public void SetBorderColour(Color colour)
        {
            this.pnlBorder.BackColor = colour;
        }

        /// <summary>
        /// pnlBorder's back colour shows through its padding around pnlInner, so the padding sets
        /// the border width per side; the single-side setters below keep the other sides.
        /// </summary>
        public void SetBorderThickness(int left, int top, int right, int bottom)
        {
            pnlBorder.Padding = new Padding(left, top, right, bottom);
        }

        public void SetBorderTop(int thickness)
        {
            Padding p = pnlBorder.Padding;
            SetBorderThickness(p.Left, thickness, p.Right, p.Bottom);
        }

        public void SetBorderBottom(int thickness)
        {
            Padding p = pnlBorder.Padding;
            SetBorderThickness(p.Left, p.Top, p.Right, thickness);
        }

        public void SetBorderTopAndBottom(int thickness)
        {
            Padding p = pnlBorder.Padding;
            SetBorderThickness(p.Left, thickness, p.Right, thickness);
        }

        public void SetBorderLeft(int thickness)
        {
            Padding p = pnlBorder.Padding;
            SetBorderThickness(thickness, p.Top, p.Right, p.Bottom);
        }

        public void SetBorderRight(int thickness)
        {
            Padding p = pnlBorder.Padding;
            SetBorderThickness(p.Left, p.Top, thickness, p.Bottom);
        }

        public void SetBorderLeftAndRight(int thickness)
        {
            Padding p = pnlBorder.Padding;
            SetBorderThickness(thickness, p.Top, thickness, p.Bottom);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterable Filter
        {
            get { return m_filtered; }
            set { m_filtered = value; }
        }

        /// <summary>
        /// Null when there is no grid or its DataSource is not a BindingSource.
        /// </summary>
        private object CurrentDataBoundItem
        {
            get
            {
                BindingSource bs = GetBindingSource();
                if (bs == null)
                    return null;
                return bs.Current;
            }
        }

        private object[] SelectedDataBoundItems
        {
            get
            {
                if (m_gridToSearch == null)
                    return null;
                // Any exception while reading the selected rows yields null, and selection restore
                // is skipped.
                try
                {
                    DataGridViewSelectedRowCollection rows = m_gridToSearch.SelectedRows;
                    object[] array = new object[rows.Count];
                    for (int i = 0; i < rows.Count; i++)
                        array[i] = rows[i].DataBoundItem;
                    return array;
                }
                catch
                {
                    return null;
                }
            }
        }

        private BindingSource GetBindingSource()
        {
            if (m_gridToSearch == null)
                return null;
            return m_gridToSearch.DataSource as BindingSource;
        }

        public string Cue
        {
            get { return txtSearch.Cue; }
            set
            {
                txtSearch.Cue = value;
                SetDisplayStyle();
            }
        }

        private bool SearchIsActive
        {
            get { return this.txtSearch.Text != string.Empty; }
        }

        private void SetDisplayStyle()
        {
            bool hasText = this.SearchIsActive;
            this.btnClear.Visible = hasText;
            this.lblSearch.Visible = !hasText;
        }

        public override string Text
        {
            get
            {
                return this.txtSearch.Text;
            }
            set { this.txtSearch.Text = value; }
        }

        /// <summary>
        /// Also wired to the text box Click event. The timer is only restarted when there is a
        /// filter and the text really changed; the -= then += keeps exactly one Tick handler.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            SetDisplayStyle();
            if (m_lastText != this.Text)
                if (m_filtered != null)
                {
                    m_timer.Stop();
                    m_timer.Tick -= OnDelayedTextChanged;
                    m_timer.Tick += OnDelayedTextChanged;
                    m_timer.Interval = 475;
                    m_timer.Start();
                }
            m_lastText = this.Text;
            // Raises this control's TextChanged event, which is re-exposed below.
            base.OnTextChanged(e);
        }

        private void OnDelayedTextChanged(object sender, EventArgs e)
        {
            OnTextChanged();
        }

        private void OnTextChanged()
        {
            if (m_filtered == null)
                return;

            // Stopping the timer makes each delayed run happen once, and it cancels a pending run
            // when called directly.
            m_timer.Stop();

            // Current and selected items are captured before filtering, because filtering changes
            // the list positions.
            object saveCurrent = CurrentDataBoundItem;
            object[] saveSelecteds = SelectedDataBoundItems;
            string saveText = this.Text;

            if (saveText == string.Empty)
            {
                // Empty text removes the filter only if one is applied.
                if (m_filtered.IsFiltered)
                    m_filtered.RemoveFilter();
            }
            else ApplyFilter();
            
            //ensure current doesn't move
            BindingSource bs = GetBindingSource();
            bool hasSet = false;
            if (saveCurrent != null)
            {
                // Restore order: the old current item first, and failing that, the first
                // previously selected item still in the list.
                if (bs.SetPosition(saveCurrent))
                    hasSet = true;
            }
            if (saveSelecteds != null)
            {
                if (!hasSet && bs != null)
                {
                    foreach (object o in saveSelecteds)                
                        if (bs.SetPosition(o))
                        {
                            hasSet = true;
                            break;
                        }
                }
                // In a multi-select grid, the old selection is reapplied, except when the only
                // selected item is the saved current item.
                if (m_gridToSearch.MultiSelect)
                {
                    if (saveSelecteds.Length == 1 && saveSelecteds[0] == saveCurrent)
                        return;
                    m_gridToSearch.SetRowsSelected(saveSelecteds, true);
                }
            }
        }

        public void ApplyFilter()
        {
            // Example: with options "Name" and "Code" selected and the text "ab", the call is
            // ApplyFilter("Name|Code", "ab").
            m_filtered.ApplyFilter(SelectedSearchOption, this.Text);
        }

        /// <summary>
        /// Redeclared with these attributes so that TextChanged shows in the designer and in
        /// IntelliSense; handlers go to the base event.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new event EventHandler TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        private void OnTextPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Return:
                    // Marking Return and Escape as input keys lets the text box receive them
                    // instead of having them handled as dialog keys.
                    e.IsInputKey = true;
                    break;
                case Keys.Escape:
                    e.IsInputKey = true;
                    Clear();
                    break;
            }
        }

        private void Clear(object sender, EventArgs e)
        {
            Clear();
        }

        private void Clear()
        {
            // Clearing empty text does nothing, so m_clearedTicks only records real clears.
            if (!SearchIsActive)
                return;
            // Setting the text starts the delayed run through TextChanged; the direct
            // OnTextChanged call below removes the filter at once and stops that timer.
            this.txtSearch.Text = string.Empty;
            OnTextChanged();
            this.txtSearch.Focus();
            m_clearedTicks = DateTime.Now.Ticks;
        }

        public bool WasClearedRecently
        {
            get
            {
                // 500000 ticks of 100 ns each is 50 ms.
                return DateTime.Now.Ticks - m_clearedTicks < 500000;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private string SelectedSearchOption
        {
            get { return m_selectedSearchOption; }
            // Accepts a single property name only: it selects that option exclusively and updates
            // the cue, and ignores empty or unmatched values.
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                foreach (SelectableValue<string> ss in m_items)
                {
                    if (ss.Tag.Equals(value))
                    {
                        m_items.SetAllSelected(false);
                        ss.Selected = true;
                        this.m_selectedSearchOption = value;
                        SetCueSearchPropertyName(ss.Value);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Display text for a single-name option; a joined value such as "A|B" matches no tag and
        /// gives an empty string.
        /// </summary>
        private string SelectedSearchOptionDisplay
        {
            get
            {
                if (!string.IsNullOrEmpty(m_selectedSearchOption))
                {
                    foreach (SelectableValue<string> ss in this.m_items)
                        if (ss.Tag.Equals(m_selectedSearchOption))
                            return ss.Value;
                }
                return string.Empty;
            }
        }

        private void SetSelectedSearchOption()
        {
            string s = string.Empty;
            foreach (SelectableValue<string> ss in m_items)
            {
                if (!ss.Selected)
                    continue;
                if (s != string.Empty)
                    s += "|";
                s += ss.Tag.ToString();
            }
            // Empty when nothing is selected; the call below re-filters at once with the new
            // options.
            m_selectedSearchOption = s;
            OnTextChanged();
        }

        public void ClearSearchOptions()
        {
            m_items.Clear();
        }

        public bool HasSearchOptions
        {
            get { return m_items.Count > 0; }
        }

        public void SelectAllSearchOptions()
        {
            m_items.SetAllSelected(true);
            SetSelectedSearchOption();
            SetCueSearchPropertyName();
        }

        public void AddSearchOption(string text, string propertyName, bool selected, DataGridView grid)
        {
            m_gridToSearch = grid;
            AddSearchOption(text, propertyName, selected);
        }

        /// <summary>
        /// An existing option with the same display text is reused, not duplicated. The first
        /// option added becomes the active search option and sets the cue, and the menu button
        /// shows only with two or more options.
        /// </summary>
        private SelectableValue<string> AddSearchOption(string text, string propertyName, bool selected = true)
        {
            SelectableValue<string> b = m_items.GetSelectableValue(text);
            if (b == null)
                b = m_items.Add(text);
            b.Selected = selected;
            b.Tag = propertyName;
            if (m_items.Count == 1)
            {
                m_selectedSearchOption = propertyName;
                SetCueSearchPropertyName(text);
            }
            btnMenu.Visible = m_items.Count > 1;
            return b;
        }

        public void AddSearchOptions(DataGridView grid)
        {
            m_gridToSearch = grid;
                        
            // The old options are cloned before rebuilding so their selection states can be
            // carried over to the new column list.
            SelectableStrings ss = m_items.Clone();                        
            ClearSearchOptions();

            foreach (DataGridViewColumn column in grid.Columns)
            {
                // The "Selected" checkbox column is never searchable. The header text is
                // preferred, then the tooltip, and a column with neither is skipped.
                if (column.DataPropertyName == "Selected")
                    continue;
                if (column.HeaderText != string.Empty)
                    AddSearchOption(column.HeaderText, column.DataPropertyName);
                else if (column.ToolTipText != string.Empty)
                    AddSearchOption(column.ToolTipText, column.DataPropertyName);
            }
            // Starts with every option selected; if options existed before, their saved selection
            // states then replace that.
            this.SelectAllSearchOptions();
            if (ss.Count > 0)
            {
                this.m_items.SetSelectedFrom(ss);
                this.SetSelectedSearchOption();
                this.SetCueSearchPropertyName();
            }
            
        }

        private void SetCueSearchPropertyName(string text)
        {
            if (string.IsNullOrEmpty(text))
                text = StringsBiz.None;
            this.Cue = StringsBiz.Search + " " + text;
        }

        /// <summary>
        /// Cue by selected count: 0 gives None, 1 gives that option's display text, all of them
        /// gives All, and any other number gives Multiple.
        /// </summary>
        private void SetCueSearchPropertyName()
        {
            int c = m_items.SelectedCount;
            if (c == 0)
            {
                SetCueSearchPropertyName(StringsBiz.None);
                return;
            }
            else if (c == 1)
            {
                SetCueSearchPropertyName(SelectedSearchOptionDisplay);
            }
            else if (c > 1)
            {
                if (c == m_items.Count)
                    SetCueSearchPropertyName(StringsBiz.All);
                else SetCueSearchPropertyName(StringsBiz.Multiple);
            }
        }

        public void HideSearchOptionsButton()
        {
            btnMenu.Visible = false;
        }

        public bool IsTextBoxFocused
        {
            get { return txtSearch.Focused; }
        }

        void IHasCtlSelectableStrings.OnSelectableStringsChanged(SelectableStrings selectableStrings)
        {
            // SetSelectedSearchOption already re-filters. The handler call below sees unchanged
            // text, so it only refreshes the clear and search icons and raises TextChanged.
            this.m_items.SetSelectedFrom(selectableStrings);
            this.SetSelectedSearchOption();
            this.SetCueSearchPropertyName();
            this.OnTextChanged(null, EventArgs.Empty);
        }

        SelectableStrings IHasCtlSelectableStrings.GetSelectableStrings()
        {
            // A clone is returned so that edits made by the caller reach m_items only through
            // OnSelectableStringsChanged.
            return m_items.Clone();
        }

        private void OnSearchBoxEnter(object sender, EventArgs e)
        {
            SetDisplayStyle();
        }

        private void OnSearchBoxLeave(object sender, EventArgs e)
        {
            SetDisplayStyle();
        }       

        bool ISearchBox.Focus()
        {
            // Focuses the user control itself, not txtSearch directly.
            return base.Focus();
        }
    }
}
