/*
 * Checks AreaOp against seven areas on three levels. The tests expect a name to match when it
 * contains the given text and a level to match only by its whole name. They also expect sums in
 * square metres from the stub's square-foot areas. Each test gets the same fixture from the
 * constructor, so every expectation is traced from those seven areas.
 */
using Autodesk.Revit.DB;
using System.Linq;
using Xunit;

namespace RevitOP.Tests
{
    public class AreaOpTests
    {
        private readonly Document doc = new Document();
        private readonly Area office1, bigOffice1, mezzanineOffice, office2;

        public AreaOpTests()
        {
            Level level1 = new Level(doc, "1F", 0);
            Level mezzanine = new Level(doc, "1F夹层", 6);
            Level level2 = new Level(doc, "2F", 12);
            office1 = new Area(doc, level1, 100).WithText("名称", "办公区");
            bigOffice1 = new Area(doc, level1, 50).WithText("名称", "大办公室");
            mezzanineOffice = new Area(doc, mezzanine, 20).WithText("名称", "办公区");
            office2 = new Area(doc, level2, 40).WithText("名称", "办公区");
            new Area(doc, level1, 30).WithText("名称", "会议室");
            // This one is named 办公区 but under the INVALID group, and the next has no name; the
            // expected sums leave both out.
            new Area(doc, level1, 70).WithText("名称", "办公区", BuiltInParameterGroup.INVALID);
            new Area(doc, level1, 80);
        }

        [Fact]
        public void GetAreaValue_SumsSquareMetresByNameAndByNameAndLevel()
        {
            // 210 ft² is 100 + 50 + 20 + 40 from the four areas whose names contain 办公. For 1F
            // only 100 + 50 remain, since the 1F夹层 mezzanine is not taken for 1F.
            Assert.Equal(210 * 0.09290304, AreaOp.GetAreaValue(doc, "办公"), 9);
            Assert.Equal(150 * 0.09290304, AreaOp.GetAreaValue(doc, "办公", "1F"), 9);
        }

        [Fact]
        public void GetArea_ListsAreasByNameAndByNameAndLevel()
        {
            Assert.Equal(new[] { office1, bigOffice1, mezzanineOffice, office2 }, AreaOp.GetArea(doc, "办公"));
            Assert.Equal(new[] { office2 }, AreaOp.GetArea(doc, "办公区", "2F"));
        }

        [Fact]
        public void NameMatchesAsPart_LevelMatchesWhole()
        {
            Assert.Equal(new[] { office1, bigOffice1 }, AreaOp.GetArea(doc, "办公", "1F"));
            Assert.Equal(new[] { mezzanineOffice }, AreaOp.GetArea(doc, "公区", "1F夹层"));
        }

        [Fact]
        public void EmptyName_GivesNothing()
        {
            Assert.Equal(0.0, AreaOp.GetAreaValue(doc, ""));
            Assert.Empty(AreaOp.GetArea(doc, ""));
        }
    }
}
