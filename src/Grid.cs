using System;
using System.ComponentModel;
using System.Windows.Forms;
using Csla.Core;
using Dravidor.Business;
using Dravidor.Windows.Base;

namespace Dravidor.Windows.Csla
{
    /// <summary>
    /// A grid whose columns come from business object properties and keep their widths per user.
    /// </summary>
    public class Grid : DataGridView
    {
        private const int WidthMargin = 12;
        private bool m_widthsSet;

        public Grid()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public void BeginInit()
        {
            ((ISupportInitialize)this).BeginInit();
        }

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }

        /// <summary>Keeps column widths between runs; set at start-up.</summary>
        public static SettingsGrid Manager { get; set; }

        public DataGridViewTextBoxColumn AddTextBoxColumn(IPropertyInfo property, bool readOnly = false)
        {
            return AddColumn(new DataGridViewTextBoxColumn(), property, readOnly);
        }

        /// <summary>A fixed width column can't be resized by the user.</summary>
        public DataGridViewCheckBoxColumn AddCheckBoxColumn(IPropertyInfo property, bool readOnly = false, bool fixedWidth = false)
        {
            DataGridViewCheckBoxColumn column = AddColumn(new DataGridViewCheckBoxColumn(), property, readOnly);
            if (fixedWidth)
                column.Resizable = DataGridViewTriState.False;
            return column;
        }

        private T AddColumn<T>(T column, IPropertyInfo property, bool readOnly)
            where T : DataGridViewColumn
        {
            column.Name = property.Name;
            column.DataPropertyName = property.Name;
            column.HeaderText = property.FriendlyName;
            column.ReadOnly = readOnly;
            Columns.Add(column);
            return column;
        }

        private string SettingsKey
        {
            get
            {
                Form form = FindForm();
                return (form == null ? string.Empty : form.Name) + "." + Name;
            }
        }

        /// <summary>
        /// Gives each column the width saved for it, or else the width of its content plus a
        /// margin; the user can still resize them.
        /// </summary>
        public void SetAutoSizeModeNotSetAndWidthPlusMarginIfNoSettingsLoaded()
        {
            m_widthsSet = false;
            string key = SettingsKey;
            foreach (DataGridViewColumn column in Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                int? width = Manager == null ? null : Manager.GetColumnWidth(key, column.Name);
                if (width.HasValue)
                    column.Width = width.Value;
                else
                {
                    AutoResizeColumn(column.Index, DataGridViewAutoSizeColumnMode.AllCells);
                    column.Width += WidthMargin;
                }
            }
            m_widthsSet = true;
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            // Only widths the user sets after sizing are saved.
            if (m_widthsSet && Manager != null)
                Manager.SetColumnWidth(SettingsKey, e.Column.Name, e.Column.Width);
        }
    }

    /// <summary>Column widths of grids, per form and grid.</summary>
    public class SettingsGrid : SettingsBase<SettingsGrid>
    {
        public SettingsGrid(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }

        public int? GetColumnWidth(string gridKey, string columnName)
        {
            int width;
            return int.TryParse(GetValue(gridKey + "." + columnName), out width) ? width : (int?)null;
        }

        public void SetColumnWidth(string gridKey, string columnName, int width)
        {
            SetValue(gridKey + "." + columnName, width.ToString());
        }
    }

    /// <summary>
    /// A grid of ISelectable rows with a tick column and a menu to tick all or none.
    /// </summary>
    public class GridSelectableBase : Grid
    {
        protected ContextMenuStrip menu;

        public GridSelectableBase()
        {
            SetDefaults();
        }

        public GridSelectableBase(IContainer container)
            : this()
        {
            container.Add(this);
        }

        protected virtual void SetDefaults()
        {
            Columns.Add(new DataGridViewCheckBoxColumn { Name = "colSelected", DataPropertyName = "Selected", HeaderText = string.Empty, Width = 24 });
            menu = new ContextMenuStrip();
            menu.Items.Add(StringsWin.SelectAll, null, (sender, e) => OnSetAll(true));
            menu.Items.Add(StringsWin.SelectNone, null, (sender, e) => OnSetAll(false));
            menu.Opening += (sender, e) => OnMenuOpening();
            ContextMenuStrip = menu;
        }

        protected virtual void OnSetAll(bool value)
        {
            foreach (DataGridViewRow row in Rows)
            {
                ISelectable selectable = row.DataBoundItem as ISelectable;
                if (selectable != null)
                    selectable.Selected = value;
            }
            OnSelectableChanged();
        }

        protected virtual void OnMenuOpening()
        {
        }

        protected virtual void OnSelectableChanged()
        {
            Invalidate();
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            // A tick is saved at once rather than when the cell is left.
            if (e.RowIndex >= 0 && Columns[e.ColumnIndex].DataPropertyName == "Selected")
                EndEdit();
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            // Run once the grid has finished the edit, as a filter may then rebuild its rows.
            if (e.RowIndex >= 0 && Columns[e.ColumnIndex].DataPropertyName == "Selected")
                BeginInvoke(new Action(OnSelectableChanged));
        }
    }

    public interface IShowSelectedItemsOnly
    {
        void SetChkShowSelectedItemsOnly(CheckBox chkShowCheckedItemsOnly, bool useShortText = false, ToolTip toolTip = null);
        void UpdateShowSelectedItemsOnlyText();
        void ToggleShowSelectedItemsOnly();
    }

    public static class StringsWin
    {
        public const string ShowSelectedItemsOnly = "Show selected items only";
        public const string SelectAll = "Select all";
        public const string SelectNone = "Select none";
    }
}
