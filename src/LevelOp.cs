/*
 * Finds the level an element stands on by comparing the bottom of its bounding box with the level
 * elevations. The levels of the current document are kept in StructLevels and reused across calls.
 */
using Autodesk.Revit.DB;

namespace RevitOP
{
    public class LevelOp
    {
        /// <summary>
        /// Cached from the element's document, and read again when an element of another
        /// document comes.
        /// </summary>
        public static Level[] StructLevels = null;

        public static string GetLevelName(Element el)
        {
            if(el==null)
            {
                return null;
            }

            try
            {
                // The cache is reloaded when it is empty or when the element comes from another
                // document, judged by the first cached level's document.
                if(StructLevels==null || StructLevels.Length==0 || !el.Document.Equals(StructLevels[0].Document))
                {
                    StructLevels = Collector.GetLevels(el.Document);
                    if(StructLevels==null || StructLevels.Length==0)
                    {
                        return null;
                    }
                }

                // The bounding box is taken in the active view; an element without one gets null.
                BoundingBoxXYZ bound = el.get_BoundingBox(el.Document.ActiveView);
                if (bound != null)
                {
                    // Levels are in ascending elevation, and the element belongs to level j when
                    // Min.Z lies in [elevation j, elevation j+1); the top level has no upper
                    // bound. With levels at 0, 12 and 24 ft, Min.Z 12 gives the second level, 30
                    // gives the third, and -1 gives null.
                    for (int j = 0; j < StructLevels.Length; j++)
                    {
                        if(j< StructLevels.Length-1)
                        {
                            if (bound.Min.Z >= StructLevels[j].Elevation
                             && bound.Min.Z < StructLevels[j+1].Elevation)
                            {
                                return StructLevels[j].Name;
                            }
                        }
                        else
                        {
                            if (bound.Min.Z >= StructLevels[j].Elevation)
                            {
                                return StructLevels[j].Name;
                            }
                        }
                    }
                }

                return null;
            }
            catch
            {
                throw;
            }
        }
    }
}
