// Stand-in for the Revit host: the architectural element classes that RevitOP collects.
namespace Autodesk.Revit.DB.Architecture
{
    public class Railing : Element
    {
        public Railing(Document document, string name, Category category) : base(document, name, category)
        {
        }
    }

    public class Stairs : Element
    {
        public Stairs(Document document, string name, Category category) : base(document, name, category)
        {
        }
    }
}
