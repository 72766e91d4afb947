/*
 * Dialog that lets the user pick one connection string for a given company and product from a
 * grid. Construction builds the grid columns and context menu. Showing the form starts an
 * asynchronous load, which wraps the fetched list in a filterable list and binds it through
 * bindList to the grid and search box. It then hides archived entries unless the toggle is on, and
 * moves to a preset row if an id was given. Callers read the choice from Selected.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Forms;
using Csla.Core;
using Dravidor.Business;
using Dravidor.Business.Csla;
using Dravidor.Windows.Csla.Properties;

namespace Dravidor.Windows.Csla
{
	public partial class FormConnectionStringSelect : Dravidor.Windows.Base.FormBaseDialog
	{
		#region " Variables "

		private string m_companyName;
		private string m_productName;
		/// <summary>
		/// Left at its default unless the three-argument constructor sets it; TryLoadAsync moves to
		/// this id only when it is not empty.
		/// </summary>
		private Guid m_idToSelect;

		private ConnectionStringList m_list;
		/// <summary>
		/// Wrapper over m_list that the grid actually binds to. It stays null until loading
		/// succeeds, and ApplyIsArchivedFilter checks for that before touching it.
		/// </summary>
		private FilterableBindingList<ConnectionStringInfo> m_filterIsArchived;

		#endregion

		#region " Constructors "

		/// <summary>
		/// Builds the controls, grid columns and menu. The other constructors chain here first, so
		/// their field assignments run after the grid is already set up.
		/// </summary>
		public FormConnectionStringSelect()
		{
			m_list = null;
			m_filterIsArchived = null;

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Add any initialisation after the InitializeComponent() call

			SetGrid(grid);
			SetUpGridColumns();
			SetUpContextMenu();
		}

		public FormConnectionStringSelect(string companyName, string productName)
			: this()
		{
			m_companyName = companyName;
			m_productName = productName;
		}

		public FormConnectionStringSelect(string companyName, string productName, Guid idToSelect)
			: this(companyName, productName)
		{
			m_idToSelect = idToSelect;
		}

		#endregion

		#region " Event Handling "

		/// <summary>
		/// Loading begins once the form is visible. The returned task goes into a discarded local,
		/// so OnShown returns at once and load errors are reported by the catch inside
		/// TryLoadAsync.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			var unawaited = TryLoadAsync();
		}

		#endregion

		#region " Properties "

		public override bool UseFormTextSuffix
		{
			get { return false; }
		}

		/// <summary>
		/// Null when nothing is current or the current item is not a ConnectionStringInfo;
		/// TestConnection returns early in that case.
		/// </summary>
		public ConnectionStringInfo Selected
		{
			get { return bindList.Current as ConnectionStringInfo; }
		}

		#endregion

		#region " Methods "

		//-------------------------------------------------------
		//
		// Load
		//

		private async Task TryLoadAsync()
		{
			try
			{
				m_list = await ConnectionStringList.GetListAsync(m_companyName, m_productName);
				m_filterIsArchived = new FilterableBindingList<ConnectionStringInfo>(m_list);

				// Binding comes before filtering and positioning so that the filter and
				// SetPosition act on the list the grid displays.
				bindList.BindUI(m_filterIsArchived, ConnectionStringInfo.NameProperty, grid, searchBox, null, null, null);

				ApplyIsArchivedFilter();

				grid.SetAutoSizeModeNotSetAndWidthPlusMarginIfNoSettingsLoaded();

				if (m_idToSelect.IsNotEmpty())
					bindList.SetPosition(m_idToSelect);
			}
			catch (Exception ex)
			{
				FormMessage.ShowError(ex);
			}
		}

		/// <summary>
		/// With the toggle checked every item shows; otherwise only items whose IsArchived is false
		/// remain. The null check covers the toggle changing before loading has finished, when
		/// there is no list to filter yet.
		/// </summary>
		private void ApplyIsArchivedFilter()
		{
			if (m_filterIsArchived == null)
				return;

			if (chkShowArchived.Checked)
				m_filterIsArchived.RemoveFilter();
			else
				m_filterIsArchived.ApplyFilter(ConnectionStringInfo.IsArchivedProperty.Name, false);
		}

		//-------------------------------------------------------
		//
		// Events
		//

		private void ApplyIsArchivedFilter(object sender, EventArgs e)
		{
			ApplyIsArchivedFilter();
		}

		private void TestConnection(object sender, EventArgs e)
		{
			try
			{
				ConnectionStringInfo item = this.Selected;

				if (item == null)
					return;

				string connectionString = item.FormatConnectionString();
				string machineInstanceDatabase = item.FormatMachineInstanceDatabase();
				DatabaseUIHelper.TestConnectionString(connectionString, machineInstanceDatabase, true);
			}
			catch (Exception ex)
			{
				FormMessage.ShowError(ex);
			}
		}

		private void OnGridCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// A double-click on a header is not a pick.
			if (e.RowIndex < 0)
				return;
			var unawaited = OKAsync();
		}

		//-------------------------------------------------------
		//
		// Set up
		//

		#region SetUpGridColumns

		private DataGridViewTextBoxColumn colName;
		private DataGridViewTextBoxColumn colMachineName;
		private DataGridViewTextBoxColumn colInstanceName;
		private DataGridViewTextBoxColumn colDatabaseName;
		private DataGridViewCheckBoxColumn colIntegratedSecurity;
		private DataGridViewTextBoxColumn colUserName;

		private DataGridViewCheckBoxColumn colIsArchived;
		private DataGridViewTextBoxColumn colId;

		/// <summary>
		/// IsArchived and Id get columns but are hidden. AutoGenerateColumns is turned off before
		/// DataSource is set, so only the eight columns added here exist, six of them visible.
		/// </summary>
		private void SetUpGridColumns()
		{
			grid.BeginInit();

			colName = grid.AddTextBoxColumn(ConnectionStringInfo.NameProperty, true);
			colMachineName = grid.AddTextBoxColumn(ConnectionStringInfo.MachineNameProperty, true);
			colInstanceName = grid.AddTextBoxColumn(ConnectionStringInfo.InstanceNameProperty, true);
			colDatabaseName = grid.AddTextBoxColumn(ConnectionStringInfo.DatabaseNameProperty, true);
			colIntegratedSecurity = grid.AddCheckBoxColumn(ConnectionStringInfo.IntegratedSecurityProperty, true, true);
			colUserName = grid.AddTextBoxColumn(ConnectionStringInfo.UserNameProperty, true);
			colIsArchived = grid.AddCheckBoxColumn(ConnectionStringInfo.IsArchivedProperty, true, true);
			colId = grid.AddTextBoxColumn(ConnectionStringInfo.IdProperty, true);

			colIsArchived.Visible = false;
			colId.Visible = false;

			grid.AutoGenerateColumns = false;
			grid.DataSource = bindList;
			
			grid.EndInit();
		}
		#endregion

		private void SetUpContextMenu()
		{
			// Passing components places the menu in the designer container, which Dispose releases
			// along with the form.
			ContextMenuStrip contextMenu = new ContextMenuStrip(components);

			contextMenu.Items.Add(btnTestConnection, toolTip, TestConnection);

			grid.ContextMenuStrip = contextMenu;
		}

		#endregion
	}
}
