// Stand-in for the Revit host: geometry, with a solid in its plainest form, an axis-aligned box.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public bool IsAlmostEqualTo(XYZ other)
        {
            const double tolerance = 1e-9;
            return Math.Abs(X - other.X) < tolerance && Math.Abs(Y - other.Y) < tolerance && Math.Abs(Z - other.Z) < tolerance;
        }
    }

    /// <summary>
    /// A point on a face.
    /// </summary>
    public class UV
    {
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }

        public XYZ Max { get; set; }
    }

    /// <summary>
    /// What geometry is asked for; every request here gets all of it.
    /// </summary>
    public class Options
    {
        public bool ComputeReferences { get; set; }

        public ViewDetailLevel DetailLevel { get; set; }
    }

    public abstract class GeometryObject
    {
    }

    public class GeometryElement : IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> objects;

        public GeometryElement(IEnumerable<GeometryObject> objects)
        {
            this.objects = new List<GeometryObject>(objects);
        }

        public IEnumerator<GeometryObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Geometry placed as a unit; it is given in model coordinates.
    /// </summary>
    public class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement geometry;

        public GeometryInstance(IEnumerable<GeometryObject> objects)
        {
            geometry = new GeometryElement(objects);
        }

        public GeometryElement GetInstanceGeometry()
        {
            return geometry;
        }
    }

    /// <summary>
    /// A planar face with its area and outward normal.
    /// </summary>
    public class Face
    {
        private readonly XYZ normal;

        internal Face(XYZ normal, double area)
        {
            this.normal = normal;
            Area = area;
        }

        public double Area { get; }

        /// <summary>
        /// The face is planar, so its normal is the same at every point.
        /// </summary>
        public XYZ ComputeNormal(UV point)
        {
            return normal;
        }
    }

    public class FaceArray : IEnumerable<Face>
    {
        private readonly List<Face> faces;

        internal FaceArray(List<Face> faces)
        {
            this.faces = faces;
        }

        public int Size
        {
            get { return faces.Count; }
        }

        public IEnumerator<Face> GetEnumerator()
        {
            return faces.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// An axis-aligned box between two corners, with six faces whose normals point out of it.
    /// </summary>
    public class Solid : GeometryObject
    {
        public Solid(XYZ min, XYZ max)
        {
            Min = min;
            Max = max;
            double dx = max.X - min.X, dy = max.Y - min.Y, dz = max.Z - min.Z;
            Faces = new FaceArray(new List<Face>
            {
                new Face(new XYZ(0, 0, -1), dx * dy),
                new Face(new XYZ(0, 0, 1), dx * dy),
                new Face(new XYZ(-1, 0, 0), dy * dz),
                new Face(new XYZ(1, 0, 0), dy * dz),
                new Face(new XYZ(0, -1, 0), dx * dz),
                new Face(new XYZ(0, 1, 0), dx * dz)
            });
        }

        internal XYZ Min { get; }

        internal XYZ Max { get; }

        public FaceArray Faces { get; }

        /// <summary>
        /// True when the two boxes share volume; faces that only touch do not.
        /// </summary>
        internal bool Intersects(Solid other)
        {
            const double tolerance = 1e-9;
            return Math.Min(Max.X, other.Max.X) - Math.Max(Min.X, other.Min.X) > tolerance
                && Math.Min(Max.Y, other.Max.Y) - Math.Max(Min.Y, other.Min.Y) > tolerance
                && Math.Min(Max.Z, other.Max.Z) - Math.Max(Min.Z, other.Min.Z) > tolerance;
        }
    }
}
