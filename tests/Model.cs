using Autodesk.Revit.DB;

namespace RevitOP.Tests
{
    /// <summary>
    /// Small pieces for building test models in the Revit stand-in.
    /// </summary>
    static class Model
    {
        public static Solid Box(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return new Solid(new XYZ(x0, y0, z0), new XYZ(x1, y1, z1));
        }

        /// <summary>
        /// Adds a text parameter to the element and gives the element back.
        /// </summary>
        public static T WithText<T>(this T el, string name, string value, BuiltInParameterGroup group = BuiltInParameterGroup.PG_IDENTITY_DATA) where T : Element
        {
            Parameter p = new Parameter(name, group, StorageType.String);
            p.Set(value);
            el.Parameters.Add(p);
            return el;
        }

        /// <summary>
        /// Adds a solid to the element and gives the element back.
        /// </summary>
        public static T WithBox<T>(this T el, double x0, double y0, double z0, double x1, double y1, double z1) where T : Element
        {
            el.GeometryObjects.Add(Box(x0, y0, z0, x1, y1, z1));
            return el;
        }
    }
}
