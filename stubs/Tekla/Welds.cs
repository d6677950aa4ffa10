// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Welds and their geometry.
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Model.Welding;

namespace Tekla.Structures.Model
{
    /// <summary>A weld joining a secondary object to a main object.</summary>
    public abstract class BaseWeld : ModelObject
    {
        internal readonly List<Polygon> Polygons = new List<Polygon>();

        internal BaseWeld()
        {
        }

        public ModelObject MainObject { get; internal set; }
        public ModelObject SecondaryObject { get; internal set; }

        /// <summary>One WeldGeometry holding the weld's polygons from the model file (none if it has none).</summary>
        public ArrayList GetWeldGeometries()
        {
            ArrayList geometries = new ArrayList();
            if (Polygons.Count > 0)
                geometries.Add(new WeldGeometry { Polygons = new ArrayList(Polygons) });
            return geometries;
        }
    }

    public class Weld : BaseWeld
    {
    }

    /// <summary>A closed polygon of points.</summary>
    public class Polygon
    {
        /// <summary>Point objects, in order.</summary>
        public ArrayList Points { get; internal set; } = new ArrayList();
    }
}

namespace Tekla.Structures.Model.Welding
{
    public class WeldGeometry
    {
        /// <summary>Polygon objects.</summary>
        public ArrayList Polygons { get; internal set; } = new ArrayList();
    }
}
