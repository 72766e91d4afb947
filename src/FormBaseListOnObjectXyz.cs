/*
 * Base window for a grid of objects. It builds a toolbar panel with four flat buttons and a search
 * box, plus a filling panel for the grid. Subclasses call SetGrid and override BindUIAsync, New,
 * Edit and DeleteNoTryCatch; the base versions do nothing. Delete gathers the bound objects of the
 * selected rows, asks for confirmation, runs DeleteNoTryCatch with errors shown in a message, then
 * reloads. BeforeLoading and AfterLoading are for subclasses to wrap a load.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dravidor.Windows.Base;

namespace Dravidor.Windows.Csla
{
    /// <summary>
    /// A window listing objects in a grid, with New, Edit, Delete and Refresh on a toolbar and in
    /// the grid's menu, and a search box.
    /// </summary>
    public class FormBaseListOnObjectXyz : FormBase
    {
        protected Panel pnlToolstrip;
        protected Panel pnlGrid;
        protected BtnButton btnNew;
        protected BtnButton btnEdit;
        protected BtnButton btnDelete;
        protected BtnButton btnRefresh;
        protected ToolTip toolTip;
        protected BindingSource bindList;
        protected ContextMenuStrip menuGrid;
        /// <summary>
        /// Owns bindList, toolTip and menuGrid, and is disposed with the form.
        /// </summary>
        private IContainer m_components = new Container();
        private DataGridView m_grid;

        public FormBaseListOnObjectXyz()
        {
            bindList = new BindingSource(m_components);
            toolTip = new ToolTip(m_components);
            menuGrid = new ContextMenuStrip(m_components);
            pnlGrid = new Panel { Dock = DockStyle.Fill, Name = "pnlGrid", Padding = new Padding(12, 0, 12, 12) };
            pnlToolstrip = new Panel { Dock = DockStyle.Top, Name = "pnlToolstrip", Height = 38 };
            btnNew = AddButton("btnNew", "+", "New", 0, (sender, e) => New());
            btnEdit = AddButton("btnEdit", "\u270E", "Edit", 1, (sender, e) => Edit());
            btnDelete = AddButton("btnDelete", "\u2716", "Delete", 2, Delete);
            // Refresh starts the reload and returns at once; the task is not awaited.
            btnRefresh = AddButton("btnRefresh", "\u21BB", "Refresh", 3, (sender, e) => { var discardedTask = BindUIAsync(); });

            SearchBox = new SearchBox { Dock = DockStyle.Fill, Name = "searchBox" };
            var pnlSearchBox = new Panel { Dock = DockStyle.Right, Width = 242, Padding = new Padding(0, 12, 12, 3) };
            pnlSearchBox.Controls.Add(SearchBox);
            pnlToolstrip.Controls.Add(pnlSearchBox);
            // The grid panel is added first so the toolbar, docked to the top, takes its strip
            // before the filling panel gets the rest.
            Controls.Add(pnlGrid);
            Controls.Add(pnlToolstrip);
        }

        private BtnButton AddButton(string name, string text, string toolTipText, int index, EventHandler handler)
        {
            var button = new BtnButton { Name = name, Text = text, IsLightweight = true, AutoSize = true };
            // Buttons sit 26 pixels apart, a 23-pixel button plus a gap of 3; index 2 starts at x
            // = 64.
            button.SetBounds(12 + 26 * index, 12, 23, 23);
            button.Click += handler;
            toolTip.SetToolTip(button, toolTipText);
            menuGrid.Items.Add(button, toolTip, handler);
            pnlToolstrip.Controls.Add(button);
            return button;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SearchBox SearchBox { get; private set; }

        /// <summary>The grid gets the menu; a double-click on a row edits it.</summary>
        protected void SetGrid(DataGridView grid)
        {
            // Kept for Delete, which reads it, so SetGrid must run before a delete can work.
            m_grid = grid;
            SetGrid(grid, true);
            grid.ContextMenuStrip = menuGrid;
            grid.CellDoubleClick += (sender, e) =>
            {
                // Row index -1 is the header row, so double-clicking a header does not edit.
                if (e.RowIndex >= 0)
                    Edit();
            };
        }

        /// <summary>Loads the objects and shows them.</summary>
        protected virtual Task BindUIAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual void New()
        {
        }

        protected virtual void Edit()
        {
        }

        /// <summary>Deletes the objects; the caller catches and shows errors.</summary>
        protected virtual void DeleteNoTryCatch(object[] items)
        {
        }

        private void Delete(object sender, EventArgs e)
        {
            // With no row selected there is nothing to delete and no question is asked.
            object[] items = m_grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).ToArray();
            if (items.Length == 0)
                return;
            // For example, three selected rows give "Delete the 3 selected item(s)?".
            if (MessageBox.Show(this, "Delete the " + items.Length + " selected item(s)?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            try
            {
                DeleteNoTryCatch(items);
            }
            catch (Exception ex)
            {
                FormMessage.ShowError(ex);
            }
            // Reloads whether the delete succeeded or failed, so the grid shows what is left.
            var discardedTask = BindUIAsync();
        }

        /// <summary>Shows the wait cursor and, if asked, disables the toolbar and grid.</summary>
        protected void BeforeLoading(bool disableUI)
        {
            UseWaitCursor = true;
            if (disableUI)
                pnlToolstrip.Enabled = pnlGrid.Enabled = false;
        }

        protected void AfterLoading(bool enableUI)
        {
            // Only re-enables the panels when asked, matching a BeforeLoading call that disabled
            // them.
            if (enableUI)
                pnlToolstrip.Enabled = pnlGrid.Enabled = true;
            UseWaitCursor = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_components.Dispose();
            base.Dispose(disposing);
        }
    }
}
