using System;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Csla.Core;
using Dravidor.Business;

namespace Dravidor.Windows.Csla
{
    public static class FormMessage
    {
        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>Tells open windows that an object was saved.</summary>
    public class ObjectEventHelper
    {
        public static readonly ObjectEventHelper Instance = new ObjectEventHelper();

        public event EventHandler<object> ObjectSaved;

        public void OnObjectSaved(object sender, object savedObject)
        {
            var handler = ObjectSaved;
            if (handler != null)
                handler(sender, savedObject);
        }
    }

    public static class DatabaseUIHelper
    {
        /// <summary>
        /// Opens a connection with the string and tells the user whether it worked; true when it did.
        /// </summary>
        public static bool TestConnectionString(string connectionString, string machineInstanceDatabase, bool showWaitCursor = false, IWin32Window owner = null)
        {
            const string caption = "Test Connection";
            Cursor previous = Cursor.Current;
            if (showWaitCursor)
                Cursor.Current = Cursors.WaitCursor;
            string error = null;
            try
            {
                using (var connection = new SqlConnection(connectionString))
                    connection.Open();
            }
            catch (SqlException ex)
            {
                error = ex.Message;
            }
            finally
            {
                Cursor.Current = previous;
            }
            if (error != null)
            {
                MessageBox.Show(owner, "Could not connect to " + machineInstanceDatabase + "." + Environment.NewLine + Environment.NewLine + error, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            MessageBox.Show(owner, "Connected to " + machineInstanceDatabase + ".", caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }
    }

    public static class UIExtensions
    {
        /// <summary>
        /// Shows the list through the binding source and grid, keeping the current item by name,
        /// and lets the search box filter it on the grid's columns. The last arguments are unused.
        /// </summary>
        public static void BindUI(this BindingSource source, IList list, IPropertyInfo nameProperty, DataGridView grid, SearchBox searchBox, params object[] unused)
        {
            object current = source.Current;
            object name = current == null ? null : TypeDescriptor.GetProperties(current)[nameProperty.Name].GetValue(current);
            source.DataSource = list;
            // Bound again, so the grid's columns bind to the list's items even when the source
            // had no item type when the grid was first bound to it.
            grid.DataSource = null;
            grid.DataSource = source;
            if (name != null)
                SetPosition(source, nameProperty.Name, name);
            searchBox.Filter = list as IFilterable;
            searchBox.AddSearchOptions(grid);
        }

        /// <summary>False when the item is not in the list.</summary>
        public static bool SetPosition(this BindingSource source, object item)
        {
            int index = source.IndexOf(item);
            if (index < 0)
                return false;
            source.Position = index;
            return true;
        }

        public static bool SetPosition(this BindingSource source, Guid id)
        {
            return SetPosition(source, "Id", id);
        }

        private static bool SetPosition(BindingSource source, string propertyName, object value)
        {
            for (int i = 0; i < source.Count; i++)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(source[i])[propertyName];
                if (property != null && Equals(property.GetValue(source[i]), value))
                {
                    source.Position = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Ends or cancels the pending edit and lets go of the object.</summary>
        public static void Unbind(this BindingSource source, bool saveObject)
        {
            if (saveObject)
                source.EndEdit();
            else source.CancelEdit();
            source.DataSource = null;
        }

        public static void SetRowsSelected(this DataGridView grid, object[] items, bool selected)
        {
            foreach (DataGridViewRow row in grid.Rows)
                if (items.Contains(row.DataBoundItem))
                    row.Selected = selected;
        }

        /// <summary>A menu item with the button's image and tooltip text that runs the handler.</summary>
        public static ToolStripMenuItem Add(this ToolStripItemCollection items, ButtonBase button, ToolTip toolTip, EventHandler handler)
        {
            var item = new ToolStripMenuItem(toolTip.GetToolTip(button), button.Image, handler);
            items.Add(item);
            return item;
        }
    }
}
