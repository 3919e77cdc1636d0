/*
 * Gathers Revit elements from a document with FilteredElementCollector queries: model components
 * from the host document and from each loaded link, levels sorted by elevation, areas, placed
 * masses, windows and doors, and views. GetRevitInstance joins GetInstInDocument on the host with
 * GetInstInLink, which runs the same GetInstInDocument on each linked document, so the same
 * category, mass-name and code exclusions apply to both sources. Those exclusions use the category
 * and code lists that GlobalControl provides, requested anew on each call. Every public method
 * returns an empty collection for a null document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitOP
{
    /// <summary>
    /// 收集器
    /// </summary>
    public class Collector
    {
        /// <summary>
        /// 获取模型、链接模型中的构件
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<Element> GetRevitInstance(Document doc)
        {
            // Host elements come first in the result and linked elements follow.
            List<Element> els = new List<Element>();
            if (doc == null)
            {
                return els;
            }

            try
            {
                List<Element> _DocEls = GetInstInDocument(doc);
                if (_DocEls != null)
                {
                    els.AddRange(_DocEls);
                }

                // Linked elements belong to their own documents, so element ids in the combined
                // list may repeat between the host and links.
                List<Element> _LinkEls = GetInstInLink(doc);
                if (_LinkEls != null)
                {
                    els.AddRange(_LinkEls);
                }

                return els;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Collects the component instances of one document, then removes those excluded by the
        /// configured category list, the mass-name prefix rule or the configured code list.
        /// </summary>
        private static List<Element> GetInstInDocument(Document doc)
        {
            List<Element> els = new List<Element>();
            if (doc == null)
            {
                return els;
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);

                IList<ElementFilter> filterL = new List<ElementFilter>();
                // The OR filter lets an element through if it is any one of these classes: family
                // instances, host objects such as walls, floors and roofs, railings, or stairs.
                filterL.Add(new ElementClassFilter(typeof(FamilyInstance)));
                filterL.Add(new ElementClassFilter(typeof(HostObject)));
                filterL.Add(new ElementClassFilter(typeof(Railing)));
                filterL.Add(new ElementClassFilter(typeof(Stairs)));
                LogicalOrFilter filter = new LogicalOrFilter(filterL);

                collector.WherePasses(filter);
                els = collector.ToElements().ToList();

                //按类别名称过滤
                List<string> catFilter = GlobalControl.GetCategoryFilter();
                //按类别编码过滤
                List<string> codeFilter = GlobalControl.GetCodeFilter();
                // Only when both filter lists are empty does no exclusion run, not even the
                // mass-name rule.
                if ((catFilter == null || catFilter.Count == 0) && (codeFilter == null || codeFilter.Count == 0))
                {
                    return els;
                }

                // The loop walks backwards so that RemoveAt(j) only shifts elements already
                // visited. A forward loop would skip the element that follows each removed one.
                for (int j = els.Count - 1; j >= 0; j--)
                {
                    //类别名称
                    int _Cat = catFilter.IndexOf(els[j].Category.Name);
                    // A category name must equal a configured entry exactly, case included. A
                    // removed element is not checked further.
                    if (_Cat >= 0)
                    {
                        els.RemoveAt(j);
                        continue;
                    }

                    //体量图元名称过滤
                    if (els[j].Category.Name == "体量")
                    {
                        // IndexOf(...) == 0 is a prefix test: a mass named "区域_01" is removed and
                        // "A区域_01" is kept.
                        if (els[j].Name.IndexOf("区域_") == 0)
                        {
                            els.RemoveAt(j);
                            continue;
                        }
                    }

                    //编码
                    string _Code = ParameterOp.GetTypeParameter(els[j], "构件分类编码");
                    // The code is read from the element's type parameter "构件分类编码". Elements
                    // without a code are kept, whatever the code list holds.
                    if (string.IsNullOrEmpty(_Code))
                    {
                        continue;
                    }
                    // Codes are compared exactly against the configured entries, so a partial code
                    // does not exclude.
                    int _Index = codeFilter.IndexOf(_Code);
                    if (_Index >= 0)
                    {
                        els.RemoveAt(j);
                        continue;
                    }
                }

                return els;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the component collection in every linked document that has a RevitLinkInstance in
        /// the host.
        /// </summary>
        private static List<Element> GetInstInLink(Document doc)
        {
            List<Element> els = new List<Element>();
            if (doc == null)
            {
                return els;
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                collector.OfClass(typeof(RevitLinkInstance));
                List<Element> _Links = collector.ToElements().ToList();

                foreach (Element link in _Links)
                {
                    RevitLinkInstance _LinkIns = (RevitLinkInstance)link;
                    // GetLinkDocument returns null for an unloaded link, so such links add
                    // nothing.
                    Document _LinkedDoc = _LinkIns.GetLinkDocument();

                    if (_LinkedDoc != null)
                    {
                        // A link placed several times is processed once per instance. Positions
                        // stay in the linked document's coordinates, because no link transform is
                        // applied here.
                        els.AddRange(GetInstInDocument(_LinkedDoc));
                    }
                }

                return els;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Levels are returned in ascending elevation, which LevelOp.GetLevelName relies on to
        /// bracket an element between two levels.
        /// </summary>
        public static Level[] GetLevels(Document doc)
        {
            List<Level> levels = new List<Level>();
            if (doc == null)
            {
                return levels.ToArray();
            }

            try
            {
                //收集模型一级图元
                FilteredElementCollector collector_eles = new FilteredElementCollector(doc);
                collector_eles.OfClass(typeof(Level));
                Element[] elements = collector_eles.ToElements().ToArray();

                foreach (Level el in elements)
                {
                    levels.Add(el);
                }

                // OrderBy is stable, so levels with equal elevation keep the collector's order.
                levels = levels.OrderBy(s => s.Elevation).ToList();
                return levels.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every element of the areas category in the document, across all views.
        /// </summary>
        public static Area[] GetAllArea(Document doc)
        {
            List<Area> areas = new List<Area>();
            if (doc == null)
            {
                return areas.ToArray();
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                collector.OfCategory(BuiltInCategory.OST_Areas);
                Element[] elements = collector.ToElements().ToArray();

                foreach (Area el in elements)
                {
                    areas.Add(el);
                }

                return areas.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the overload above, but restricted to elements visible in the given view; view
        /// must be non-null because its Id is read.
        /// </summary>
        public static Area[] GetAllArea(Document doc, View view)
        {
            List<Area> areas = new List<Area>();
            if (doc == null)
            {
                return areas.ToArray();
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc, view.Id);
                collector.OfCategory(BuiltInCategory.OST_Areas);
                Element[] elements = collector.ToElements().ToArray();

                foreach (Area el in elements)
                {
                    areas.Add(el);
                }

                return areas.ToArray();
            }
            catch
            {
                throw;
            }
        }

        public static Element[] GetAllMass(Document doc)
        {
            List<Element> masses = new List<Element>();
            if (doc == null)
            {
                return masses.ToArray();
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                collector.OfCategory(BuiltInCategory.OST_Mass);
                Element[] elements = collector.ToElements().ToArray();

                foreach (Element el in elements)
                {
                    // A category query without an instance filter also returns types, so mass
                    // types are skipped to keep only placed masses.
                    if (el is ElementType)
                    {
                        continue;
                    }

                    masses.Add(el);
                }

                return masses.ToArray();
            }
            catch
            {
                throw;
            }
        }

        public static Element[] GetAllWindowAndDoor(Document doc)
        {
            List<Element> els = new List<Element>();
            if (doc == null)
            {
                return els.ToArray();
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);

                IList<ElementFilter> filterL = new List<ElementFilter>();
                // The OR filter on the two categories returns windows and doors together in one
                // query.
                filterL.Add(new ElementCategoryFilter(BuiltInCategory.OST_Windows));
                filterL.Add(new ElementCategoryFilter(BuiltInCategory.OST_Doors));
                LogicalOrFilter filter = new LogicalOrFilter(filterL);

                collector.WherePasses(filter);
                els = collector.ToElements().ToList();

                // Type elements of both categories are removed, leaving placed instances only; the
                // loop runs backwards so RemoveAt does not skip items.
                for (int i = els.Count - 1; i >= 0; i--)
                {
                    //过滤类型
                    if (els[i] is ElementType)
                    {
                        els.RemoveAt(i);
                        continue;
                    }
                }

                return els.ToArray();
            }
            catch
            {
                throw;
            }
        }

        public static View[] GetAllView(Document doc)
        {
            List<View> views = new List<View>();
            if (doc == null)
            {
                return views.ToArray();
            }

            try
            {
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                // Every element in the views category is collected and returned as a View.
                collector.OfCategory(BuiltInCategory.OST_Views);
                Element[] elements = collector.ToElements().ToArray();

                foreach (View el in elements)
                {
                    views.Add(el);
                }

                return views.ToArray();
            }
            catch
            {
                throw;
            }
        }

    }
}
