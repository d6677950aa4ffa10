// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. The model connection, model objects, their enumerator and the two selectors.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tekla.Structures.Filtering;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Tekla.Structures
{
    public static class TeklaStructuresInfo
    {
        /// <summary>The version stored in the model file; empty when no model is open.</summary>
        public static string GetCurrentProgramVersion()
        {
            ModelData data = ModelStore.Current;
            return data == null ? "" : data.Version;
        }
    }

    /// <summary>A walk over a copy of a list; Current is null outside it.</summary>
    internal sealed class ListWalker<T> where T : class
    {
        private readonly List<T> items;
        private int index = -1;

        internal ListWalker(IEnumerable<T> items)
        {
            this.items = items.ToList();
        }

        internal int Count
        {
            get { return items.Count; }
        }

        internal T Current
        {
            get { return index >= 0 && index < items.Count ? items[index] : null; }
        }

        internal bool MoveNext()
        {
            if (index < items.Count) index++;
            return index < items.Count;
        }
    }

    /// <summary>Object kinds a type filter compares with; the model's parts have PART.</summary>
    public enum TeklaStructuresDatabaseTypeEnum
    {
        PART = 1
    }
}

namespace Tekla.Structures.Model
{
    /// <summary>
    /// The open model: the XML file named by the TEKLA_MODEL environment variable, as loaded
    /// when this object is made (see ModelStore).
    /// </summary>
    public class Model
    {
        private readonly ModelData data;

        public Model()
        {
            data = ModelStore.Current;
        }

        /// <summary>False when TEKLA_MODEL is unset or its file can't be read.</summary>
        public bool GetConnectionStatus()
        {
            return data != null;
        }

        public ModelObjectFilterSelector GetModelObjectSelector()
        {
            return new ModelObjectFilterSelector(data);
        }
    }

    /// <summary>
    /// The model's selector by filter. It is not named ModelObjectSelector: the program's files
    /// import both Tekla.Structures.Model and Tekla.Structures.Model.UI and write
    /// "new ModelObjectSelector()" meaning the UI one, which a second public type of that name
    /// would make ambiguous.
    /// </summary>
    public class ModelObjectFilterSelector
    {
        private readonly ModelData data;

        internal ModelObjectFilterSelector(ModelData data)
        {
            this.data = data;
        }

        /// <summary>The model's objects (not boolean cutting parts) that pass every item.</summary>
        public ModelObjectEnumerator GetObjectsByFilter(BinaryFilterExpressionCollection filter)
        {
            if (data == null || filter == null) return new ModelObjectEnumerator(new ModelObject[0]);
            return new ModelObjectEnumerator(data.Objects.Where(filter.Matches));
        }
    }

    /// <summary>Walks a fixed list of model objects; Current is null before the first MoveNext.</summary>
    public class ModelObjectEnumerator
    {
        private readonly ListWalker<ModelObject> walker;

        internal ModelObjectEnumerator(IEnumerable<ModelObject> objects)
        {
            walker = new ListWalker<ModelObject>(objects);
        }

        public ModelObject Current
        {
            get { return walker.Current; }
        }

        public bool MoveNext()
        {
            return walker.MoveNext();
        }

        public int GetSize()
        {
            return walker.Count;
        }
    }

    /// <summary>Anything in the model: parts, booleans, bolts, welds, assemblies, components.</summary>
    public abstract class ModelObject
    {
        /// <summary>The id given in the model file (may be empty for nested objects).</summary>
        internal string Id = "";
        /// <summary>The loaded model this object belongs to.</summary>
        internal ModelData Owner;
        /// <summary>Report properties from the model file's Report elements, as text.</summary>
        internal readonly Dictionary<string, string> Report = new Dictionary<string, string>();

        internal ModelObject()
        {
        }

        /// <summary>The world system unless the kind of object says otherwise.</summary>
        public virtual CoordinateSystem GetCoordinateSystem()
        {
            return new CoordinateSystem();
        }

        /// <summary>A new list each call; only components have children.</summary>
        public virtual ArrayList GetChildren()
        {
            return new ArrayList();
        }

        /// <summary>False, leaving the value as it was, when the object has no such property.</summary>
        public bool GetReportProperty(string name, ref string value)
        {
            string text;
            if (name == null || !Report.TryGetValue(name, out text)) return false;
            value = text;
            return true;
        }

        /// <summary>False, leaving the value, when missing or not a whole number.</summary>
        public bool GetReportProperty(string name, ref int value)
        {
            string text;
            int number;
            if (name == null || !Report.TryGetValue(name, out text)) return false;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return false;
            value = number;
            return true;
        }

        /// <summary>False, leaving the value, when missing or not a number.</summary>
        public bool GetReportProperty(string name, ref double value)
        {
            string text;
            double number;
            if (name == null || !Report.TryGetValue(name, out text)) return false;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return false;
            value = number;
            return true;
        }
    }
}

namespace Tekla.Structures.Model.UI
{
    /// <summary>The user's selection in the model view, kept in memory per loaded model.</summary>
    public class ModelObjectSelector
    {
        /// <summary>The current selection: at first the model file's Selection element.</summary>
        public ModelObjectEnumerator GetSelectedObjects()
        {
            ModelData data = ModelStore.Current;
            return new ModelObjectEnumerator(data == null ? new List<ModelObject>() : data.Selection);
        }

        /// <summary>Replaces the selection with the model objects in the list.</summary>
        public bool Select(ArrayList objects)
        {
            ModelData data = ModelStore.Current;
            if (data == null) return false;
            data.Selection = objects == null ? new List<ModelObject>() : objects.OfType<ModelObject>().ToList();
            return true;
        }
    }
}

namespace Tekla.Structures.Model.Operations
{
    /// <summary>
    /// The program imports this namespace but calls nothing in it; the class only makes the
    /// namespace exist.
    /// </summary>
    public static class Operation
    {
    }
}
