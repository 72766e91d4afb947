/*
 * Drives the WinForms connection-string forms from the test thread by finding controls by name and
 * setting, ticking or clicking them, then checks the grid rows and the files on disk. Save builds
 * an item with fixed server, instance, database and credentials under a given name, and the other
 * test classes use it too. ShowList opens the list form and asserts that its grid gets rows and
 * that the toolstrip panel becomes enabled before any test touches the grid. Edit dialogs opened
 * by a button are handled in a callback given to Ui.WhenOpen before the click.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dravidor.Business.Csla;
using Xunit;

namespace Dravidor.Windows.Csla.Tests
{
    public class FormTests
    {
        /// <summary>Saved off the UI thread, so the save does not wait for this thread's messages.</summary>
        internal static ConnectionString Save(string folder, string name, bool isArchived = false)
        {
            ConnectionString item = ConnectionString.NewConnectionString(folder);
            item.Name = name;
            item.MachineName = "localhost";
            item.InstanceName = "INST";
            item.DatabaseName = "Db";
            item.UserName = "sa";
            item.Password = "secret";
            item.IsArchived = isArchived;
            return Task.Run(() => item.SaveAsync()).Result;
        }

        private static string[] Names(DataGridView grid)
        {
            // Names are read from the bound ConnectionStringInfo items, so they follow the grid's
            // current order and filter.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => ((ConnectionStringInfo)r.DataBoundItem).Name).ToArray();
        }

        private static FormConnectionStringList ShowList(string folder, out Grid grid)
        {
            var form = new FormConnectionStringList(folder);
            form.Show();
            Grid shown = grid = Ui.Find<Grid>(form, "grid");
            // Controls.Find with false searches only the form's direct children, so pnlToolstrip
            // must sit directly on the form, and indexing the result throws if it is absent.
            Assert.True(Ui.Pump(() => shown.Rows.Count > 0 && form.Controls.Find("pnlToolstrip", false)[0].Enabled));
            return form;
        }

        private static void Click(Control parent, string name)
        {
            // Button.PerformClick raises Click only when the button can be selected, so a hidden
            // or disabled button does nothing here.
            Ui.Find<Button>(parent, name).PerformClick();
        }

        [Fact]
        public void ListHidesArchivedUntilToggledAndSearches()
        {
            Ui.Run(() =>
            {
                string folder = Ui.NewFolder();
                Save(folder, "Sales");
                Save(folder, "Old sales", true);
                Save(folder, "Stock");
                Grid grid;
                using (var form = ShowList(folder, out grid))
                {
                    // Saved as Sales, Old sales and Stock but shown in name order, with the
                    // archived Old sales hidden.
                    Assert.Equal(new[] { "Sales", "Stock" }, Names(grid));
                    Ui.Find<CheckBox>(form, "chkShowArchived").Checked = true;
                    // Ticking the box updates the grid at once, with no wait before the assert.
                    Assert.Equal(new[] { "Old sales", "Sales", "Stock" }, Names(grid));
                    form.SearchBox.Text = "sal";
                    // The search is asserted only after the grid drops to two rows; "sal" matches
                    // Old sales and Sales in any case, but not Stock.
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 2));
                    Assert.Equal(new[] { "Old sales", "Sales" }, Names(grid));
                }
            });
        }

        [Fact]
        public void EditDialogBindsFieldsAndEnablesSignInForSqlServerOnly()
        {
            Ui.Run(() =>
            {
                ConnectionString item = Save(Ui.NewFolder(), "Sales");
                using (var form = new FormConnectionStringEdit(item))
                {
                    form.Show();
                    var name = Ui.Find<TxtTextBox>(form, "txtName");
                    var userName = Ui.Find<TxtTextBox>(form, "txtUserName");
                    var password = Ui.Find<TxtTextBox>(form, "txtPassword");
                    Assert.True(Ui.Pump(() => name.Text == "Sales"));
                    Assert.Equal("Edit Connection String", form.Text);
                    // Save never sets IntegratedSecurity, so SQL Server sign-in is in effect and
                    // both credential boxes start enabled.
                    Assert.True(userName.Enabled && password.Enabled);

                    name.Text = "Typed";
                    // Typing goes through the binding straight into item, and the title then gains
                    // " *".
                    Assert.Equal("Typed", item.Name);
                    Assert.Equal("Edit Connection String *", form.Text);

                    // Each radio button sets IntegratedSecurity and enables the credential boxes
                    // only for SQL Server sign-in.
                    Ui.Find<RadioButton>(form, "ctlWindowsAuthentication").PerformClick();
                    Assert.True(item.IntegratedSecurity);
                    Assert.False(userName.Enabled || password.Enabled);
                    Ui.Find<RadioButton>(form, "ctlSqlServerAuthentication").PerformClick();
                    Assert.False(item.IntegratedSecurity);
                    Assert.True(userName.Enabled && password.Enabled);

                    Click(form, "btnGenerateName");
                    // The generated name uses the machine, instance and database saved by Save.
                    Assert.Equal("localhost\\INST - Db", name.Text);
                    Ui.Find<CheckBox>(form, "chkIsArchived").Checked = true;
                    Assert.True(item.IsArchived);
                    // A ticked archive box shows the text Yes.
                    Assert.Equal("Yes", Ui.Find<CheckBox>(form, "chkIsArchived").Text);
                }
            });
        }

        [Fact]
        public void NewFromListSavesInItsFolderAndReloads()
        {
            Ui.Run(() =>
            {
                string folder = Ui.NewFolder();
                Save(folder, "Sales");
                Grid grid;
                using (var form = ShowList(folder, out grid))
                {
                    Ui.WhenOpen<FormConnectionStringEdit>(edit =>
                    {
                        Ui.Find<TxtTextBox>(edit, "txtName").Text = "Added";
                        Ui.Find<TxtTextBox>(edit, "txtMachineName").Text = "server";
                        Click(edit, "btnOK");
                    });
                    Click(form, "btnNew");
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 2));
                    // The new item sorts before Sales, so it is row 0.
                    Assert.Equal(new[] { "Added", "Sales" }, Names(grid));
                    ConnectionStringInfo added = (ConnectionStringInfo)grid.Rows[0].DataBoundItem;
                    Assert.Equal(folder, Path.GetDirectoryName(added.FileName));
                    // The file sits in the list's own folder, and reloading it gives the machine
                    // name typed into the dialog.
                    Assert.Equal("server", ConnectionString.GetConnectionString(added.FileName).MachineName);
                }
            });
        }

        [Fact]
        public void EditFromListShowsFailedSaveSavesOnOkAndDiscardsOnCancel()
        {
            Ui.Run(() =>
            {
                string folder = Ui.NewFolder();
                ConnectionString item = Save(folder, "Sales");
                Grid grid;
                using (var form = ShowList(folder, out grid))
                {
                    bool stayedOpen = false;
                    Ui.WhenOpen<FormConnectionStringEdit>(edit =>
                    {
                        var name = Ui.Find<TxtTextBox>(edit, "txtName");
                        name.Text = string.Empty;
                        Ui.AnswerMessageBox(DialogResult.OK);
                        Click(edit, "btnOK");
                        // With a blank name, OK shows a message, which is answered, and the dialog
                        // must stay visible with the name box enabled so the name can be
                        // corrected.
                        stayedOpen = edit.Visible && name.Enabled;
                        name.Text = "Renamed";
                        Click(edit, "btnOK");
                    });
                    Click(form, "btnEdit");
                    Assert.True(stayedOpen);
                    // The second OK, with a valid name, saves, and the list then shows only the
                    // renamed item.
                    Assert.True(Ui.Pump(() => Names(grid).SequenceEqual(new[] { "Renamed" })));

                    Ui.WhenOpen<FormConnectionStringEdit>(edit =>
                    {
                        Ui.Find<TxtTextBox>(edit, "txtName").Text = "Discarded";
                        Click(edit, "btnCancel");
                    });
                    Click(form, "btnEdit");
                    Ui.Pump(500);
                    // After Cancel, both the file and the grid must still hold Renamed, not
                    // Discarded.
                    Assert.Equal("Renamed", ConnectionString.GetConnectionString(item.FileName).Name);
                    Assert.Equal(new[] { "Renamed" }, Names(grid));
                }
            });
        }

        [Fact]
        public void DeleteRemovesTheSelectedFilesAfterConfirmation()
        {
            Ui.Run(() =>
            {
                string folder = Ui.NewFolder();
                Save(folder, "Keep");
                Save(folder, "Remove");
                Save(folder, "Remove too");
                Grid grid;
                using (var form = ShowList(folder, out grid))
                {
                    grid.ClearSelection();
                    // In name order, rows 1 and 2 are Remove and Remove too.
                    grid.Rows[1].Selected = grid.Rows[2].Selected = true;
                    Ui.AnswerMessageBox(DialogResult.No);
                    Click(form, "btnDelete");
                    // Answering No to the confirmation leaves all three files.
                    Assert.Equal(3, Directory.GetFiles(folder).Length);

                    Ui.AnswerMessageBox(DialogResult.Yes);
                    Click(form, "btnDelete");
                    // Answering Yes deletes both selected files, and only the Keep row remains in
                    // the grid.
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 1));
                    Assert.Equal(new[] { "Keep" }, Names(grid));
                    Assert.Single(Directory.GetFiles(folder));
                }
            });
        }
    }
}
