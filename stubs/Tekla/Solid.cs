// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Solids as faces, loops and vertices.
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

namespace Tekla.Structures.Model
{
    /// <summary>A solid given by its faces.</summary>
    public class Solid
    {
        private readonly List<Face> faces = new List<Face>();

        internal Solid()
        {
        }

        public FaceEnumerator GetFaceEnumerator()
        {
            return new FaceEnumerator(faces);
        }

        /// <summary>
        /// Adds a prism: each loop's 2D point (a, b) sits at origin + a*u + b*v, the prism runs
        /// along <paramref name="along"/>. The first loop is the outline, the others are holes.
        /// Faces: the start cap, the end cap (each with all loops), then one side per loop edge.
        /// </summary>
        internal void AddPrism(Point origin, Vector along, Vector u, Vector v, List<List<double[]>> loops)
        {
            List<List<Point>> start = loops.Where(l => l.Count >= 3)
                .Select(l => l.Select(p => origin + p[0] * u + p[1] * v).ToList()).ToList();
            if (start.Count == 0) return;
            List<List<Point>> end = start.Select(l => l.Select(p => p + along).ToList()).ToList();
            faces.Add(new Face(start));
            faces.Add(new Face(end));
            for (int l = 0; l < start.Count; l++)
            {
                List<Point> a = start[l];
                List<Point> b = end[l];
                for (int i = 0; i < a.Count; i++)
                {
                    int j = (i + 1) % a.Count;
                    faces.Add(new Face(new List<List<Point>> { new List<Point> { a[i], a[j], b[j], b[i] } }));
                }
            }
        }
    }
}

namespace Tekla.Structures.Solid
{
    /// <summary>A planar face bounded by loops (the first is the outer one).</summary>
    public class Face
    {
        private readonly List<Loop> loops;

        internal Face(List<List<Point>> loops)
        {
            this.loops = loops.Select(l => new Loop(l)).ToList();
        }

        public LoopEnumerator GetLoopEnumerator()
        {
            return new LoopEnumerator(loops);
        }
    }

    public class Loop
    {
        private readonly List<Point> vertices;

        internal Loop(List<Point> vertices)
        {
            this.vertices = vertices;
        }

        public VertexEnumerator GetVertexEnumerator()
        {
            return new VertexEnumerator(vertices);
        }
    }

    public class FaceEnumerator
    {
        private readonly ListWalker<Face> walker;

        internal FaceEnumerator(List<Face> faces)
        {
            walker = new ListWalker<Face>(faces);
        }

        public Face Current
        {
            get { return walker.Current; }
        }

        public bool MoveNext()
        {
            return walker.MoveNext();
        }
    }

    public class LoopEnumerator
    {
        private readonly ListWalker<Loop> walker;

        internal LoopEnumerator(List<Loop> loops)
        {
            walker = new ListWalker<Loop>(loops);
        }

        public Loop Current
        {
            get { return walker.Current; }
        }

        public bool MoveNext()
        {
            return walker.MoveNext();
        }
    }

    /// <summary>Walks a loop's vertices; each is a new Point.</summary>
    public class VertexEnumerator
    {
        private readonly ListWalker<Point> walker;

        internal VertexEnumerator(List<Point> vertices)
        {
            walker = new ListWalker<Point>(vertices.Select(p => new Point(p.X, p.Y, p.Z)));
        }

        public Point Current
        {
            get { return walker.Current; }
        }

        public bool MoveNext()
        {
            return walker.MoveNext();
        }
    }
}
