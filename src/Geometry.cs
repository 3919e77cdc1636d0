/*
 * Extracts solid geometry from elements and tests elements for spatial intersection. GetSolid
 * returns non-empty solids at fine detail, including those inside family geometry instances.
 * GetBottomFace, GetTopFace and GetMaxFaceIsflat classify a solid's faces by the normal at
 * parameter (0,0). GetCollisionEls(Element) runs one intersection query per extracted solid. The
 * other two collision methods use Revit's element-intersects-element filter in a document and
 * exclude the source element. Depending on the method, null input returns false, null or an empty
 * list.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace RevitOP
{
    /// <summary>
    /// 几何
    /// </summary>
    public class Geometry
    {
        /// <summary>
        /// 获取构件的实体
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        public static List<Solid> GetSolid(Element el)
        {
            if (el == null)
            {
                return null;
            }

            try
            {
                List<Solid> solids = new List<Solid>();
                var geoOpt = new Options();
                // ComputeReferences lets the returned faces carry references, and Fine detail
                // requests the most detailed representation of the element.
                geoOpt.ComputeReferences = true;
                geoOpt.DetailLevel = ViewDetailLevel.Fine;

                GeometryElement geos = el.get_Geometry(geoOpt);
                foreach (GeometryObject geo in geos)
                {
                    if (geo is Solid)
                    {
                        Solid _Solid = geo as Solid;
                        // Revit can return solids with no faces. These are dropped, so every
                        // returned solid has at least one face.
                        if (_Solid != null && _Solid.Faces.Size > 0)
                        {
                            solids.Add(_Solid);
                        }
                    }
                    else if (geo is GeometryInstance)
                    {
                        GeometryInstance geoInst = geo as GeometryInstance;
                        // GetInstanceGeometry returns the instance's geometry in model
                        // coordinates, so solids from families and top-level solids share one
                        // coordinate system. Only this one nesting level is searched: a
                        // GeometryInstance inside it is not a Solid and is passed over.
                        GeometryElement geoInsts = geoInst.GetInstanceGeometry();

                        foreach (GeometryObject geoInstGeo in geoInsts)
                        {
                            Solid _Solid = geoInstGeo as Solid;
                            if (_Solid != null && _Solid.Faces.Size > 0)
                            {
                                solids.Add(_Solid);
                            }
                        }
                    }
                }

                return solids;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 判断两个图元是否碰撞
        /// </summary>
        /// <param name="el1"></param>
        /// <param name="el2"></param>
        /// <returns></returns>
        public static bool IsCollision(Element el1, Element el2)
        {
            if (el1 == null || el2 == null)
            {
                return false;
            }

            try
            {
                // The search runs in el2's document against el1's geometry. false means the filter
                // is not inverted, so only intersecting elements pass.
                FilteredElementCollector collector = new FilteredElementCollector(el2.Document);

                ElementIntersectsElementFilter eleInterFilter = new ElementIntersectsElementFilter(el1, false);
                collector.WherePasses(eleInterFilter);

                //排除自身构件
                List<ElementId> ids = new List<ElementId>();
                ids.Add(el1.Id);
                // el1 is excluded, because an element always intersects itself.
                collector.Excluding(ids);

                foreach (Element el in collector)
                {
                    // The method returns true on the first intersecting element whose id equals
                    // el2's, and false if none does.
                    if (el.Id.IntegerValue == el2.Id.IntegerValue)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取碰撞构件
        /// </summary>
        /// <param name="el"></param>
        /// <param name="els"></param>
        /// <returns></returns>
        public static List<Element> GetCollisionEls(Element el, List<Element> els)
        {
            // A null argument returns null, while an empty els list returns an empty list.
            if (el == null || els == null)
            {
                return null;
            }

            try
            {
                List<Element> collidEls = new List<Element>();
                if (el != null && els != null && els.Count > 0)
                {
                    // The query runs in the document of els[0], and candidates are matched to els
                    // by integer id only.
                    FilteredElementCollector collector = new FilteredElementCollector(els[0].Document);

                    ElementIntersectsElementFilter eleInterFilter = new ElementIntersectsElementFilter(el, false);
                    collector.WherePasses(eleInterFilter);

                    //排除自身构件
                    List<ElementId> ids = new List<ElementId>();
                    ids.Add(el.Id);
                    collector.Excluding(ids);           

                    foreach (Element _El in collector)
                    {
                        foreach (Element el2 in els)
                        {
                            // Each entry in els with the same id adds the intersecting element, so
                            // a repeated entry in els gives a repeated result.
                            if (_El.Id.IntegerValue == el2.Id.IntegerValue)
                            {
                                collidEls.Add(_El);
                            }
                        }
                    }       
                }
                return collidEls;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取实体的底部面
        /// </summary>
        /// <param name="solid"></param>
        /// <returns></returns>
        public static List<Face> GetBottomFace(Solid solid)
        {
            // Keeps the faces whose normal at UV (0,0) points down (-Z).
            if (solid == null)
            {
                return null;
            }

            try
            {
                List<Face> faces = new List<Face>();
                foreach (Face fa in solid.Faces)
                {
                    // new UV() is the point (0,0). A planar face has one normal everywhere, but a
                    // curved face is judged only by its normal at that point.
                    XYZ v = fa.ComputeNormal(new UV());
                    // IsAlmostEqualTo compares within Revit's default tolerance, so nearly
                    // vertical normals still count.
                    if (v.IsAlmostEqualTo(new XYZ(0, 0, -1)))
                    {
                        faces.Add(fa);
                    }
                }

                return faces;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取实体的顶部面
        /// </summary>
        /// <param name="solid"></param>
        /// <returns></returns>
        public static Face GetTopFace(Solid solid)
        {
            // Returns the first face whose normal at UV (0,0) points up (+Z), or null.
            if (solid == null)
            {
                return null;
            }

            try
            {
                foreach (Face fa in solid.Faces)
                {
                    XYZ v = fa.ComputeNormal(new UV());
                    if (v.IsAlmostEqualTo(new XYZ(0, 0, 1)))
                    {
                        return fa;
                    }
                }

                return null;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取实体是否为平板
        /// </summary>
        /// <param name="solid"></param>
        /// <returns></returns>
        public static bool GetMaxFaceIsflat(Solid solid)
        {
            if (solid == null)
            {
                return false;
            }

            try
            {
                // The largest face by area is kept. On a tie, the earlier face in Faces wins,
                // because only a strictly larger area replaces it.
                Face tempMax = null;

                foreach (Face fa in solid.Faces)
                {
                    if (tempMax == null)
                    {
                        tempMax = fa;
                    }
                    else
                    {
                        if (fa.Area > tempMax.Area)
                        {
                            tempMax = fa;
                        }
                    }
                }

                XYZ v = tempMax.ComputeNormal(new UV());
                // For example, a 10×10×0.5 ft slab has a 100 ft² top face against 5 ft² sides, so
                // its largest face is horizontal and the result is true; a wall's largest face is
                // vertical, so the result is false.
                if (v.IsAlmostEqualTo(new XYZ(0, 0, 1)) || v.IsAlmostEqualTo(new XYZ(0, 0, -1)))
                {
                    return true;
                }

                return false;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取相碰图元——在图元中相交
        /// </summary>
        /// <returns></returns>
        public static List<Element> GetCollisionEls(Element el)
        {
            List<Element> cols = new List<Element>();
            if (el == null)
            {
                return cols;
            }

            try
            {
                // This version tests the element's own solids, where the other GetCollisionEls
                // relies on an element filter.
                List<Solid> solids = Geometry.GetSolid(el);
                if (solids == null || solids.Count == 0)
                {
                    return cols;
                }

                foreach (Solid solid in solids)
                {
                    // One query runs per solid, and the hits are merged into cols.
                    ElementIntersectsSolidFilter eleInterSolidFilter = new ElementIntersectsSolidFilter(solid);
                    FilteredElementCollector collect_ins_col = new FilteredElementCollector(el.Document);
                    collect_ins_col.WherePasses(eleInterSolidFilter).ToElements();
                    List<ElementId> excludes = new List<ElementId>();
                    excludes.Add(el.Id);
                    collect_ins_col.Excluding(excludes);
                    List<Element> collisionEls = collect_ins_col.ToElements().ToList();

                    foreach (Element collisionEl in collisionEls)
                    {
                        // Deduplicates by integer id across solids, so an element that hits
                        // several solids is listed once, in order of first hit.
                        int index = cols.FindIndex((Element _el) => {
                            return collisionEl.Id.IntegerValue == _el.Id.IntegerValue;
                        });
                        if (index == -1)
                        {
                            cols.Add(collisionEl);
                        }
                    }
                }

                return cols;
            }
            catch
            {
                throw;
            }
        }
    }
}
