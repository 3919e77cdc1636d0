using Autodesk.Revit.DB;
using Xunit;

namespace RevitOP.Tests
{
    /// <summary>
    /// LevelOp caches the levels of the first document it sees, so each test clears the cache.
    /// </summary>
    public class LevelOpTests
    {
        private readonly Document doc = new Document();

        public LevelOpTests()
        {
            LevelOp.StructLevels = null;
            new Level(doc, "2F", 10);
            new Level(doc, "1F", 0);
            new Level(doc, "3F", 20);
        }

        [Fact]
        public void GetLevelName_GivesTheLevelOfTheLowestPoint()
        {
            Element wall = new HostObject(doc, "wall", new Category("墙")).WithBox(0, 0, 12, 1, 1, 25);

            Assert.Equal("2F", LevelOp.GetLevelName(wall));
        }

        [Theory]
        [InlineData(-1, null)]
        [InlineData(10, "2F")]
        [InlineData(35, "3F")]
        public void LevelBands_BelowAtAndAbove(double bottom, string level)
        {
            Element el = new FamilyInstance(doc, "el", new Category("常规模型")).WithBox(0, 0, bottom, 1, 1, bottom + 1);

            Assert.Equal(level, LevelOp.GetLevelName(el));
        }
    }
}
