/*
 * Checks that MassOp finds placed mass instances by exact name, and that it sums the bottom faces
 * of a mass's solids in square metres.
 */
using Autodesk.Revit.DB;
using Xunit;

namespace RevitOP.Tests
{
    public class MassOpTests
    {
        [Fact]
        public void GetMasses_TakesPlacedMassesOfThatExactName()
        {
            Document doc = new Document();
            Category mass = new Category("体量", BuiltInCategory.OST_Mass);
            new ElementType(doc, "体量 1", mass);
            Element placed = new FamilyInstance(doc, "体量 1", mass);
            // Neither the same-named ElementType nor this instance, whose name differs only by a
            // trailing digit, is expected in the result.
            new FamilyInstance(doc, "体量 10", mass);

            Assert.Equal(new[] { placed }, MassOp.GetMasses(doc, "体量 1"));
        }

        [Fact]
        public void GetMassBottomArea_SumsTheBottomsOfAllSolidsInSquareMetres()
        {
            Document doc = new Document();
            Element mass = new FamilyInstance(doc, "体量 1", new Category("体量", BuiltInCategory.OST_Mass))
                .WithBox(0, 0, 0, 10, 10, 30)
                .WithBox(20, 0, 5, 25, 4, 6);

            // The bottoms are 10×10 = 100 and 5×4 = 20, for 120 square feet in all; 0.09290304
            // converts that to square metres, compared to nine decimal places.
            Assert.Equal(120 * 0.09290304, MassOp.GetMassBottomArea(mass), 9);
        }
    }
}
