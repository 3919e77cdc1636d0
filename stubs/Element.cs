// Stand-in for the Revit host: elements, their categories and the element classes that RevitOP names.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A category, known by its name and, where RevitOP names it, by its built-in category.
    /// </summary>
    public class Category
    {
        public Category(string name, BuiltInCategory builtInCategory = BuiltInCategory.INVALID)
        {
            Name = name;
            BuiltInCategory = builtInCategory;
        }

        public string Name { get; }

        public BuiltInCategory BuiltInCategory { get; }
    }

    /// <summary>
    /// Anything in a document; it joins the document when made.
    /// </summary>
    public class Element
    {
        public Element(Document document, string name, Category category)
        {
            Document = document;
            Name = name;
            Category = category;
            Id = document.Add(this);
        }

        public ElementId Id { get; }

        public Document Document { get; }

        public string Name { get; set; }

        public Category Category { get; }

        public List<Parameter> Parameters { get; } = new List<Parameter>();

        /// <summary>
        /// The element's type, or null for none.
        /// </summary>
        public ElementType Type { get; set; }

        /// <summary>
        /// Its solids and geometry instances.
        /// </summary>
        public List<GeometryObject> GeometryObjects { get; } = new List<GeometryObject>();

        /// <summary>
        /// The id of its type, or an id that finds nothing.
        /// </summary>
        public ElementId GetTypeId()
        {
            return Type != null ? Type.Id : new ElementId(-1);
        }

        public GeometryElement get_Geometry(Options options)
        {
            return new GeometryElement(GeometryObjects);
        }

        /// <summary>
        /// The box around all its solids, or null when it has none.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            List<Solid> solids = GetAllSolids().ToList();
            if (solids.Count == 0)
            {
                return null;
            }

            return new BoundingBoxXYZ
            {
                Min = new XYZ(solids.Min(s => s.Min.X), solids.Min(s => s.Min.Y), solids.Min(s => s.Min.Z)),
                Max = new XYZ(solids.Max(s => s.Max.X), solids.Max(s => s.Max.Y), solids.Max(s => s.Max.Z))
            };
        }

        /// <summary>
        /// Its solids, those inside its geometry instances included.
        /// </summary>
        internal IEnumerable<Solid> GetAllSolids()
        {
            foreach (GeometryObject geo in GeometryObjects)
            {
                if (geo is Solid)
                {
                    yield return (Solid)geo;
                }
                else if (geo is GeometryInstance)
                {
                    foreach (Solid solid in ((GeometryInstance)geo).GetInstanceGeometry().OfType<Solid>())
                    {
                        yield return solid;
                    }
                }
            }
        }
    }

    public class ElementType : Element
    {
        public ElementType(Document document, string name, Category category) : base(document, name, category)
        {
        }
    }

    public class FamilyInstance : Element
    {
        public FamilyInstance(Document document, string name, Category category) : base(document, name, category)
        {
        }
    }

    /// <summary>
    /// An element that hosts others, such as a wall or a floor.
    /// </summary>
    public class HostObject : Element
    {
        public HostObject(Document document, string name, Category category) : base(document, name, category)
        {
        }
    }

    public class Level : Element
    {
        public Level(Document document, string name, double elevation) : base(document, name, null)
        {
            Elevation = elevation;
        }

        public double Elevation { get; }
    }

    /// <summary>
    /// An element that bounds a part of a level.
    /// </summary>
    public class SpatialElement : Element
    {
        public SpatialElement(Document document, string name, Category category, Level level, double area) : base(document, name, category)
        {
            Level = level;
            Area = area;
        }

        public Level Level { get; }

        /// <summary>
        /// In square feet.
        /// </summary>
        public double Area { get; }
    }

    public class Area : SpatialElement
    {
        public Area(Document document, Level level, double area) : base(document, "Area", new Category("Areas", BuiltInCategory.OST_Areas), level, area)
        {
        }
    }

    /// <summary>
    /// A view; it shows the elements whose ids it lists.
    /// </summary>
    public class View : Element
    {
        public View(Document document, string name) : base(document, name, new Category("Views", BuiltInCategory.OST_Views))
        {
        }

        public List<ElementId> ShownElementIds { get; } = new List<ElementId>();
    }

    /// <summary>
    /// A placed link to another model.
    /// </summary>
    public class RevitLinkInstance : Element
    {
        private readonly Document linkDocument;

        /// <param name="linkDocument">The linked model, or null while the link is unloaded.</param>
        public RevitLinkInstance(Document document, string name, Document linkDocument) : base(document, name, null)
        {
            this.linkDocument = linkDocument;
        }

        public Document GetLinkDocument()
        {
            return linkDocument;
        }
    }
}
