/*
 * Builds one small model (two levels, a wall and a floor, three named areas, two masses, a window
 * and a door, an area plan and two links) and prints what each RevitOP helper returns for it.
 * Every element joins its document in its own constructor, so nothing is registered separately.
 * The plan's shown ids are filled from an area query before the plan becomes the active view.
 */
using Autodesk.Revit.DB;
using RevitOP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Example
{
    /// <summary>
    /// Does the host's part: builds a small model in the Revit stand-in and prints what RevitOP gives for it.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Corners go min then max. The stub solid takes its face areas from their differences, so
        /// a max below its min gives negative areas.
        /// </summary>
        static Solid Box(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return new Solid(new XYZ(x0, y0, z0), new XYZ(x1, y1, z1));
        }

        /// <summary>
        /// The bool from Set is dropped, so a storage type other than String would leave AsString
        /// reading null.
        /// </summary>
        static Parameter Param(string name, BuiltInParameterGroup group, StorageType storageType, string value)
        {
            Parameter p = new Parameter(name, group, storageType);
            p.Set(value);
            return p;
        }

        static string Names(IEnumerable<Element> els)
        {
            return string.Join(", ", els.Select(e => e.Name));
        }

        static void Main()
        {
            Document doc = new Document();
            Level level1 = new Level(doc, "1F", 0);
            Level level2 = new Level(doc, "2F", 12);

            // The wall's box (z 0 to 12.5) overlaps the floor's (z 12 to 13) by 0.5 ft across x
            // 0–30 and y 0–1, so the stub's box test counts them as meeting.
            HostObject wall = new HostObject(doc, "墙 1", new Category("墙"));
            wall.GeometryObjects.Add(Box(0, 0, 0, 30, 1, 12.5));
            HostObject floor = new HostObject(doc, "楼板 1", new Category("楼板"));
            floor.GeometryObjects.Add(Box(0, 0, 12, 30, 20, 13));

            // Areas are in square feet. Both 办公区 areas give 300 + 200 = 500 ft², about 46.45 m² at
            // the 0.09290304 factor AreaOpTests expects, and 18.58 m² on 2F alone. 设备间 does not
            // contain 办公.
            foreach (var item in new[] { new { Level = level1, Area = 300.0, Name = "办公区" }, new { Level = level2, Area = 200.0, Name = "办公区" }, new { Level = level2, Area = 50.0, Name = "设备间" } })
            {
                Area area = new Area(doc, item.Level, item.Area);
                area.Parameters.Add(Param("名称", BuiltInParameterGroup.PG_IDENTITY_DATA, StorageType.String, item.Name));
            }

            Category massCategory = new Category("体量", BuiltInCategory.OST_Mass);
            new ElementType(doc, "体量族", massCategory);
            FamilyInstance zone = new FamilyInstance(doc, "区域_办公", massCategory);
            zone.GeometryObjects.Add(Box(0, 0, 0, 30, 20, 24));
            FamilyInstance block = new FamilyInstance(doc, "体量 1", massCategory);
            // The two 10 ft cubes sit inside one geometry instance; the stub flattens instance
            // geometry, so both count among the block's solids.
            block.GeometryObjects.Add(new GeometryInstance(new GeometryObject[] { Box(40, 0, 0, 50, 10, 10), Box(60, 0, 0, 70, 10, 10) }));

            ElementType windowType = new ElementType(doc, "窗 900x1200", new Category("窗", BuiltInCategory.OST_Windows));
            windowType.Parameters.Add(Param("构件分类编码", BuiltInParameterGroup.PG_IDENTITY_DATA, StorageType.String, "30-01.10"));
            // 构件分类编码 lives only on the type, reached through Type; the instance itself carries
            // just an unset 标记.
            FamilyInstance window = new FamilyInstance(doc, "窗 1", windowType.Category) { Type = windowType };
            window.Parameters.Add(new Parameter("标记", BuiltInParameterGroup.PG_IDENTITY_DATA, StorageType.String));
            ElementType doorType = new ElementType(doc, "门 1000x2100", new Category("门", BuiltInCategory.OST_Doors));
            new FamilyInstance(doc, "门 1", doorType.Category) { Type = doorType };

            View plan = new View(doc, "1F 面积平面");
            // Must run after the areas exist. The plan lists only the 1F area's id, and a
            // collector scoped to a view keeps only listed ids.
            plan.ShownElementIds.AddRange(Collector.GetAllArea(doc).Where(a => a.Level == level1).Select(a => a.Id));
            doc.ActiveView = plan;

            Document linkDoc = new Document();
            new HostObject(linkDoc, "链接墙", new Category("墙"));
            new RevitLinkInstance(doc, "结构模型", linkDoc);
            // A null document makes this an unloaded link, and GetLinkDocument hands that null
            // back.
            new RevitLinkInstance(doc, "未载入的模型", null);

            Console.WriteLine("Collector.GetRevitInstance: " + Names(Collector.GetRevitInstance(doc)));
            Console.WriteLine("Collector.GetLevels: " + Names(Collector.GetLevels(doc)));
            Console.WriteLine("Collector.GetAllArea: " + Collector.GetAllArea(doc).Length + " in the model, " + Collector.GetAllArea(doc, plan).Length + " in " + plan.Name);
            Console.WriteLine("Collector.GetAllMass: " + Names(Collector.GetAllMass(doc)));
            Console.WriteLine("Collector.GetAllWindowAndDoor: " + Names(Collector.GetAllWindowAndDoor(doc)));
            Console.WriteLine("Collector.GetAllView: " + Names(Collector.GetAllView(doc)));
            Console.WriteLine("AreaOp.GetAreaValue 办公: " + AreaOp.GetAreaValue(doc, "办公").ToString("0.##") + " m², on 2F " + AreaOp.GetAreaValue(doc, "办公", "2F").ToString("0.##") + " m²");
            Console.WriteLine("AreaOp.GetArea 办公: " + AreaOp.GetArea(doc, "办公").Count + " areas, on 1F " + AreaOp.GetArea(doc, "办公", "1F").Count);
            Console.WriteLine("LevelOp.GetLevelName: " + wall.Name + " on " + LevelOp.GetLevelName(wall) + ", " + floor.Name + " on " + LevelOp.GetLevelName(floor));
            Console.WriteLine("MassOp: " + MassOp.GetMasses(doc, "体量 1").Count + " mass named 体量 1, bottom area " + MassOp.GetMassBottomArea(block).ToString("0.##") + " m²");
            Solid floorSolid = Geometry.GetSolid(floor)[0];
            // The floor box's top face is 30 × 20 = 600 ft².
            Console.WriteLine("Geometry: " + Geometry.GetSolid(block).Count + " solids in 体量 1, floor top " + Geometry.GetTopFace(floorSolid).Area + " ft², " + Geometry.GetBottomFace(floorSolid).Count + " bottom face, floor flat " + Geometry.GetMaxFaceIsflat(floorSolid));
            // By box overlap the wall meets the floor and the 区域_办公 mass (0–30, 0–20, 0–24), but
            // not 体量 1 at x 40–70. The explicit list can therefore yield only the floor.
            Console.WriteLine("Geometry collisions: wall meets floor " + Geometry.IsCollision(wall, floor) + ", wall meets " + Names(Geometry.GetCollisionEls(wall)) + "; of the listed, " + Names(Geometry.GetCollisionEls(wall, new List<Element> { floor, block })));
            // Runs before the read on the next line, so that read sees the new 标记.
            ParameterOp.SetParam(window, "标记", "W-01", BuiltInParameterGroup.PG_IDENTITY_DATA);
            Console.WriteLine("ParameterOp: " + window.Name + " 构件分类编码 " + ParameterOp.GetParameter(window, "构件分类编码") + ", 标记 set to " + ParameterOp.GetInstParameter(window, "标记"));
        }
    }
}
