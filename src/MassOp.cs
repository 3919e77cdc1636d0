/*
 * Selects placed masses by exact name and measures a mass's footprint in square metres from its
 * downward-facing faces. GetMasses filters Collector.GetAllMass, and GetMassBottomArea combines
 * Geometry.GetSolid with Geometry.GetBottomFace.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace RevitOP
{
    public class MassOp
    {
        public static List<Element> GetMasses(Document doc, string massName)
        {
            // Unlike AreaOp, bad input and a document without masses return null, while masses
            // that exist but don't match return an empty list.
            if(doc==null)
            {
                return null;
            }

            if(string.IsNullOrEmpty(massName))
            {
                return null;
            }

            try
            {
                List<Element> masses = new List<Element>();

                Element[] _Masses = Collector.GetAllMass(doc);
                if(_Masses==null || _Masses.Length==0)
                {
                    return null;
                }

                foreach (Element mass in _Masses)
                {
                    // Names must match exactly and case-sensitively, unlike AreaOp's substring
                    // test.
                    if(mass.Name== massName)
                    {
                        masses.Add(mass);
                    }
                }

                return masses;
            }
            catch
            {
                throw;
            }
        }

        public static double GetMassBottomArea(Element mass)
        {
            if (mass == null)
            {
                return 0.0;
            }

            try
            {
                List<Solid> solids = Geometry.GetSolid(mass);
                if (solids == null || solids.Count == 0)
                {
                    return 0.0;
                }

                double area = 0.0;

                foreach(Solid solid in solids)
                {
                    List<Face> faces = Geometry.GetBottomFace(solid);
                    if (faces == null || faces.Count == 0)
                    {
                        continue;
                    }

                    foreach (Face fa in faces)
                    {
                        // Every downward face of every solid is added. For example, bottom faces
                        // of 40 ft² and 60 ft² give 100 ft², returned as 9.290304 m².
                        area += fa.Area;
                    }
                }

                return area * 0.09290304;
            }
            catch
            {
                throw;
            }
        }
    }

}
