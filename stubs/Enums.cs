// Stand-in for the Revit host: the enumerations that RevitOP names, with only the members it uses.
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Built-in categories; INVALID marks a category that RevitOP does not name.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Areas,
        OST_Mass,
        OST_Windows,
        OST_Doors,
        OST_Views
    }

    /// <summary>
    /// Groups that parameters are shown under.
    /// </summary>
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_IDENTITY_DATA
    }

    /// <summary>
    /// How a parameter stores its value.
    /// </summary>
    public enum StorageType
    {
        Integer,
        Double,
        String,
        ElementId
    }

    /// <summary>
    /// Detail level of the geometry asked for.
    /// </summary>
    public enum ViewDetailLevel
    {
        Fine
    }
}
