using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Dravidor.Windows.Csla;

namespace Dravidor.Windows.Base
{
    public static class UIHelper
    {
        /// <summary>Shows exceptions that nothing caught on the UI thread.</summary>
        public static void RegisterExceptionHandler()
        {
            Application.ThreadException -= OnThreadException;
            Application.ThreadException += OnThreadException;
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            FormMessage.ShowError(e.Exception);
        }
    }

    public static class IconHelper
    {
        private static readonly Dictionary<string, Icon> s_icons = new Dictionary<string, Icon>();

        public static void RegisterIcon(string productName, Icon icon)
        {
            s_icons[productName] = icon;
        }

        /// <summary>Null when no icon is registered for the product.</summary>
        public static Icon GetIcon(string productName)
        {
            Icon icon;
            s_icons.TryGetValue(productName ?? string.Empty, out icon);
            return icon;
        }
    }

    /// <summary>
    /// Which product owns controls of a type, so a form finds its product's icon and settings.
    /// </summary>
    public static class ControlOwnerHelper
    {
        private static readonly Dictionary<Type, string> s_products = new Dictionary<Type, string>();

        public static void RegisterControlOwnerType(string productName, Type ownerType)
        {
            s_products[ownerType] = productName;
        }

        /// <summary>Null when no registered type owns the control.</summary>
        public static string GetProductName(Control control)
        {
            return s_products.Where(p => p.Key.IsInstanceOfType(control)).Select(p => p.Value).FirstOrDefault();
        }
    }
}
