/*
 * Gives list rows read-only access to one loaded ConnectionString. Every getter reads through to
 * the wrapped object, so the row always shows that object's current values and never changes them.
 * The password has no getter here, but FormatConnectionString still includes it when SQL Server
 * authentication is set.
 */
using System;
using Csla;

namespace Dravidor.Business.Csla
{
    /// <summary>
    /// A read-only row of a connection string list.
    /// </summary>
    [Serializable]
    public class ConnectionStringInfo
    {
        /// <summary>
        /// These fields are the same instances as ConnectionString's, so grids, filters and
        /// bindings that use these names also match the edit object.
        /// </summary>
        public static readonly PropertyInfo<Guid> IdProperty = ConnectionString.IdProperty;
        public static readonly PropertyInfo<string> NameProperty = ConnectionString.NameProperty;
        public static readonly PropertyInfo<string> MachineNameProperty = ConnectionString.MachineNameProperty;
        public static readonly PropertyInfo<string> InstanceNameProperty = ConnectionString.InstanceNameProperty;
        public static readonly PropertyInfo<string> DatabaseNameProperty = ConnectionString.DatabaseNameProperty;
        public static readonly PropertyInfo<bool> IntegratedSecurityProperty = ConnectionString.IntegratedSecurityProperty;
        public static readonly PropertyInfo<string> UserNameProperty = ConnectionString.UserNameProperty;
        public static readonly PropertyInfo<bool> IsArchivedProperty = ConnectionString.IsArchivedProperty;

        private readonly ConnectionString m_source;

        /// <summary>
        /// Internal, so rows are made only inside this assembly, by the list that loads the files.
        /// </summary>
        internal ConnectionStringInfo(ConnectionString source)
        {
            m_source = source;
        }

        public Guid Id { get { return m_source.Id; } }
        public string Name { get { return m_source.Name; } }
        public string MachineName { get { return m_source.MachineName; } }
        public string InstanceName { get { return m_source.InstanceName; } }
        public string DatabaseName { get { return m_source.DatabaseName; } }
        public bool IntegratedSecurity { get { return m_source.IntegratedSecurity; } }
        public string UserName { get { return m_source.UserName; } }
        public bool IsArchived { get { return m_source.IsArchived; } }
        public string FileName { get { return m_source.FileName; } }

        public string FormatConnectionString()
        {
            return m_source.FormatConnectionString();
        }

        public string FormatMachineInstanceDatabase()
        {
            return m_source.FormatMachineInstanceDatabase();
        }
    }
}
