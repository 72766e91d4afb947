/*
 * Holds the fields of one SQL Server connection string and keeps each one as its own XML file of
 * attributes. NewConnectionString gives a new object a fresh Guid and names its file after that
 * Guid inside the given folder. GetConnectionString reads such a file back, and Store writes every
 * stored field to the object's file. FormatConnectionString turns the fields into connection
 * string text, using "machine\instance" as the data source, or the machine alone when there is no
 * instance.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Linq;
using Csla;

namespace Dravidor.Business.Csla
{
    /// <summary>
    /// A SQL Server connection string, kept as one file in a folder.
    /// </summary>
    [Serializable]
    public class ConnectionString : BusinessBase<ConnectionString>
    {
        /// <summary>
        /// The first argument of each of these fields is both the property's name and the attribute
        /// name in the XML file, so renaming a property changes the file format. Files without that
        /// attribute then no longer load for Guid and bool fields.
        /// </summary>
        public static readonly PropertyInfo<Guid> IdProperty = new PropertyInfo<Guid>(nameof(Id), "Id");
        public static readonly PropertyInfo<string> NameProperty = new PropertyInfo<string>(nameof(Name), "Name");
        public static readonly PropertyInfo<string> MachineNameProperty = new PropertyInfo<string>(nameof(MachineName), "Machine Name");
        public static readonly PropertyInfo<string> InstanceNameProperty = new PropertyInfo<string>(nameof(InstanceName), "Instance Name");
        public static readonly PropertyInfo<string> DatabaseNameProperty = new PropertyInfo<string>(nameof(DatabaseName), "Database Name");
        public static readonly PropertyInfo<bool> IntegratedSecurityProperty = new PropertyInfo<bool>(nameof(IntegratedSecurity), "Integrated Security");
        /// <summary>
        /// Has no stored value and is never written to the file; its getter is the negation of
        /// IntegratedSecurity.
        /// </summary>
        public static readonly PropertyInfo<bool> IsNotIntegratedSecurityProperty = new PropertyInfo<bool>(nameof(IsNotIntegratedSecurity), "SQL Server Authentication");
        public static readonly PropertyInfo<string> UserNameProperty = new PropertyInfo<string>(nameof(UserName), "User Name");
        public static readonly PropertyInfo<string> PasswordProperty = new PropertyInfo<string>(nameof(Password), "Password");
        public static readonly PropertyInfo<bool> IsArchivedProperty = new PropertyInfo<bool>(nameof(IsArchived), "Archived");

        /// <summary>
        /// Set only by the two factory methods and kept out of the XML, so a file never records its
        /// own path.
        /// </summary>
        private string m_fileName;

        /// <summary>
        /// Private, so instances come only from NewConnectionString or GetConnectionString.
        /// </summary>
        private ConnectionString()
        { }

        public Guid Id
        {
            get { return GetProperty(IdProperty); }
        }

        public string Name
        {
            get { return GetProperty(NameProperty); }
            set { SetProperty(NameProperty, value); }
        }

        public string MachineName
        {
            get { return GetProperty(MachineNameProperty); }
            set { SetProperty(MachineNameProperty, value); }
        }

        public string InstanceName
        {
            get { return GetProperty(InstanceNameProperty); }
            set { SetProperty(InstanceNameProperty, value); }
        }

        public string DatabaseName
        {
            get { return GetProperty(DatabaseNameProperty); }
            set { SetProperty(DatabaseNameProperty, value); }
        }

        public bool IntegratedSecurity
        {
            get { return GetProperty(IntegratedSecurityProperty); }
            set
            {
                SetProperty(IntegratedSecurityProperty, value);
                // IsNotIntegratedSecurity is computed, so nothing else would announce its change;
                // this raises it by hand so anything bound to it refreshes.
                OnPropertyChanged(IsNotIntegratedSecurityProperty.Name);
            }
        }

        public bool IsNotIntegratedSecurity
        {
            get { return !IntegratedSecurity; }
        }

        public string UserName
        {
            get { return GetProperty(UserNameProperty); }
            set { SetProperty(UserNameProperty, value); }
        }

        public string Password
        {
            get { return GetProperty(PasswordProperty); }
            set { SetProperty(PasswordProperty, value); }
        }

        public bool IsArchived
        {
            get { return GetProperty(IsArchivedProperty); }
            set { SetProperty(IsArchivedProperty, value); }
        }

        public string FileName
        {
            get { return m_fileName; }
        }

        protected override string GetBrokenRule(string propertyName)
        {
            // Only Name is checked, and a name of only spaces counts as missing; null means the
            // property has no broken rule.
            if (propertyName == NameProperty.Name && string.IsNullOrWhiteSpace(Name))
                return "Name is required.";
            return null;
        }

        public void GenerateName()
        {
            // For machine "SRV", instance "SQLEXPRESS" and database "Sales", the name becomes
            // "SRV\SQLEXPRESS - Sales".
            Name = FormatMachineInstanceDatabase();
        }

        public string FormatMachineInstanceDatabase()
        {
            return FormatDataSource() + " - " + DatabaseName;
        }

        public string FormatConnectionString()
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = FormatDataSource();
            builder.InitialCatalog = DatabaseName;
            builder.IntegratedSecurity = IntegratedSecurity;
            // User and password go in only for SQL Server authentication. With integrated security
            // and the example above, the result is "Data Source=SRV\SQLEXPRESS;Initial
            // Catalog=Sales;Integrated Security=True".
            if (!IntegratedSecurity)
            {
                builder.UserID = UserName;
                builder.Password = Password;
            }
            return builder.ConnectionString;
        }

        private string FormatDataSource()
        {
            // A null or empty instance means the default instance, so the data source is the
            // machine name alone.
            if (string.IsNullOrEmpty(InstanceName))
                return MachineName;
            return MachineName + "\\" + InstanceName;
        }

        /// <summary>The folder of a company's and product's connection strings, for all users.</summary>
        internal static string GetFolder(string companyName, string productName)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // CommonApplicationData is shared by all users of the machine, giving
            // root\company\product\ConnectionStrings.
            return Path.Combine(root, companyName, productName, "ConnectionStrings");
        }

        public static ConnectionString NewConnectionString(string folder)
        {
            var instance = new ConnectionString();
            // One Guid serves as both the Id and the file name, so each new object gets its own
            // file.
            Guid id = Guid.NewGuid();
            instance.LoadProperty(IdProperty, id);
            // Text starts empty rather than null, as the dialog's boxes give it back.
            foreach (PropertyInfo<string> text in new[] { NameProperty, MachineNameProperty, InstanceNameProperty, DatabaseNameProperty, UserNameProperty, PasswordProperty })
                instance.LoadProperty(text, string.Empty);
            instance.m_fileName = Path.Combine(folder, id + ".xml");
            instance.MarkNew();
            return instance;
        }

        public static ConnectionString GetConnectionString(string fileName)
        {
            // XElement.Load throws on a missing or malformed file. A missing Guid or bool
            // attribute makes its cast throw, while a missing text attribute loads as null.
            XElement file = XElement.Load(fileName);
            var instance = new ConnectionString();
            // The path is kept exactly as given, so Store writes back over the file it came from.
            instance.m_fileName = fileName;
            instance.LoadProperty(IdProperty, (Guid)file.Attribute(IdProperty.Name));
            instance.LoadProperty(NameProperty, (string)file.Attribute(NameProperty.Name));
            instance.LoadProperty(MachineNameProperty, (string)file.Attribute(MachineNameProperty.Name));
            instance.LoadProperty(InstanceNameProperty, (string)file.Attribute(InstanceNameProperty.Name));
            instance.LoadProperty(DatabaseNameProperty, (string)file.Attribute(DatabaseNameProperty.Name));
            instance.LoadProperty(IntegratedSecurityProperty, (bool)file.Attribute(IntegratedSecurityProperty.Name));
            instance.LoadProperty(UserNameProperty, (string)file.Attribute(UserNameProperty.Name));
            instance.LoadProperty(PasswordProperty, (string)file.Attribute(PasswordProperty.Name));
            instance.LoadProperty(IsArchivedProperty, (bool)file.Attribute(IsArchivedProperty.Name));
            return instance;
        }

        public static void DeleteConnectionString(string fileName)
        {
            // File.Delete raises no error when the file is already gone.
            File.Delete(fileName);
        }

        protected override void Store()
        {
            // The folder may not exist yet for a new object; CreateDirectory does nothing when it
            // does.
            Directory.CreateDirectory(Path.GetDirectoryName(m_fileName));
            // XAttribute rejects null values, so every text property must be non-null here. The
            // bool and Guid are written in XML form, which the casts in GetConnectionString read
            // back.
            new XElement("ConnectionString",
                new XAttribute(IdProperty.Name, Id),
                new XAttribute(NameProperty.Name, Name),
                new XAttribute(MachineNameProperty.Name, MachineName),
                new XAttribute(InstanceNameProperty.Name, InstanceName),
                new XAttribute(DatabaseNameProperty.Name, DatabaseName),
                new XAttribute(IntegratedSecurityProperty.Name, IntegratedSecurity),
                new XAttribute(UserNameProperty.Name, UserName),
                new XAttribute(PasswordProperty.Name, Password),
                new XAttribute(IsArchivedProperty.Name, IsArchived)).Save(m_fileName);
        }
    }
}
