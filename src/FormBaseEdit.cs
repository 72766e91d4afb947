/*
 * Base dialog for editing one business object. Subclasses bind controls to bindObject and set
 * BusinessObject; each property change of the object then refreshes the title and the error icons
 * beside bound controls. OK awaits RebindUIAsync with saveObject true and goes on to the base
 * dialog's OK only when that returns true. Any other close calls it with saveObject false without
 * waiting. The save, the cancel and the title come from subclass overrides; the base versions do
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using Csla.Core;
using Dravidor.Windows.Base;

namespace Dravidor.Windows.Csla
{
    /// <summary>
    /// A dialog that edits one business object: OK saves it, Cancel or closing throws the changes away.
    /// </summary>
    public class FormBaseEdit : FormBaseDialog
    {
        protected BindingSource bindObject;
        protected ErrorProvider ewiProvider;
        /// <summary>
        /// Owns the binding source and error provider, and is disposed with the form.
        /// </summary>
        private IContainer m_components = new Container();
        private BusinessBase m_businessObject;

        public FormBaseEdit()
        {
            bindObject = new BindingSource(m_components);
            // ContainerControl is the form, so the provider can place its icons beside the form's
            // controls.
            ewiProvider = new ErrorProvider(m_components) { ContainerControl = this };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BusinessBase BusinessObject
        {
            get { return m_businessObject; }
            set
            {
                // Unsubscribing the old object keeps a replaced object from still updating this
                // form.
                if (m_businessObject != null)
                    m_businessObject.PropertyChanged -= OnBusinessObjectPropertyChanged;
                m_businessObject = value;
                if (m_businessObject != null)
                    m_businessObject.PropertyChanged += OnBusinessObjectPropertyChanged;
                // Called at once with no event, so the title and icons match the new object, or
                // clear when it is null.
                OnBusinessObjectPropertyChanged(this, null);
            }
        }

        private void OnBusinessObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetFormTextWithBusinessObject();
            ShowBrokenRules(this);
        }

        /// <summary>Shows the broken rule of each bound control's property beside the control.</summary>
        private void ShowBrokenRules(Control parent)
        {
            // A null object gives empty errors, which clears every icon.
            IDataErrorInfo errors = m_businessObject;
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                    if (binding.DataSource == bindObject && binding.PropertyName != "Enabled")
                        ewiProvider.SetError(control, errors == null ? string.Empty : errors[binding.BindingMemberInfo.BindingField]);
                // Recursion reaches controls inside panels and other containers.
                ShowBrokenRules(control);
            }
        }

        protected virtual void SetFormTextWithBusinessObject()
        {
        }

        /// <summary>The title is marked while there are unsaved changes.</summary>
        protected void SetFormTextWithBusinessObject(string text, bool isDirty)
        {
            // For example, "Server" with unsaved changes becomes "Server *".
            Text = isDirty ? text + " *" : text;
        }

        /// <summary>Saves or cancels the edit; true when that was done.</summary>
        protected virtual Task<bool> RebindUIAsync(bool saveObject, bool rebind)
        {
            return Task.FromResult(true);
        }

        protected virtual void BeforeRebindUI(bool saveObject)
        {
            UseWaitCursor = true;
        }

        protected virtual void AfterRebindUI(bool saveObject, bool operationCompleted)
        {
            UseWaitCursor = false;
            SetFormTextWithBusinessObject();
        }

        protected override async Task OKAsync()
        {
            // When saving fails or is refused, the dialog stays open with the edits intact.
            if (await RebindUIAsync(true, false))
                await base.OKAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing in any way but OK throws the changes away.
            if (DialogResult != DialogResult.OK)
            {
                // Not awaited, so closing is not held up and the outcome of the cancel is not
                // observed.
                var discardedTask = RebindUIAsync(false, false);
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_components.Dispose();
            base.Dispose(disposing);
        }
    }
}
