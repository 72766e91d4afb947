/*
 * Exercises the ConnectionString object and ConnectionStringList against files in a folder taken
 * from Ui.NewFolder. The tests cover saving, listing, formatting, reloading and deleting, and the
 * refusals and undo of CSLA's save and edit-level rules. Each test takes its own folder, so no
 * test sees another's files.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Csla;
using Dravidor.Business.Csla;
using Xunit;

namespace Dravidor.Windows.Csla.Tests
{
    public class ConnectionStringTests
    {
        [Fact]
        public async Task SaveListReloadAndDelete()
        {
            string folder = Ui.NewFolder();
            ConnectionString saved = FormTests.Save(folder, "Sales");
            FormTests.Save(folder, "Archived", true);
            // A completed save leaves the returned object neither dirty nor new, so it matches the
            // file just written.
            Assert.False(saved.IsDirty);
            Assert.False(saved.IsNew);

            ConnectionStringList list = await ConnectionStringList.GetListAsync(folder);
            Assert.Equal(folder, list.Folder);
            // The items were saved as Sales and then Archived, yet Archived is listed first, so
            // the list is not in save order; the archived item is still listed, as
            // list[0].IsArchived confirms.
            Assert.Equal(new[] { "Archived", "Sales" }, list.Select(i => i.Name));
            Assert.True(list[0].IsArchived);
            ConnectionStringInfo info = list[1];
            Assert.Equal(saved.Id, info.Id);
            Assert.Equal("localhost\\INST - Db", info.FormatMachineInstanceDatabase());
            Assert.Equal("Data Source=localhost\\INST;Initial Catalog=Db;Integrated Security=False;User ID=sa;Password=secret", info.FormatConnectionString());

            ConnectionString reloaded = ConnectionString.GetConnectionString(info.FileName);
            Assert.Equal("secret", reloaded.Password);
            // Turning on integrated security drops User ID and Password from the formatted string
            // and flips IsNotIntegratedSecurity to false.
            reloaded.IntegratedSecurity = true;
            Assert.False(reloaded.IsNotIntegratedSecurity);
            Assert.Equal("Data Source=localhost\\INST;Initial Catalog=Db;Integrated Security=True", reloaded.FormatConnectionString());
            // GenerateName gives the same machine\instance - database text that
            // FormatMachineInstanceDatabase returned for the listed info.
            reloaded.GenerateName();
            Assert.Equal("localhost\\INST - Db", reloaded.Name);

            ConnectionString.DeleteConnectionString(info.FileName);
            Assert.Equal(new[] { "Archived" }, (await ConnectionStringList.GetListAsync(folder)).Select(i => i.Name));
            // A folder that does not exist gives an empty list rather than an exception.
            Assert.Empty(await ConnectionStringList.GetListAsync(Path.Combine(folder, "missing")));
        }

        [Fact]
        public async Task SaveWithoutNameOrWhileEditingIsRefused()
        {
            string folder = Ui.NewFolder();
            ConnectionString item = ConnectionString.NewConnectionString(folder);
            // An unnamed new item fails validation on save, and the message names the missing
            // field.
            var refused = await Assert.ThrowsAsync<ValidationException>(() => item.SaveAsync());
            Assert.Contains("Name is required", refused.Message);

            item.Name = "Named";
            item.BeginEdit();
            // While an edit level is open, the save is refused with InvalidOperationException;
            // neither refused save leaves a file in the folder.
            await Assert.ThrowsAsync<System.InvalidOperationException>(() => item.SaveAsync());
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void CancelEditRestoresValuesAndDirtyFlag()
        {
            ConnectionString saved = FormTests.Save(Ui.NewFolder(), "Before");
            saved.BeginEdit();
            saved.Name = "After";
            saved.IntegratedSecurity = true;
            Assert.True(saved.IsDirty);
            // CancelEdit puts back both changed values, and IsDirty returns to false because the
            // object was clean when BeginEdit was called.
            saved.CancelEdit();
            Assert.Equal("Before", saved.Name);
            Assert.False(saved.IntegratedSecurity);
            Assert.False(saved.IsDirty);

            saved.BeginEdit();
            saved.Name = "Applied";
            // ApplyEdit keeps the change and closes the edit level, but the object stays dirty
            // until it is saved again.
            saved.ApplyEdit();
            Assert.Equal("Applied", saved.Name);
            Assert.True(saved.IsDirty);
        }
    }
}
