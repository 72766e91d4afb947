// Stand-in for part of the CSLA library, which the package registry here does not serve: only
// the members this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Csla.Core;

namespace Csla
{
    [Serializable]
    public class PropertyInfo<T> : IPropertyInfo
    {
        public PropertyInfo(string name, string friendlyName)
        {
            Name = name;
            FriendlyName = friendlyName;
        }

        public string Name { get; private set; }

        public string FriendlyName { get; private set; }
    }

    public static class ApplicationContext
    {
        public enum PropertyChangedModes
        {
            Xaml,
            Windows
        }

        public static PropertyChangedModes PropertyChangedMode { get; set; }
    }

    /// <summary>Thrown when an object with broken rules is saved.</summary>
    public class ValidationException : Exception
    {
        public ValidationException(string message)
            : base(message)
        { }
    }

    /// <summary>
    /// An editable object that saves itself through Store and hands back the saved copy.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase<T> : BusinessBase
        where T : BusinessBase<T>
    {
        /// <summary>Writes the object to its store; runs on the copy being saved.</summary>
        protected abstract void Store();

        public async Task<T> SaveAsync()
        {
            if (EditLevel > 0)
                throw new InvalidOperationException("An object can not be saved while it is being edited.");
            if (!IsValid)
                throw new ValidationException(((System.ComponentModel.IDataErrorInfo)this).Error);
            T copy = (T)Clone();
            await Task.Run(() => copy.Store());
            copy.MarkOld();
            return copy;
        }
    }

    /// <summary>A list its callers can read but not change; the derived class fills Items.</summary>
    [Serializable]
    public abstract class ReadOnlyListBase<C> : ReadOnlyCollection<C>
    {
        protected ReadOnlyListBase()
            : base(new List<C>())
        { }
    }
}
