/*
 * Checks two paths that need more than files. TestConnectionString logs in to a SqlServerStandIn
 * on loopback. FormConnectionStringSelect lists files saved under the common application data
 * folder for a company and product name. The product name carries a new GUID, so runs do not share
 * files, and the finally block deletes that product folder even when an assert fails.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dravidor.Business.Csla;
using Xunit;

namespace Dravidor.Windows.Csla.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void TestConnectionReachesTheInstanceAndNeedsTheRightPassword()
        {
            Ui.Run(() =>
            {
                using (var server = new SqlServerStandIn.SqlServerStandIn("TESTINST", "sa", "secret"))
                {
                    server.Start();
                    ConnectionString item = ConnectionString.NewConnectionString(Ui.NewFolder());
                    item.MachineName = "localhost";
                    item.InstanceName = "TESTINST";
                    item.DatabaseName = "Sales";
                    item.UserName = "sa";
                    item.Password = "secret";
                    Ui.AnswerMessageBox(DialogResult.OK);
                    Assert.True(DatabaseUIHelper.TestConnectionString(item.FormatConnectionString(), item.FormatMachineInstanceDatabase()));

                    item.Password = "wrong";
                    Ui.AnswerMessageBox(DialogResult.OK);
                    Assert.False(DatabaseUIHelper.TestConnectionString(item.FormatConnectionString(), item.FormatMachineInstanceDatabase()));
                }
            });
        }

        [Fact]
        public void SelectDialogPreselectsHidesArchivedAndGivesTheRowOnDoubleClick()
        {
            Ui.Run(() =>
            {
                string company = "Dravidor Tests";
                string product = "Select " + Guid.NewGuid().ToString("N");
                string productFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), company, product);
                string folder = Path.Combine(productFolder, "ConnectionStrings");
                FormTests.Save(folder, "Alpha");
                ConnectionString beta = FormTests.Save(folder, "Beta");
                // Old is archived, so the dialog should list only Alpha and Beta.
                FormTests.Save(folder, "Old", true);
                try
                {
                    // Passing beta.Id asks the dialog to preselect Beta.
                    using (var form = new FormConnectionStringSelect(company, product, beta.Id))
                    {
                        int rows = 0;
                        string preselected = null;
                        object firstName = null;
                        // Everything that needs the open dialog is read inside this callback,
                        // because ShowDialog does not return until the dialog closes.
                        Ui.WhenOpen<FormConnectionStringSelect>(shown =>
                        {
                            var grid = Ui.Find<Grid>(shown, "grid");
                            Ui.Pump(() => grid.Rows.Count > 0);
                            rows = grid.Rows.Count;
                            firstName = grid.Rows[0].Cells["Name"].Value;
                            preselected = shown.Selected.Name;
                            var doubleClick = new DataGridViewCellMouseEventArgs(0, 0, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0));
                            // OnCellMouseDoubleClick is protected, so reflection raises the grid's
                            // double-click for cell (0,0) with no real mouse; the asserts then
                            // expect ShowDialog to return OK with Beta as Selected.
                            typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { doubleClick });
                        });
                        Assert.Equal(DialogResult.OK, form.ShowDialog());
                        Assert.Equal(2, rows);
                        Assert.Equal("Alpha", firstName);
                        Assert.Equal("Beta", preselected);
                        Assert.Equal(beta.Id, form.Selected.Id);
                    }
                }
                finally
                {
                    Directory.Delete(productFolder, true);
                }
            });
        }
    }
}
