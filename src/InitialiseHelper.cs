/*
 * Sets up the Windows layer for an application: serialization and CSLA property-change behaviour,
 * a global exception handler, the product icon, and settings stores for the grid and other
 * controls. Each store is built from the company name, product name, a section name and the
 * .config extension.
 */
using Dravidor.Business;
using Csla;
using Dravidor.Business.Csla;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Dravidor.Windows.Base;

namespace Dravidor.Windows.Csla
{
    public static class InitialiseHelper
    {
        /// <summary>
        /// Takes the company and product names from the assembly and forwards them to the overload
        /// below.
        /// </summary>
        public static void Initialise(Assembly assembly, Icon icon)
        {
            Initialise(assembly.GetCompany(), assembly.GetProduct(), icon);
        }

        public static void Initialise(string companyName, string productName, Icon icon)
        {
            SerializationWorkaround.Init();
            CslaHelper.SetApplicationContextPropertyChangedModeWindows();

            UIHelper.RegisterExceptionHandler();

            IconHelper.RegisterIcon(productName, icon);

            // Grid settings go to the static Grid.Manager rather than through a per-product
            // registration like the stores below.
            Grid.Manager = new SettingsGrid(companyName, productName, "Grid", ".config");

            ControlOwnerHelper.RegisterControlOwnerType(productName, typeof(Form));

            // Windows Base

            var autoFilterColumn = new SettingsAutoFilterColumn(companyName, productName, "AutoFilterColumn", ".config");
            var checkBox = new SettingsCheckBox(companyName, productName, "CheckBox", ".config");
            var form = new SettingsForm(companyName, productName, "Form", ".config");
            var detailsPane = new SettingsDetailsPane(companyName, productName, "DetailsPane", ".config");
            var previewHandler = new SettingsPreviewHandler(companyName, productName, "PreviewHandler", ".config");
            var splitContainer = new SettingsSplitContainer(companyName, productName, "SplitContainer", ".config");

            // Each store is registered under productName, the same key used above for the icon and
            // the control owner type.
            SettingsAutoFilterColumn.RegisterInstance(productName, autoFilterColumn);
            SettingsCheckBox.RegisterInstance(productName, checkBox);
            SettingsForm.RegisterInstance(productName, form);
            SettingsDetailsPane.RegisterInstance(productName, detailsPane);
            SettingsPreviewHandler.RegisterInstance(productName, previewHandler);
            SettingsSplitContainer.RegisterInstance(productName, splitContainer);
        }
    }
}
