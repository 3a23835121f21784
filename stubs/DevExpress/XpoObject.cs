// Stand-in for DevExpress XPO's XPLiteObject and XPCollection<T> (DevExpress.Xpo): property values kept
// in the object, stored and read by its Session.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DevExpress.Xpo
{
    public class XPLiteObject
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal readonly Dictionary<string, IXpoCollection> Collections = new Dictionary<string, IXpoCollection>();
        internal bool IsNew = true;

        public XPLiteObject(Session session)
        {
            Session = session;
        }

        internal Session Session { get; }

        /// <summary>INSERT or UPDATE by key; a [Key(true)] Guid is made here; aggregated collections follow.</summary>
        public void Save()
        {
            OnSaving();
            Session.Save(this);
        }

        /// <summary>Reads this object's row again.</summary>
        public void Reload()
        {
            Session.Reload(this);
        }

        protected virtual void OnSaving()
        {
        }

        protected T GetPropertyValue<T>(string propertyName)
        {
            return Values.TryGetValue(propertyName, out object value) && value != null ? (T)value : default(T);
        }

        protected void SetPropertyValue(string propertyName, object newValue)
        {
            Values[propertyName] = newValue;
        }

        /// <summary>
        /// The [Association] collection: the objects of T whose reference of the same association points
        /// at this object (loaded once; empty for a new object).
        /// </summary>
        protected XPCollection<T> GetCollection<T>(string propertyName) where T : XPLiteObject
        {
            if (!Collections.TryGetValue(propertyName, out IXpoCollection collection))
            {
                string association = GetType().GetProperty(propertyName).GetCustomAttribute<AssociationAttribute>()?.Name;
                XpoMember reference = Session.Info(typeof(T)).Members.First(m => m.IsReference && m.Type.IsAssignableFrom(GetType())
                    && (association == null || m.Property.GetCustomAttribute<AssociationAttribute>()?.Name == association));
                var items = new XPCollection<T>(this, reference.Name);
                if (!IsNew)
                {
                    foreach (T child in Session.Load(typeof(T), reference.Column, this))
                    {
                        items.Add(child);
                    }
                }
                Collections[propertyName] = collection = items;
            }
            return (XPCollection<T>)collection;
        }
    }

    internal interface IXpoCollection
    {
        /// <summary>The members, and the ones removed (their reference now empty).</summary>
        IEnumerable<XPLiteObject> ToSave();
    }

    /// <summary>
    /// One end of an association, bindable to an editable grid: adding an object points its reference at
    /// the owner, removing one clears it; a row added in a grid is a new object of the owner's session.
    /// </summary>
    public class XPCollection<T> : BindingList<T>, IXpoCollection where T : XPLiteObject
    {
        private readonly XPLiteObject owner;
        private readonly string reference;
        private readonly List<T> removed = new List<T>();

        internal XPCollection(XPLiteObject owner, string reference)
        {
            this.owner = owner;
            this.reference = reference;
            AllowNew = true;
            AddingNew += (sender, e) => e.NewObject = Activator.CreateInstance(typeof(T), owner.Session);
        }

        protected override void InsertItem(int index, T item)
        {
            item.Values[reference] = owner;
            removed.Remove(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            item.Values[reference] = null;
            removed.Add(item);
            base.RemoveItem(index);
        }

        IEnumerable<XPLiteObject> IXpoCollection.ToSave()
        {
            return this.Concat(removed.Where(r => !r.IsNew)).ToList();
        }
    }
}
