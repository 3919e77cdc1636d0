/*
 * Checks the geometry helpers against axis-aligned boxes. The tests cover collecting solids from
 * an element and from nested GeometryInstance objects, picking top and bottom faces by their
 * normals, testing whether the largest face is horizontal, and collision between elements. Every
 * element is created in the shared doc field, so model-wide collision searches see every box a
 * test builds, including ones no variable keeps.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using Xunit;

namespace RevitOP.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets an empty document.
        /// </summary>
        private readonly Document doc = new Document();

        /// <summary>
        /// Builds a FamilyInstance in doc with one box from (x0,y0,z0) to (x1,y1,z1); WithBox can
        /// chain more boxes onto it.
        /// </summary>
        private Element Box(string name, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return new FamilyInstance(doc, name, new Category("常规模型")).WithBox(x0, y0, z0, x1, y1, z1);
        }

        [Fact]
        public void GetSolid_KeepsEveryTopLevelSolidAndThoseInInstances()
        {
            Element el = Box("el", 0, 0, 0, 1, 1, 1).WithBox(2, 0, 0, 3, 1, 1);
            // Two boxes sit on the element directly and a third is nested in a GeometryInstance,
            // so the expected count of 3 needs both kinds.
            el.GeometryObjects.Add(new GeometryInstance(new GeometryObject[] { Model.Box(4, 0, 0, 5, 1, 1) }));

            Assert.Equal(3, Geometry.GetSolid(el).Count);
        }

        [Fact]
        public void TopFaceFacesUp_BottomFacesFaceDown()
        {
            Solid box = Model.Box(0, 0, 0, 2, 3, 4);

            Assert.Equal(1, Geometry.GetTopFace(box).ComputeNormal(new UV()).Z);
            Face bottom = Assert.Single(Geometry.GetBottomFace(box));
            Assert.Equal(-1, bottom.ComputeNormal(new UV()).Z);
        }

        [Fact]
        public void GetMaxFaceIsflat_TrueWhenTheLargestFaceIsHorizontal()
        {
            Assert.True(Geometry.GetMaxFaceIsflat(Model.Box(0, 0, 0, 10, 10, 1)));
            // This box's 10 by 10 faces lie in the XZ plane and are vertical (area 100, against 10
            // for the others), so the result flips to false.
            Assert.False(Geometry.GetMaxFaceIsflat(Model.Box(0, 0, 0, 10, 1, 10)));
        }

        [Fact]
        public void IsCollision_TrueOnlyForElementsSharingVolume_NeverWithItself()
        {
            Element a = Box("a", 0, 0, 0, 2, 2, 2);
            Element b = Box("b", 1, 1, 1, 3, 3, 3);
            Element c = Box("c", 5, 5, 5, 6, 6, 6);

            Assert.True(Geometry.IsCollision(a, b));
            Assert.False(Geometry.IsCollision(a, c));
            // a and b share the cube from (1,1,1) to (2,2,2), while c is apart from both.
            Assert.False(Geometry.IsCollision(a, a));
        }

        [Fact]
        public void GetCollisionEls_OfTheListed_GivesThoseThatMeetTheElement()
        {
            Element a = Box("a", 0, 0, 0, 2, 2, 2);
            Element b = Box("b", 1, 1, 1, 3, 3, 3);
            Element c = Box("c", 5, 5, 5, 6, 6, 6);
            // d lies inside a but is not in the passed list, so it must not appear.
            Box("d", 1, 0, 0, 2, 1, 1);

            Assert.Equal(new[] { b }, Geometry.GetCollisionEls(a, new List<Element> { a, b, c }));
        }

        [Fact]
        public void GetCollisionEls_OfTheModel_GivesWhatMeetsAnySolidOnceButNotItself()
        {
            Element a = Box("a", 0, 0, 0, 2, 2, 2).WithBox(10, 0, 0, 12, 2, 2);
            // b meets a's first box at x 1..2 and its second at x 10..11, yet is expected once; c
            // meets only the second box, and d meets neither.
            Element b = Box("b", 1, 1, 1, 11, 3, 3);
            Element c = Box("c", 11, 1, 1, 13, 3, 3);
            Box("d", 5, 5, 5, 6, 6, 6);

            Assert.Equal(new[] { b, c }, Geometry.GetCollisionEls(a));
        }
    }
}
