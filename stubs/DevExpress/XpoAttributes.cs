// Stand-in for DevExpress XPO's mapping attributes (DevExpress.Xpo), AutoCreateOption (DevExpress.Xpo.DB)
// and the DevExpress.Data.Filtering namespace, which the add-in only imports.
using System;

namespace DevExpress.Xpo
{
    /// <summary>Table name on a class, column name on a property.</summary>
    public class PersistentAttribute : Attribute
    {
        public PersistentAttribute(string mapTo)
        {
            MapTo = mapTo;
        }

        public string MapTo { get; }
    }

    public class KeyAttribute : Attribute
    {
        public KeyAttribute()
        {
        }

        public KeyAttribute(bool autoGenerate)
        {
            AutoGenerate = autoGenerate;
        }

        public bool AutoGenerate { get; }
    }

    /// <summary>String column length; Unlimited gives a text column.</summary>
    public class SizeAttribute : Attribute
    {
        public const int Unlimited = -1;

        public SizeAttribute(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }

    public class IndexedAttribute : Attribute
    {
        public bool Unique { get; set; }
    }

    public class AssociationAttribute : Attribute
    {
        public AssociationAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>The collection's objects are saved with their owner.</summary>
    public class AggregatedAttribute : Attribute
    {
    }

    public class NonPersistentAttribute : Attribute
    {
    }

    public class DisplayNameAttribute : Attribute
    {
        public DisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
    }
}

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption
    {
        None,
        DatabaseAndSchema
    }
}

namespace DevExpress.Data.Filtering
{
    // The add-in imports this namespace but uses none of its types; a namespace only exists in a
    // referenced assembly through a type, hence this empty one.
    internal static class NamespaceMarker
    {
    }
}
