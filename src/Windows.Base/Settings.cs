/*
 * Stores string settings as key and value pairs in a per-user XML file. Each settings kind derives
 * from SettingsBase with itself as the type argument, which gives that kind its own static
 * registry of instances keyed by product name. Values are loaded from the file when first needed
 * and kept in memory, and each SetValue writes the whole set back to the file. The kinds declared
 * at the end add only constructors, so they differ in registry and file, not in behaviour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Dravidor.Windows.Base
{
    /// <summary>
    /// A per-user settings file, named &lt;name&gt;&lt;extension&gt;, in a folder for the company and
    /// product; one instance of each kind is registered for each product.
    /// </summary>
    public abstract class SettingsBase<T>
        where T : SettingsBase<T>
    {
        /// <summary>
        /// Static, so one closed type such as SettingsForm shares it across its instances but not
        /// with other kinds; registering a product twice keeps only the later instance.
        /// </summary>
        private static readonly Dictionary<string, T> s_instances = new Dictionary<string, T>();
        private Dictionary<string, string> m_values;

        protected SettingsBase(string companyName, string productName, string name, string extension)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            FileName = Path.Combine(root, companyName, productName, name + extension);
        }

        public string FileName { get; private set; }

        public static void RegisterInstance(string productName, T instance)
        {
            s_instances[productName] = instance;
        }

        /// <summary>Null when nothing is registered for the product.</summary>
        public static T GetInstance(string productName)
        {
            T instance;
            s_instances.TryGetValue(productName, out instance);
            return instance;
        }

        /// <summary>Null when the key was never set.</summary>
        protected string GetValue(string key)
        {
            string value;
            Values.TryGetValue(key, out value);
            return value;
        }

        protected void SetValue(string key, string value)
        {
            // The indexer reads Values first, which loads any existing file, so keys saved earlier
            // are kept when the file is rewritten; the folder is created because the first save
            // finds none.
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            // One Setting element per pair under a Settings root, with Key and Value attributes,
            // the same shape the Values getter reads back.
            new XElement("Settings", Values.Select(v => new XElement("Setting", new XAttribute("Key", v.Key), new XAttribute("Value", v.Value)))).Save(FileName);
        }

        private Dictionary<string, string> Values
        {
            get
            {
                // Read at first use, so a store nobody asks costs nothing.
                if (m_values == null)
                    m_values = File.Exists(FileName)
                        ? XElement.Load(FileName).Elements().ToDictionary(e => (string)e.Attribute("Key"), e => (string)e.Attribute("Value"))
                        : new Dictionary<string, string>();
                // Kept for the life of the instance, so later changes to the file by other means
                // are not seen.
                return m_values;
            }
        }
    }

    public class SettingsAutoFilterColumn : SettingsBase<SettingsAutoFilterColumn>
    {
        public SettingsAutoFilterColumn(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }
    }

    public class SettingsCheckBox : SettingsBase<SettingsCheckBox>
    {
        public SettingsCheckBox(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }
    }

    public class SettingsForm : SettingsBase<SettingsForm>
    {
        public SettingsForm(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }
    }

    public class SettingsDetailsPane : SettingsBase<SettingsDetailsPane>
    {
        public SettingsDetailsPane(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }
    }

    public class SettingsPreviewHandler : SettingsBase<SettingsPreviewHandler>
    {
        public SettingsPreviewHandler(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }
    }

    public class SettingsSplitContainer : SettingsBase<SettingsSplitContainer>
    {
        public SettingsSplitContainer(string companyName, string productName, string name, string extension)
            : base(companyName, productName, name, extension)
        { }
    }
}
