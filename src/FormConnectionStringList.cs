using System;
using System.Windows.Forms;
using Dravidor.Business;
using Dravidor.Business.Csla;

namespace Dravidor.Windows.Csla
{
  /// <summary>
  /// List of all connection strings on the machine
  /// </summary>
  public class FormConnectionStringList : FormBaseListOnObjectXyz
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    protected FormConnectionStringList()
      : base()
    {
      // Must be called in the constructor before any method that refers to designer controls
      InitializeComponent();

      // DataGridView property must be set to the data grid view.
      // The expected grid name is 'grid'
      SetGrid( grid );

      //
      // Set up grid columns
      //
      SetUpGridColumns();

      //
      // Setup the context menu
      //
      SetUpContextMenu();
    }

    /// <summary>
    /// Constructor to show connection strings for a given application
    /// </summary>
    /// <param name="companyName">Company name</param>
    /// <param name="productName">Product name</param>
    public FormConnectionStringList( string companyName, string productName )
      : this()
    {
      // These are used only when m_folder is null.
      m_companyName = companyName;
      m_productName = productName;
    }

    /// <summary>Constructor to show connection strings in a specified folder</summary>
    /// <param name="folder">Folder full name</param>
    public FormConnectionStringList( string folder )
      : this()
    {
      // When set, this overrides company and product in BindUIAsync.
      m_folder = folder;
    }
		#endregion

    #region Event Handlers

    /// <summary>
    /// Called when the form is shown for the first time. Binds the form to its data
    /// </summary>
    /// <param name="e">Event parameters</param>
    protected override void OnShown( EventArgs e )
    {
      base.OnShown( e );

      // The task is not awaited because BindUIAsync catches and shows its own errors. Windows
      // Forms raises Shown only the first time the form is displayed, so this initial load runs
      // once per instance.
      var discardedTask = BindUIAsync();

      // Form is only bound the first time it's shown
      // Don't use bOnFirstShownAsNew because this method is called just before it's shown for the first time
    }

    ///<summary>If true, the form text is suffixed with the product name</summary>
    public override bool UseFormTextSuffix
    {
      get
      {
        // It's inappropriate to name the product here because the connections are for multiple products,
        // or belong to the operating system. Whereas the title bar is for a given product.

        return false;
      }
    }

    #endregion

    #region Virtual Overrides

    protected override void SetIcon()
    {
      Icon = Dravidor.Windows.Csla.Properties.Resources.Cog;
    }

    ///<summary>Help keyword for the help file</summary>
    public override string HelpKeyword
    {
      get
      {
        return "database-connections";
      }
    }

    #endregion

    #region Properties

    private string m_companyName;
    
    private string m_productName;
    
    private string m_folder;
    
    /// <summary>List of connection strings</summary>
    private ConnectionStringList m_list;

    /// <summary>List with filter on isArchived property set to false only</summary>
    private FilterableBindingList<ConnectionStringInfo> m_filterIsArchived;
    #endregion

    #region Data Access

    /// <summary>
    /// Data object's get method has been called.
    /// Now bind form and its controls to the data
    /// </summary>
    protected override async System.Threading.Tasks.Task BindUIAsync()
    {
      // UI inactive only (although pretty fast) - UI is inactive (can't do things, and can see effect of disable) 
      // This isn't necessary, but means we can see the difference without a slow down
      this.BeforeLoading( true );

      try
      {
        // A folder takes precedence over company and product. The folder constructor leaves those
        // two null, and the application constructor leaves the folder null.
        if( m_folder != null )
          m_list = await ConnectionStringList.GetListAsync( m_folder );
        else
          m_list = await ConnectionStringList.GetListAsync( m_companyName, m_productName );

        // Filter
        m_filterIsArchived = new FilterableBindingList<ConnectionStringInfo>( m_list );

        // Bind
        bindList.BindUI( m_filterIsArchived, ConnectionStringInfo.NameProperty, grid, this.SearchBox );

        // Apply filter
        ApplyIsArchivedFilter();

        // Autosize columns
        grid.SetAutoSizeModeNotSetAndWidthPlusMarginIfNoSettingsLoaded();
      }
      catch( Exception ex )
      {
        // The exception is swallowed here so that AfterLoading below always runs and the UI is
        // re-enabled even when loading fails.
        FormMessage.ShowError(ex);
      }

      // UI active only (although pretty fast) - UI is inactive (can't do things, and can see effect of disable) 
      // This isn't necessary, but means we can see the difference without a slow down
      this.AfterLoading( true );
    }

    /// <summary>Apply filter from IsArchived checkbox</summary>
    private void ApplyIsArchivedFilter()
    {
      // The checkbox can change before the first load finishes, when there is no filter list yet.
      // The filter is reapplied after binding in BindUIAsync.
      if( m_filterIsArchived == null )
        return;
      // When checked, all entries are shown. When unchecked, only entries whose IsArchived is
      // false are shown.
      if( chkShowArchived.Checked )
        m_filterIsArchived.RemoveFilter();
      else
        m_filterIsArchived.ApplyFilter( ConnectionStringInfo.IsArchivedProperty.Name, false );
    }

    /// <summary>Show of hide archived connection strings in the list</summary>
    private void ApplyIsArchivedFilter( object sender, EventArgs e )
    {
      ApplyIsArchivedFilter();
    }

    #endregion

    #region Data Handling Methods

    /// <summary>Create new item</summary>
    protected override void New()
    {
      // The new entry is created in the same folder as the loaded list, so it shows up after the
      // reload. With no list loaded, there is no folder yet.
      if( m_list == null )
        return;
      ConnectionString instance = ConnectionString.NewConnectionString( m_list.Folder );

      Edit( instance );
    }

    /// <summary>Edit data</summary>
    protected override void Edit()
    {
      // With no current row, Edit does nothing.
      ConnectionStringInfo info = bindList.Current as ConnectionStringInfo;
      if( info == null )
        return;

      try
      {
        // Load item and show in form
        ConnectionString instance = ConnectionString.GetConnectionString(info.FileName);
        Edit( instance );
      }
      catch( Exception ex )
      {
        FormMessage.ShowError( ex );
      }
    }

    /// <summary>Edit item in form</summary>
    private void Edit( ConnectionString instance )
    {
      FormConnectionStringEdit form = new FormConnectionStringEdit( instance );
      // Set the product name so that ContextName won't throw an exception
      form.RegisteredProductName = base.RegisteredProductName;
      // The editor is centred on this list form rather than on the screen.
      form.SetAsCentredFormManualStartPosition( this );

      // Show the form modally and show the updated data in the grid if the form is updated
      if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return; // Form was cancelled

      // Refresh the grid with the new data
      var discardedTask = BindUIAsync();
    }

    /// <summary>Delete items. Called within a try/catch block</summary>
    protected override void DeleteNoTryCatch( object[] items )
    {
      // The base class wraps this call in a try/catch. The first failing delete stops the loop,
      // and entries already deleted stay deleted.
      foreach( object item in items )
      {
        ConnectionStringInfo info = item as ConnectionStringInfo;
        // Rows that are not connection string entries are skipped silently.
        if( info == null )
          continue;

        // Entries are identified by their file name, not by their Id.
        ConnectionString.DeleteConnectionString( info.FileName );
      }
    }

    #endregion

    #region Button Events

    /// <summary>Test connection</summary>
    private void TestConnection( object sender, EventArgs e )
    {
      try
      {
        // With no current row, the test does nothing.
        ConnectionStringInfo info = bindList.Current as ConnectionStringInfo;
        if( info == null )
          return;

        // Both strings are built from the selected entry as shown in the list, not from any
        // unsaved edit.
        string cs = info.FormatConnectionString();
        string mid = info.FormatMachineInstanceDatabase();

        DatabaseUIHelper.TestConnectionString( cs, mid );
      }
      catch( Exception ex )
      {
        FormMessage.ShowError( ex );
      }
    }

    #endregion

    #region Context Menu

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn colName;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn colMachineName;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn colInstanceName;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn colDatabaseName;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewCheckBoxColumn colIntegratedSecurity;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn colUserName;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewCheckBoxColumn colIsArchived;

    /// <summary>Grid columns</summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn colId;

    /// <summary>
    /// Set grid columns in the grid
    /// </summary>
    private void SetUpGridColumns()
    {
      // BeginInit and EndInit bracket the column setup so the grid applies it as one change.
      grid.BeginInit();

      // The order of these calls sets the column order in the grid.
      colName = grid.AddTextBoxColumn(ConnectionStringInfo.NameProperty);
      colMachineName = grid.AddTextBoxColumn( ConnectionStringInfo.MachineNameProperty );
      colInstanceName = grid.AddTextBoxColumn( ConnectionStringInfo.InstanceNameProperty );
      colDatabaseName = grid.AddTextBoxColumn( ConnectionStringInfo.DatabaseNameProperty );
      colIntegratedSecurity = grid.AddCheckBoxColumn( ConnectionStringInfo.IntegratedSecurityProperty );
      colUserName = grid.AddTextBoxColumn( ConnectionStringInfo.UserNameProperty );
      colIsArchived = grid.AddCheckBoxColumn( ConnectionStringInfo.IsArchivedProperty );
      colId = grid.AddTextBoxColumn( ConnectionStringInfo.IdProperty );

      // Hide these columns
      colIsArchived.Visible = false;
      // IsArchived and Id stay bound as columns but are hidden from the user.
      colId.Visible = false;

      // Turn off automatic columns
      grid.AutoGenerateColumns = false;

      // Set the datasource after columns are set up. Otherwise the columns are generated directly from the datasource if it's already set here
      grid.DataSource = bindList;

      // This must pair with BeginInit above, even though the data source has already been set.
      grid.EndInit();
    }

    ///<summary>Set up the context menu</summary>
    private void SetUpContextMenu()
    {
      var toolstripItems = menuGrid.Items;
      
      // -
      toolstripItems.Add( "-" );

      // The context menu entry uses the same handler as the toolbar button, so both test the
      // current row.
      toolstripItems.Add( btnTestConnection, this.toolTip, TestConnection );
    }

    #endregion

    #region Windows Form Controls

    /// <summary>Connection string grid</summary>
    private Grid grid;

    /// <summary>Show archived connection strings</summary>
    private System.Windows.Forms.ChkLightweight chkShowArchived;

    /// <summary>Button to test database connection strings</summary>
    private System.Windows.Forms.BtnButton btnTestConnection;

    #endregion

    #region Windows Form Designer

    /// <summary>Container for components</summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used
    /// </summary>
    /// <param name="disposing">True if managed resourced should be disposed; otherwise false</param>
    protected override void Dispose( bool disposing )
    {
      // The designer container owns the components it created. The grid and buttons are disposed
      // as child controls by the base call.
      if( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Initialize form components
    /// </summary>
    private void InitializeComponent()
    {
      this.grid = new Grid();
      this.chkShowArchived = new System.Windows.Forms.ChkLightweight();
      this.btnTestConnection = new System.Windows.Forms.BtnButton();
      ((System.ComponentModel.ISupportInitialize)(this.bindList)).BeginInit();
      this.pnlGrid.SuspendLayout();
      this.pnlToolstrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      this.SuspendLayout();
      // 
      // bindList
      // 
      this.bindList.DataSource = typeof( ConnectionStringInfo );
      // 
      // pnlGrid
      // 
      this.pnlGrid.Controls.Add( this.grid );
      this.pnlGrid.Size = new System.Drawing.Size(964, 523);
      // 
      // pnlToolstrip
      // 
      this.pnlToolstrip.Controls.Add( this.btnTestConnection );
      this.pnlToolstrip.Controls.Add( this.chkShowArchived );
      this.pnlToolstrip.Size = new System.Drawing.Size(964, 38);
      this.pnlToolstrip.Controls.SetChildIndex( this.btnNew, 0 );
      this.pnlToolstrip.Controls.SetChildIndex( this.btnEdit, 0 );
      this.pnlToolstrip.Controls.SetChildIndex( this.btnDelete, 0 );
      this.pnlToolstrip.Controls.SetChildIndex( this.btnRefresh, 0 );
      this.pnlToolstrip.Controls.SetChildIndex( this.chkShowArchived, 0 );
      this.pnlToolstrip.Controls.SetChildIndex( this.btnTestConnection, 0 );
      // 
      // btnRefresh
      // 
      this.toolTip.SetToolTip( this.btnRefresh, "Refresh" );
      // 
      // btnDelete
      // 
      this.toolTip.SetToolTip( this.btnDelete, "Delete" );
      // 
      // btnEdit
      // 
      this.toolTip.SetToolTip( this.btnEdit, "Edit" );
      // 
      // btnNew
      // 
      this.toolTip.SetToolTip( this.btnNew, "New" );
      // 
      // grid
      // 
      this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grid.Location = new System.Drawing.Point(12, 0);
      this.grid.Name = "grid";
      this.grid.Size = new System.Drawing.Size(940, 511);
      this.grid.TabIndex = 0;
      // 
      // chkShowArchived
      // 
      this.chkShowArchived.Appearance = System.Windows.Forms.Appearance.Button;
      this.chkShowArchived.Image = global::Dravidor.Windows.Csla.Properties.Resources.Archive16;
      this.chkShowArchived.Location = new System.Drawing.Point(145, 12);
      this.chkShowArchived.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.chkShowArchived.Name = "chkShowArchived";
      this.chkShowArchived.Size = new System.Drawing.Size(23, 23);
      this.chkShowArchived.TabIndex = 5;
      this.toolTip.SetToolTip( this.chkShowArchived, "Show archived connection strings" );
      this.chkShowArchived.UseVisualStyleBackColor = false;
      this.chkShowArchived.CheckedChanged += new System.EventHandler(this.ApplyIsArchivedFilter);
      // 
      // btnTestConnection
      // 
      this.btnTestConnection.Image = global::Dravidor.Windows.Csla.Properties.Resources.Database16;
      this.btnTestConnection.IsLightweight = true;
      this.btnTestConnection.Location = new System.Drawing.Point(116, 12);
      this.btnTestConnection.Name = "btnTestConnection";
      this.btnTestConnection.Size = new System.Drawing.Size(23, 23);
      this.btnTestConnection.TabIndex = 4;
      this.toolTip.SetToolTip( this.btnTestConnection, "Test connection" );
      this.btnTestConnection.UseVisualStyleBackColor = false;
      this.btnTestConnection.Click += new System.EventHandler(this.TestConnection);
      // 
      // FormConnectionStringList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(964, 561);
      this.MinimumSize = new System.Drawing.Size(800, 600);
      this.Name = "FormConnectionStringList";
      this.Text = "Database Connection Strings";
      this.Controls.SetChildIndex( this.pnlToolstrip, 0 );
      this.Controls.SetChildIndex( this.pnlGrid, 0 );
      ((System.ComponentModel.ISupportInitialize)(this.bindList)).EndInit();
      this.pnlGrid.ResumeLayout(false);
      this.pnlToolstrip.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

  }
}
