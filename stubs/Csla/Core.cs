// Stand-in for part of the CSLA library, which the package registry here does not serve: only
// the members this project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Csla.Core
{
    /// <summary>
    /// Describes one property of a business object: its name and the text shown for it.
    /// </summary>
    public interface IPropertyInfo
    {
        string Name { get; }
        string FriendlyName { get; }
    }

    /// <summary>
    /// Keeps property values by name, so objects can be copied and their values put back.
    /// </summary>
    [Serializable]
    public abstract class ObjectBase
    {
        private Dictionary<string, object> m_fields = new Dictionary<string, object>();

        protected P GetProperty<P>(PropertyInfo<P> property)
        {
            object value;
            return m_fields.TryGetValue(property.Name, out value) ? (P)value : default(P);
        }

        protected void LoadProperty<P>(PropertyInfo<P> property, P value)
        {
            m_fields[property.Name] = value;
        }

        internal Dictionary<string, object> Fields
        {
            get { return m_fields; }
            set { m_fields = value; }
        }

        /// <summary>A deep copy, made by serialising the whole object.</summary>
        internal object Clone()
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }

    /// <summary>
    /// An editable object: change notification, dirty and new flags, validation through
    /// IDataErrorInfo and n-level undo.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase : ObjectBase, INotifyPropertyChanged, IDataErrorInfo
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private Stack<Tuple<Dictionary<string, object>, bool>> m_undo = new Stack<Tuple<Dictionary<string, object>, bool>>();

        public bool IsDirty { get; private set; }

        public bool IsNew { get; private set; }

        public bool IsValid
        {
            get { return string.IsNullOrEmpty(((IDataErrorInfo)this).Error); }
        }

        protected int EditLevel
        {
            get { return m_undo.Count; }
        }

        protected void SetProperty<P>(PropertyInfo<P> property, P value)
        {
            if (Equals(GetProperty(property), value))
                return;
            LoadProperty(property, value);
            IsDirty = true;
            OnPropertyChanged(property.Name);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler == null)
                return;
            handler(this, new PropertyChangedEventArgs(propertyName));
            // Windows Forms data binding refreshes every bound control on an empty name, so
            // properties that depend on the changed one are shown at once.
            if (ApplicationContext.PropertyChangedMode == ApplicationContext.PropertyChangedModes.Windows)
                handler(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>The broken rule of a property, or null when it is valid.</summary>
        protected virtual string GetBrokenRule(string propertyName)
        {
            return null;
        }

        protected void MarkNew()
        {
            IsNew = true;
            IsDirty = true;
        }

        protected void MarkOld()
        {
            IsNew = false;
            IsDirty = false;
        }

        public void BeginEdit()
        {
            m_undo.Push(Tuple.Create(new Dictionary<string, object>(Fields), IsDirty));
        }

        public void ApplyEdit()
        {
            if (m_undo.Count > 0)
                m_undo.Pop();
        }

        public void CancelEdit()
        {
            if (m_undo.Count == 0)
                return;
            var saved = m_undo.Pop();
            Fields = saved.Item1;
            IsDirty = saved.Item2;
            OnPropertyChanged(string.Empty);
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return GetBrokenRule(columnName) ?? string.Empty; }
        }

        string IDataErrorInfo.Error
        {
            get { return string.Join(Environment.NewLine, Fields.Keys.Select(GetBrokenRule).Where(r => r != null)); }
        }
    }
}
