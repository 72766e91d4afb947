/*
 * Hosts an editor dialog for a ConnectionString business object that uses data binding and CSLA
 * edit sessions. The constructor builds the controls, records the designer title and binds each
 * control to a property. OnShown then starts an edit session and attaches the object as the data
 * source. RebindUIAsync ends the session: it applies and saves the edits, or cancels them, and it
 * rebinds when asked to or when the save fails. The two button handlers pass the bound object's
 * current values to its own methods or to a helper.
 */
using Csla;
using System;
using System.Windows.Forms;
using Dravidor.Business;

namespace Dravidor.Windows.Csla
{
    public partial class FormConnectionStringEdit : FormBaseEdit
    {
        /// <summary>
        /// The as-cast yields null when BusinessObject is unset or of another type.
        /// </summary>
        public Business.Csla.ConnectionString ConnectionString
        {
            get { return this.BusinessObject as Business.Csla.ConnectionString; }
        }

        /// <summary>
        /// Captured right after InitializeComponent, so it holds the designer title, which serves
        /// as the fixed base for the dirty-aware title.
        /// </summary>
        private string m_text;

        protected FormConnectionStringEdit()
        {
            this.InitializeComponent();
  
            this.m_text = this.Text;

            this.SetUpBindings();
        }

        public FormConnectionStringEdit(Business.Csla.ConnectionString instance)
            : this()
        {
            this.BusinessObject = instance;
        }


        /// <summary>
        /// Only the Windows radio is bound to IntegratedSecurity. User name and password are
        /// enabled only through IsNotIntegratedSecurity, so choosing Windows authentication
        /// disables both boxes.
        /// </summary>
        private void SetUpBindings()
        {
            txtName.Bind(bindObject, Business.Csla.ConnectionString.NameProperty);
            txtMachineName.Bind(bindObject, Business.Csla.ConnectionString.MachineNameProperty);
            cboInstanceName.Bind(bindObject, Business.Csla.ConnectionString.InstanceNameProperty);
            cboDatabaseName.Bind(bindObject, Business.Csla.ConnectionString.DatabaseNameProperty);
            ctlWindowsAuthentication.Bind(bindObject, Business.Csla.ConnectionString.IntegratedSecurityProperty);
            txtUserName.Bind(bindObject, Business.Csla.ConnectionString.UserNameProperty);
            txtPassword.Bind(bindObject, Business.Csla.ConnectionString.PasswordProperty);
            chkIsArchived.Bind(bindObject, Business.Csla.ConnectionString.IsArchivedProperty);
            txtUserName.BindEnabled(bindObject, Business.Csla.ConnectionString.IsNotIntegratedSecurityProperty);
            txtPassword.BindEnabled(bindObject, Business.Csla.ConnectionString.IsNotIntegratedSecurityProperty);
        }

        public override bool UseFormTextSuffix
        {
            get { return false; }
        }

        protected override void SetFormTextWithBusinessObject()
        {
            if (this.BusinessObject == null) return;
            // Passes IsDirty so the title reflects unsaved edits.
            base.SetFormTextWithBusinessObject(m_text, this.BusinessObject.IsDirty);
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (this.DesignMode) return;

            // Binding waits until the form is shown, so BusinessObject, set after the chained
            // constructor, is available.
            this.BindUI();
        }

        private void BindUI()
        {
            if (DesignMode) return;

            Business.Csla.ConnectionString instance = this.ConnectionString;
            // Start the edit session now.
            instance.BeginEdit();
            
            this.bindObject.DataSource = instance;
        }

        protected override async System.Threading.Tasks.Task<bool> RebindUIAsync(bool saveObject, bool rebind)
        {
            this.BeforeRebindUI(saveObject);

            bool operationCompleted = false;

            // List-change events stay off while unbinding and saving, so controls do not react to
            // a half-finished state.
            this.bindObject.RaiseListChangedEvents = false;
            try
            {
                this.bindObject.Unbind(saveObject);
                Business.Csla.ConnectionString instance = this.ConnectionString;
                if (saveObject)
                {
                    instance.ApplyEdit();
                    try
                    {
                        // CSLA's SaveAsync returns a new object, so BusinessObject is replaced
                        // with it.
                        instance = await instance.SaveAsync();
                        this.BusinessObject = instance;
                        ObjectEventHelper.Instance.OnObjectSaved(this, instance);

                        operationCompleted = true;

                    }
                    catch (Exception ex)
                    {
                        FormMessage.ShowError(ex);
                    }//end try
                }
                else
                {
                    instance.CancelEdit();
                    operationCompleted = true;
                }
            }
            finally
            {
                // If a save fails, operationCompleted stays false, so a new edit session begins on
                // the unsaved instance and the user's edits stay on screen.
                if(rebind || !operationCompleted) this.BindUI();

                this.bindObject.RaiseListChangedEvents = true;
                if (rebind || !operationCompleted) this.bindObject.ResetBindings(false);

                this.AfterRebindUI(saveObject, operationCompleted);
            }//end try
            return operationCompleted;
        }

        private void GenerateName(object sender, EventArgs e)
        {
            // The business object generates the name itself, and the bound name box shows the
            // result.
            ConnectionString.GenerateName();
        }

        private void TestConnection(object sender, EventArgs e)
        {
            try
            {
                Business.Csla.ConnectionString instance = this.ConnectionString;
                // The test uses the values currently bound on the form, even if they are unsaved.
                string connectionString = instance.FormatConnectionString();
                string machineInstanceDatabase = instance.FormatMachineInstanceDatabase();
                DatabaseUIHelper.TestConnectionString(connectionString, machineInstanceDatabase, true, null);
            }
            catch (Exception ex)
            {
                FormMessage.ShowError(ex);
            }
        }
    }
}
