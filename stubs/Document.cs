// Stand-in for the Revit host: a document holding the elements of one model.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Identifies an element within its document.
    /// </summary>
    public class ElementId
    {
        public ElementId(int integerValue)
        {
            IntegerValue = integerValue;
        }

        public int IntegerValue { get; }
    }

    /// <summary>
    /// A model: its elements, in the order they were made, and the view that is open.
    /// </summary>
    public class Document
    {
        internal List<Element> Elements { get; } = new List<Element>();

        public View ActiveView { get; set; }

        /// <summary>
        /// The element with this id, or null for none.
        /// </summary>
        public Element GetElement(ElementId id)
        {
            if (id == null)
            {
                return null;
            }

            return Elements.Find(el => el.Id.IntegerValue == id.IntegerValue);
        }

        /// <summary>
        /// Takes a new element in and gives it a unique id.
        /// </summary>
        internal ElementId Add(Element element)
        {
            Elements.Add(element);
            return new ElementId(Elements.Count);
        }
    }
}
