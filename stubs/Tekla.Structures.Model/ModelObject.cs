// Stands in for the Tekla Structures API's model object and its enumerator (host program's API, not rebuilt).
// An object belongs to the model once Insert has put it there; Select reads it back by Identifier.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class ModelObject
    {
        public enum ModelObjectEnum
        {
            UNKNOWN,
            BEAM,
            POLYBEAM,
            CONTOURPLATE,
            BENT_PLATE,
            BOLT_ARRAY,
            WELD,
            REBARGROUP,
            SINGLEREBAR,
            CONNECTION,
        }

        /// <summary>The object's local coordinate system; a test sets it for objects whose
        /// system the program would compute (bolt groups, rebars, plates).</summary>
        public CoordinateSystem CoordinateSystem { get; set; } = new CoordinateSystem();

        public virtual CoordinateSystem GetCoordinateSystem() => CoordinateSystem;

        internal virtual ModelObjectEnum Kind => ModelObjectEnum.UNKNOWN;

        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Identifier Identifier { get; set; } = new Identifier();

        /// <summary>Children of this object in the model (bolts, welds, cuts, rebars of a part ...).</summary>
        internal List<ModelObject> Children { get; } = new List<ModelObject>();

        /// <summary>The solid of the object; the program computes it from the geometry, here a test sets it.</summary>
        public Solid Solid { get; set; }

        public Solid GetSolid() => Solid ?? new Solid();

        public Solid GetSolid(Solid.SolidCreationTypeEnum solidCreationType) => GetSolid();

        public virtual bool Insert() => Model.Add(this);

        public virtual bool Select() => Model.Contains(this) || Identifier.IsValid() && new Model().SelectModelObject(Identifier) != null;

        public virtual bool Modify() => Model.Contains(this);

        public virtual bool Delete() => Model.Remove(this);

        public ModelObjectEnumerator GetChildren() => new ModelObjectEnumerator(Children);

        /// <summary>Sets a report or user property (a test fills these; the program computes its own).</summary>
        public void SetProperty(string name, object value) => properties[name] = value;

        public bool GetReportProperty(string name, ref double value) => Get(name, ref value);

        public bool GetReportProperty(string name, ref int value) => Get(name, ref value);

        public bool GetReportProperty(string name, ref string value) => Get(name, ref value);

        public bool GetUserProperty(string name, ref double value) => Get(name, ref value);

        public bool GetUserProperty(string name, ref int value) => Get(name, ref value);

        public bool GetUserProperty(string name, ref string value) => Get(name, ref value);

        public bool SetUserProperty(string name, double value) => Set(name, value);

        public bool SetUserProperty(string name, int value) => Set(name, value);

        public bool SetUserProperty(string name, string value) => Set(name, value);

        public bool GetDoubleReportProperties(ArrayList names, ref Hashtable values) => GetAll<double>(names, values);

        public bool GetIntegerReportProperties(ArrayList names, ref Hashtable values) => GetAll<int>(names, values);

        public bool GetStringReportProperties(ArrayList names, ref Hashtable values) => GetAll<string>(names, values);

        private bool Set(string name, object value)
        {
            properties[name] = value;
            return true;
        }

        private bool Get<T>(string name, ref T value)
        {
            if (properties.TryGetValue(name, out object v) && v is T t)
            {
                value = t;
                return true;
            }

            return false;
        }

        private bool GetAll<T>(ArrayList names, Hashtable values)
        {
            bool all = true;
            foreach (object n in names)
            {
                string name = n as string;
                if (name != null && properties.TryGetValue(name, out object v) && v is T)
                {
                    values[name] = v;
                }
                else
                {
                    all = false;
                }
            }

            return all;
        }
    }

    public class ModelObjectEnumerator : IEnumerator
    {
        private readonly List<ModelObject> items;
        private int index = -1;

        public ModelObjectEnumerator()
            : this(Enumerable.Empty<ModelObject>())
        {
        }

        public ModelObjectEnumerator(IEnumerable<ModelObject> items)
        {
            this.items = items.ToList();
        }

        public ModelObject Current => index >= 0 && index < items.Count ? items[index] : null;

        object IEnumerator.Current => Current;

        public int GetSize() => items.Count;

        public bool MoveNext() => ++index < items.Count;

        public void Reset() => index = -1;

        public IEnumerator GetEnumerator() => this;
    }
}
