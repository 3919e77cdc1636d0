/*
 * Checks how LevelOp names the level of an element from the height of its lowest point, including
 * an element outside the highest and lowest levels and an element in a second document.
 */
using Autodesk.Revit.DB;
using Xunit;

namespace RevitOP.Tests
{
    /// <summary>
    /// LevelOp caches the levels of the document it last read; each test clears the cache.
    /// </summary>
    public class LevelOpTests
    {
        private readonly Document doc = new Document();

        public LevelOpTests()
        {
            LevelOp.StructLevels = null;
            // Levels are created out of elevation order (10, 0, 20), so the lookup cannot depend
            // on creation order.
            new Level(doc, "2F", 10);
            new Level(doc, "1F", 0);
            new Level(doc, "3F", 20);
        }

        [Fact]
        public void GetLevelName_GivesTheLevelOfTheLowestPoint()
        {
            Element wall = new HostObject(doc, "wall", new Category("墙")).WithBox(0, 0, 12, 1, 1, 25);

            Assert.Equal("2F", LevelOp.GetLevelName(wall));

            Document other = new Document();
            new Level(other, "F1", 0);
            new Level(other, "F2", 5);
            // The slab's bottom is 6, above F2 at 5, and it must come from this second document's
            // levels, not doc's.
            Element slab = new HostObject(other, "slab", new Category("楼板")).WithBox(0, 0, 6, 1, 1, 7);
            Assert.Equal("F2", LevelOp.GetLevelName(slab));
        }

        [Theory]
        [InlineData(-1, null)]
        [InlineData(10, "2F")]
        [InlineData(35, "3F")]
        public void LevelBands_BelowAtAndAbove(double bottom, string level)
        {
            // Bottom -1 is below every level and gives null, bottom 10 sits exactly on 2F and
            // counts as 2F, and 35 falls above the highest level and takes 3F.
            Element el = new FamilyInstance(doc, "el", new Category("常规模型")).WithBox(0, 0, bottom, 1, 1, bottom + 1);

            Assert.Equal(level, LevelOp.GetLevelName(el));
        }
    }
}
