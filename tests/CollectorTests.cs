/*
 * Tests Collector's queries against stub documents. RevitInstanceTests covers GetRevitInstance,
 * which the tests drive through a config file of category names and classification codes.
 * CollectorTests covers levels, areas, masses, windows and doors, and views. Each
 * RevitInstanceTests object reads the config when made and writes that text back in Dispose, so
 * the file must exist before the class is constructed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RevitOP.Tests
{
    /// <summary>
    /// GetRevitInstance reads bf_config/config.xml beside RevitOP.dll; these tests edit it and set it back.
    /// </summary>
    public class RevitInstanceTests : IDisposable
    {
        private static readonly string ConfigFile = Path.Combine(Path.GetDirectoryName(typeof(Collector).Assembly.Location), "bf_config", "config.xml");
        /// <summary>
        /// xUnit makes a new test object per test, so each test rereads and later restores the
        /// file.
        /// </summary>
        private readonly string shipped = File.ReadAllText(ConfigFile);

        public void Dispose()
        {
            File.WriteAllText(ConfigFile, shipped);
        }

        private static void SetFilters(string categories, string codes)
        {
            // Per the expectations below, CategoryFilter holds category names one per line and
            // CodeFilter holds 构件分类编码 values.
            File.WriteAllText(ConfigFile, "<config><CategoryFilter>" + categories + "</CategoryFilter><CodeFilter>" + codes + "</CodeFilter></config>");
        }

        private static string Names(Document doc)
        {
            return string.Join(",", Collector.GetRevitInstance(doc).Select(e => e.Name));
        }

        [Fact]
        public void GetRevitInstance_TakesInstancesOfModelThenLoadedLinks()
        {
            Document doc = new Document();
            new Level(doc, "1F", 0);
            new Area(doc, null, 10);
            new View(doc, "平面");
            ElementType type = new ElementType(doc, "族类型", new Category("常规模型"));
            new FamilyInstance(doc, "fi", type.Category) { Type = type };
            new HostObject(doc, "wall", new Category("墙"));
            new Railing(doc, "railing", new Category("栏杆"));
            new Stairs(doc, "stairs", new Category("楼梯"));
            Document linked = new Document();
            new HostObject(linked, "linked wall", new Category("墙"));
            new RevitLinkInstance(doc, "unloaded", null);
            new RevitLinkInstance(doc, "link", linked);

            // Runs on the config as it stands, so it expects that file to drop none of these.
            // Level, area, view and type are left out. The unloaded link adds nothing, and the
            // loaded link's wall follows the model's own instances.
            Assert.Equal("fi,wall,railing,stairs,linked wall", Names(doc));
        }

        [Fact]
        public void GetRevitInstance_DropsConfiguredCategoriesZoneMassesAndCodes_WhenEitherListIsSet()
        {
            Document doc = new Document();
            Category mass = new Category("体量", BuiltInCategory.OST_Mass);
            new FamilyInstance(doc, "window", new Category("窗"));
            new Railing(doc, "railing", new Category("栏杆"));
            new FamilyInstance(doc, "区域_A", mass);
            new FamilyInstance(doc, "体量_区域_B", mass);
            ElementType coded = new ElementType(doc, "coded", new Category("墙")).WithText("构件分类编码", "30-01");
            ElementType other = new ElementType(doc, "other", new Category("墙")).WithText("构件分类编码", "30-02");
            new HostObject(doc, "coded wall", coded.Category) { Type = coded };
            new HostObject(doc, "other wall", other.Category) { Type = other };
            Document linked = new Document();
            new FamilyInstance(linked, "linked window", new Category("窗"));
            new RevitLinkInstance(doc, "link", linked);

            // CRLF or LF lines, with spaces, tabs and blank lines dropped.
            SetFilters("\r\n  窗 \n\t栏 杆\r\n\r\n", "30-03\n30-01\r\n");
            // 窗 and 栏杆 drop window, railing and the linked window. 区域_A is dropped while 体量_区域_B,
            // which has 区域_ only further in, stays. The coded wall goes because its type's code
            // 30-01 is listed and 30-02 is not.
            Assert.Equal("体量_区域_B,other wall", Names(doc));

            SetFilters("", "30-01");
            // With codes alone every category returns, yet 区域_A is still dropped and so is the
            // coded wall.
            Assert.Equal("window,railing,体量_区域_B,other wall,linked window", Names(doc));

            SetFilters("窗", "");
            // With categories alone the coded wall returns, while both windows and 区域_A stay out.
            Assert.Equal("railing,体量_区域_B,coded wall,other wall", Names(doc));
        }
    }

    public class CollectorTests
    {
        [Fact]
        public void GetLevels_SortsByElevation()
        {
            Document doc = new Document();
            new Level(doc, "2F", 12);
            new Level(doc, "B1", -4);
            new Level(doc, "1F", 0);

            // B1 at −4 comes first although it was made second: the expected order follows
            // elevation, not creation.
            Assert.Equal(new[] { "B1", "1F", "2F" }, Collector.GetLevels(doc).Select(l => l.Name));
        }

        [Fact]
        public void GetAllArea_TakesAreasOfModelAndOfView()
        {
            Document doc = new Document();
            Area shown = new Area(doc, null, 10);
            Area hidden = new Area(doc, null, 20);
            View view = new View(doc, "面积平面");
            view.ShownElementIds.Add(shown.Id);
            // The view also lists its own id, yet only the shown area is expected, so other shown
            // elements are filtered out; the null levels are expected to cause no trouble.
            view.ShownElementIds.Add(view.Id);

            Assert.Equal(new[] { shown, hidden }, Collector.GetAllArea(doc));
            Assert.Equal(new[] { shown }, Collector.GetAllArea(doc, view));
        }

        [Fact]
        public void GetAllMass_TakesPlacedMassesNotTypes()
        {
            Document doc = new Document();
            Category mass = new Category("体量", BuiltInCategory.OST_Mass);
            new ElementType(doc, "体量族", mass);
            Element placed = new FamilyInstance(doc, "体量 1", mass);
            new FamilyInstance(doc, "fi", new Category("常规模型"));

            // The mass-category type and the instance of another category are both expected to be
            // left out.
            Assert.Equal(new[] { placed }, Collector.GetAllMass(doc));
        }

        [Fact]
        public void GetAllWindowAndDoor_TakesPlacedWindowsAndDoorsNotTypes()
        {
            Document doc = new Document();
            Category windows = new Category("窗", BuiltInCategory.OST_Windows);
            Category doors = new Category("门", BuiltInCategory.OST_Doors);
            new ElementType(doc, "窗类型", windows);
            Element window = new FamilyInstance(doc, "窗", windows);
            new ElementType(doc, "门类型", doors);
            Element door = new FamilyInstance(doc, "门", doors);
            new FamilyInstance(doc, "fi", new Category("常规模型"));

            // The window precedes the door as in creation order, and neither category's type is
            // returned.
            Assert.Equal(new[] { window, door }, Collector.GetAllWindowAndDoor(doc));
        }

        [Fact]
        public void GetAllView_TakesViews()
        {
            Document doc = new Document();
            View plan = new View(doc, "平面");
            new Level(doc, "1F", 0);
            View section = new View(doc, "剖面");

            // The level made between the two views is expected to be skipped.
            Assert.Equal(new[] { plan, section }, Collector.GetAllView(doc));
        }
    }
}
