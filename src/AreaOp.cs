/*
 * Looks up Revit area elements whose "名称" identity-data parameter contains a given text,
 * optionally limited to one level by exact level name. It returns either the matching elements or
 * their summed area in square metres. All four methods take every area from Collector.GetAllArea,
 * read the name through ParameterOp.GetInstParameter and apply the same checks in the same order,
 * so a list overload and the value overload with the same arguments select the same set. A null
 * document or an empty argument gives 0 or an empty list instead of an exception.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitOP
{
    public class AreaOp
    {
        /// <summary>
        /// 获取指定名称的房间平方数
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="areaName"></param>
        /// <returns></returns>
        public static double GetAreaValue(Document doc, string areaName)
        {
            // A null document gives 0, the same value as "no matching area", so callers cannot
            // tell the two apart.
            if (doc == null)
            {
                return 0.0;
            }

            // This guard is needed because String.Contains("") is true for every name, so an empty
            // text would otherwise sum every named area.
            if (string.IsNullOrEmpty(areaName))
            {
                return 0.0;
            }

            try
            {
                Area[] areas = Collector.GetAllArea(doc);
                if (areas == null || areas.Length == 0)
                {
                    return 0.0;
                }

                double area = 0.0;
                foreach (Area a in areas)
                {
                    // Areas whose "名称" instance parameter is missing or empty are skipped and
                    // never counted.
                    string _AreaName = ParameterOp.GetInstParameter(a, "名称", BuiltInParameterGroup.PG_IDENTITY_DATA);
                    if (string.IsNullOrEmpty(_AreaName))
                    {
                        continue;
                    }

                    // Contains is an ordinal, case-sensitive substring test: the text "A" accepts
                    // "A-101" and "Zone A" but not "a-101".
                    if (!_AreaName.Contains(areaName))
                    {
                        continue;
                    }

                    // Area.Area is in Revit internal units (square feet), so the total is kept in
                    // square feet until the conversion after the loop.
                    area = area + a.Area;
                }

                // 0.09290304 is 0.3048², the square-foot to square-metre factor. For example, a
                // total of 100 ft² returns 9.290304 m².
                return area * 0.09290304;
            }
            catch
            {
                // A bare throw passes the exception to the caller with its original stack trace;
                // nothing is logged or cleaned up here.
                throw;
            }
        }

        /// <summary>
        /// Returns the same selection as the single-level GetAreaValue, but as elements. The list
        /// is never null; it is empty for bad input or when nothing matches.
        /// </summary>
        public static List<Area> GetArea(Document doc, string areaName)
        {
            List<Area> areas = new List<Area>();

            if (doc == null)
            {
                return areas;
            }

            if (string.IsNullOrEmpty(areaName))
            {
                return areas;
            }

            try
            {
                Area[] _Areas = Collector.GetAllArea(doc);
                if (_Areas == null || _Areas.Length == 0)
                {
                    return areas;
                }

                foreach (Area a in _Areas)
                {
                    string _AreaName = ParameterOp.GetInstParameter(a, "名称", BuiltInParameterGroup.PG_IDENTITY_DATA);
                    if (string.IsNullOrEmpty(_AreaName))
                    {
                        continue;
                    }

                    if (!_AreaName.Contains(areaName))
                    {
                        continue;
                    }

                    areas.Add(a);
                }

                return areas;
            }
            catch
            {
                throw;
            }
        }

        public static List<Area> GetArea(Document doc, string areaName, string levelName)
        {
            List<Area> areas = new List<Area>();

            if (doc == null)
            {
                return areas;
            }

            // Both texts must be non-empty; if either is empty, the result is an empty list.
            if (string.IsNullOrEmpty(levelName)
                || string.IsNullOrEmpty(areaName))
            {
                return areas;
            }

            try
            {
                Area[] _Areas = Collector.GetAllArea(doc);
                if (_Areas == null || _Areas.Length == 0)
                {
                    return areas;
                }

                foreach (Area a in _Areas)
                {
                    string _AreaName = ParameterOp.GetInstParameter(a, "名称", BuiltInParameterGroup.PG_IDENTITY_DATA);
                    if (string.IsNullOrEmpty(_AreaName))
                    {
                        continue;
                    }

                    if (!_AreaName.Contains(areaName))
                    {
                        continue;
                    }

                    // The level check is an exact, case-sensitive comparison, unlike the substring
                    // test on the area name, so levelName "1F" rejects an area on level "1F-a".
                    if (a.Level.Name != levelName)
                    {
                        continue;
                    }

                    areas.Add(a);
                }

                return areas;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This is the summing form of the level overload. Two matching areas on the given level of
        /// 200 ft² and 50 ft² give 250 × 0.09290304 = 23.22576 m².
        /// </summary>
        public static double GetAreaValue(Document doc, string areaName, string levelName)
        {
            if (doc == null)
            {
                return 0.0;
            }

            if (string.IsNullOrEmpty(levelName)
                || string.IsNullOrEmpty(areaName))
            {
                return 0.0;
            }

            try
            {
                Area[] _Areas = Collector.GetAllArea(doc);
                if (_Areas == null || _Areas.Length == 0)
                {
                    return 0.0;
                }

                double area = 0.0;
                foreach (Area a in _Areas)
                {
                    string _AreaName = ParameterOp.GetInstParameter(a, "名称", BuiltInParameterGroup.PG_IDENTITY_DATA);
                    if (string.IsNullOrEmpty(_AreaName))
                    {
                        continue;
                    }

                    if (!_AreaName.Contains(areaName))
                    {
                        continue;
                    }

                    if (a.Level.Name != levelName)
                    {
                        continue;
                    }

                    area = area + a.Area;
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
