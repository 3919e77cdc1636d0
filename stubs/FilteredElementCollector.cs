// Stand-in for the Revit host: the element collector and the filters that RevitOP uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    /// <summary>
    /// Passes instances of the class or of a subclass.
    /// </summary>
    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;

        public ElementClassFilter(Type type)
        {
            this.type = type;
        }

        internal override bool Passes(Element element)
        {
            return type.IsInstanceOfType(element);
        }
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly BuiltInCategory category;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            this.category = category;
        }

        internal override bool Passes(Element element)
        {
            return element.Category != null && element.Category.BuiltInCategory == category;
        }
    }

    /// <summary>
    /// Passes what any one of its filters passes.
    /// </summary>
    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;

        public LogicalOrFilter(IList<ElementFilter> filters)
        {
            this.filters = filters.ToList();
        }

        internal override bool Passes(Element element)
        {
            return filters.Any(f => f.Passes(element));
        }
    }

    /// <summary>
    /// Passes elements one of whose solids shares volume with one of the given element's.
    /// </summary>
    public class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element element;
        private readonly bool inverted;

        public ElementIntersectsElementFilter(Element element, bool inverted)
        {
            this.element = element;
            this.inverted = inverted;
        }

        internal override bool Passes(Element candidate)
        {
            bool intersects = candidate.GetAllSolids().Any(s => element.GetAllSolids().Any(s.Intersects));
            return intersects != inverted;
        }
    }

    /// <summary>
    /// Passes elements one of whose solids shares volume with the given solid.
    /// </summary>
    public class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly Solid solid;

        public ElementIntersectsSolidFilter(Solid solid)
        {
            this.solid = solid;
        }

        internal override bool Passes(Element candidate)
        {
            return candidate.GetAllSolids().Any(solid.Intersects);
        }
    }

    /// <summary>
    /// Collects a document's elements, or those a view shows; its filters add up.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document document;
        private readonly View view;
        private readonly List<Func<Element, bool>> filters = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document)
        {
            this.document = document;
        }

        public FilteredElementCollector(Document document, ElementId viewId)
        {
            this.document = document;
            // An id that finds no element leaves view null, so this collector covers the whole
            // document; Revit throws for an id that is not a view.
            view = (View)document.GetElement(viewId);
        }

        public FilteredElementCollector OfClass(Type type)
        {
            return WherePasses(new ElementClassFilter(type));
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            return WherePasses(new ElementCategoryFilter(category));
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            filters.Add(filter.Passes);
            return this;
        }

        public FilteredElementCollector Excluding(ICollection<ElementId> ids)
        {
            List<int> values = ids.Select(id => id.IntegerValue).ToList();
            filters.Add(el => !values.Contains(el.Id.IntegerValue));
            return this;
        }

        public IList<Element> ToElements()
        {
            // With no filter added this returns every element, whereas Revit throws when a
            // collector with no filter is iterated.
            return document.Elements
                .Where(el => view == null || view.ShownElementIds.Any(id => id.IntegerValue == el.Id.IntegerValue))
                .Where(el => filters.All(f => f(el)))
                .ToList();
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return ToElements().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
