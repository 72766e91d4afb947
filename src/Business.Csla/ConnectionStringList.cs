using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Csla;

namespace Dravidor.Business.Csla
{
    /// <summary>
    /// The connection strings saved in one folder, by name.
    /// </summary>
    [Serializable]
    public class ConnectionStringList : ReadOnlyListBase<ConnectionStringInfo>
    {
        private ConnectionStringList(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; private set; }

        /// <summary>The connection strings of a company and product, for all users of the machine.</summary>
        public static Task<ConnectionStringList> GetListAsync(string companyName, string productName)
        {
            return GetListAsync(ConnectionString.GetFolder(companyName, productName));
        }

        /// <summary>A folder that does not exist gives an empty list.</summary>
        public static Task<ConnectionStringList> GetListAsync(string folder)
        {
            return Task.Run(() =>
            {
                var list = new ConnectionStringList(folder);
                if (Directory.Exists(folder))
                {
                    var infos = Directory.GetFiles(folder, "*.xml")
                        .Select(f => new ConnectionStringInfo(ConnectionString.GetConnectionString(f)))
                        .OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase);
                    foreach (ConnectionStringInfo info in infos)
                        list.Items.Add(info);
                }
                return list;
            });
        }
    }

    public static class CslaHelper
    {
        public static void SetApplicationContextPropertyChangedModeWindows()
        {
            ApplicationContext.PropertyChangedMode = ApplicationContext.PropertyChangedModes.Windows;
        }
    }
}
