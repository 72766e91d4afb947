/*
 * Checks that initialising with the test assembly and an icon registers its product name, puts
 * each control kind's settings file under a folder named for that product, and lets a form read
 * back the product and icon. The test runs on the shared UI thread through Ui.Run.
 */
using System.Drawing;
using System.IO;
using Dravidor.Business;
using Dravidor.Windows.Base;
using Xunit;

namespace Dravidor.Windows.Csla.Tests
{
    public class InitialiseTests
    {
        [Fact]
        public void InitialiseRegistersStoresIconAndProductForForms()
        {
            Ui.Run(() =>
            {
                var assembly = typeof(InitialiseTests).Assembly;
                Icon icon = SystemIcons.Application;
                InitialiseHelper.Initialise(assembly, icon);

                string product = assembly.GetProduct();
                Assert.Equal("Connection String Tests", product);
                // For the product "Connection String Tests" each file must end in "Dravidor
                // Tests/Connection String Tests/<Kind>.config". EndsWith leaves the root before
                // that folder open.
                string folder = Path.Combine("Dravidor Tests", product);
                Assert.EndsWith(Path.Combine(folder, "Grid.config"), Grid.Manager.FileName);
                Assert.EndsWith(Path.Combine(folder, "AutoFilterColumn.config"), SettingsAutoFilterColumn.GetInstance(product).FileName);
                Assert.EndsWith(Path.Combine(folder, "CheckBox.config"), SettingsCheckBox.GetInstance(product).FileName);
                Assert.EndsWith(Path.Combine(folder, "Form.config"), SettingsForm.GetInstance(product).FileName);
                Assert.EndsWith(Path.Combine(folder, "DetailsPane.config"), SettingsDetailsPane.GetInstance(product).FileName);
                Assert.EndsWith(Path.Combine(folder, "PreviewHandler.config"), SettingsPreviewHandler.GetInstance(product).FileName);
                Assert.EndsWith(Path.Combine(folder, "SplitContainer.config"), SettingsSplitContainer.GetInstance(product).FileName);
                // A product that was never registered gets no settings instance, so the lookup
                // comes back null.
                Assert.Null(SettingsForm.GetInstance("another product"));

                // The form gets a fresh empty temp folder from Ui.NewFolder. It must report the
                // registered product, and the icon looked up by that product must be the very
                // instance passed in.
                using (var form = new FormConnectionStringList(Ui.NewFolder()))
                {
                    Assert.Equal(product, form.RegisteredProductName);
                    Assert.Same(icon, IconHelper.GetIcon(form.RegisteredProductName));
                }
            });
        }
    }
}
