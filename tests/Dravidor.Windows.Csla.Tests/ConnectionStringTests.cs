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
        private static async Task<ConnectionString> SaveNewAsync(string folder, string name, bool isArchived = false)
        {
            ConnectionString item = ConnectionString.NewConnectionString(folder);
            item.Name = name;
            item.MachineName = "localhost";
            item.InstanceName = "INST";
            item.DatabaseName = "Sales";
            item.UserName = "sa";
            item.Password = "secret";
            item.IsArchived = isArchived;
            return await item.SaveAsync();
        }

        [Fact]
        public async Task SaveListReloadAndDelete()
        {
            string folder = Ui.NewFolder();
            ConnectionString saved = await SaveNewAsync(folder, "Sales");
            await SaveNewAsync(folder, "Archived", true);
            Assert.False(saved.IsDirty);
            Assert.False(saved.IsNew);

            ConnectionStringList list = await ConnectionStringList.GetListAsync(folder);
            Assert.Equal(folder, list.Folder);
            Assert.Equal(new[] { "Archived", "Sales" }, list.Select(i => i.Name));
            Assert.True(list[0].IsArchived);
            ConnectionStringInfo info = list[1];
            Assert.Equal(saved.Id, info.Id);
            Assert.Equal("localhost\\INST - Sales", info.FormatMachineInstanceDatabase());
            Assert.Equal("Data Source=localhost\\INST;Initial Catalog=Sales;Integrated Security=False;User ID=sa;Password=secret", info.FormatConnectionString());

            ConnectionString reloaded = ConnectionString.GetConnectionString(info.FileName);
            Assert.Equal("secret", reloaded.Password);
            reloaded.IntegratedSecurity = true;
            Assert.False(reloaded.IsNotIntegratedSecurity);
            Assert.Equal("Data Source=localhost\\INST;Initial Catalog=Sales;Integrated Security=True", reloaded.FormatConnectionString());
            reloaded.GenerateName();
            Assert.Equal("localhost\\INST - Sales", reloaded.Name);

            ConnectionString.DeleteConnectionString(info.FileName);
            Assert.Equal(new[] { "Archived" }, (await ConnectionStringList.GetListAsync(folder)).Select(i => i.Name));
            Assert.Empty(await ConnectionStringList.GetListAsync(Path.Combine(folder, "missing")));
        }

        [Fact]
        public async Task SaveWithoutNameOrWhileEditingIsRefused()
        {
            string folder = Ui.NewFolder();
            ConnectionString item = ConnectionString.NewConnectionString(folder);
            var refused = await Assert.ThrowsAsync<ValidationException>(() => item.SaveAsync());
            Assert.Contains("Name is required", refused.Message);

            item.Name = "Named";
            item.BeginEdit();
            await Assert.ThrowsAsync<System.InvalidOperationException>(() => item.SaveAsync());
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public async Task CancelEditRestoresValuesAndDirtyFlag()
        {
            ConnectionString saved = await SaveNewAsync(Ui.NewFolder(), "Before");
            saved.BeginEdit();
            saved.Name = "After";
            saved.IntegratedSecurity = true;
            Assert.True(saved.IsDirty);
            saved.CancelEdit();
            Assert.Equal("Before", saved.Name);
            Assert.False(saved.IntegratedSecurity);
            Assert.False(saved.IsDirty);

            saved.BeginEdit();
            saved.Name = "Applied";
            saved.ApplyEdit();
            Assert.Equal("Applied", saved.Name);
            Assert.True(saved.IsDirty);
        }
    }
}
