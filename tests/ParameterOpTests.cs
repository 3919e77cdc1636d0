/*
 * Checks how ParameterOp reads and writes element parameters. The reads cover type versus instance
 * lookup, matching by name alone or by name and group, and which value wins when a name repeats.
 * The writes put values of several CLR types into parameters of each storage type. Text parameters
 * come from WithText, whose group defaults to PG_IDENTITY_DATA, and numbers come from Number.
 */
using Autodesk.Revit.DB;
using Xunit;

namespace RevitOP.Tests
{
    public class ParameterOpTests
    {
        private readonly Document doc = new Document();

        /// <summary>
        /// Builds a Double-storage parameter, used where a numeric value or several same-named
        /// parameters are needed.
        /// </summary>
        private static Parameter Number(string name, BuiltInParameterGroup group, double value)
        {
            Parameter p = new Parameter(name, group, StorageType.Double);
            p.Set(value);
            return p;
        }

        [Fact]
        public void Reads_TypeAndInstanceParameters()
        {
            ElementType type = new ElementType(doc, "窗类型", new Category("窗")).WithText("编码", "30-01");
            // The window gets two 标记 parameters: first one in group INVALID, then W-01 in the
            // default PG_IDENTITY_DATA.
            Element window = new FamilyInstance(doc, "窗", type.Category) { Type = type }
                .WithText("标记", "other group", BuiltInParameterGroup.INVALID)
                .WithText("标记", "W-01");
            window.Parameters.Add(Number("宽度", BuiltInParameterGroup.INVALID, 0.9));

            Assert.Equal("30-01", ParameterOp.GetTypeParameter(window, "编码"));
            // With no group given, the value expected is the INVALID-group one, which was added
            // first. Naming PG_IDENTITY_DATA selects W-01, and the Double 0.9 reads back as the
            // text "0.9".
            Assert.Equal("other group", ParameterOp.GetInstParameter(window, "标记"));
            Assert.Equal("W-01", ParameterOp.GetInstParameter(window, "标记", BuiltInParameterGroup.PG_IDENTITY_DATA));
            Assert.Equal("0.9", ParameterOp.GetInstParameter(window, "宽度"));
            // The instance has no 编码 parameter, so GetParameter has to find it on the type.
            Assert.Equal("30-01", ParameterOp.GetParameter(window, "编码"));
            Assert.Equal(0.9, ParameterOp.GetParamAsDouble(window, "宽度", BuiltInParameterGroup.INVALID));
        }

        [Fact]
        public void GetParameter_TakesTypeBeforeInstance_ThenInstance_ThenEmpty()
        {
            ElementType type = new ElementType(doc, "类型", new Category("墙")).WithText("编码", "type");
            // el has 编码 on both its type and itself and 标记 only on itself; untyped has no Type, so
            // only its own parameters can answer.
            Element el = new HostObject(doc, "墙", type.Category) { Type = type }.WithText("编码", "instance").WithText("标记", "instance");
            Element untyped = new HostObject(doc, "墙", type.Category).WithText("编码", "instance");

            Assert.Equal("type", ParameterOp.GetParameter(el, "编码"));
            Assert.Equal("instance", ParameterOp.GetParameter(el, "标记"));
            Assert.Equal("instance", ParameterOp.GetParameter(untyped, "编码"));
            // A name found on neither the type nor the instance gives an empty string.
            Assert.Equal(string.Empty, ParameterOp.GetParameter(el, "无"));
        }

        [Fact]
        public void GetParamAsDouble_PrefersTheGroup_ElseTheLastNameMatch_ElseZero()
        {
            Element el = new HostObject(doc, "墙", new Category("墙"));
            // el holds 1 and 3 in INVALID and 2 in PG_IDENTITY_DATA, so asking for
            // PG_IDENTITY_DATA gives 2. other has no parameter in that group, so the later name
            // match, 3, is expected over 1. A name absent everywhere gives 0.
            el.Parameters.Add(Number("厚度", BuiltInParameterGroup.INVALID, 1));
            el.Parameters.Add(Number("厚度", BuiltInParameterGroup.PG_IDENTITY_DATA, 2));
            el.Parameters.Add(Number("厚度", BuiltInParameterGroup.INVALID, 3));
            Element other = new HostObject(doc, "墙", new Category("墙"));
            other.Parameters.Add(Number("厚度", BuiltInParameterGroup.INVALID, 1));
            other.Parameters.Add(Number("厚度", BuiltInParameterGroup.INVALID, 3));

            Assert.Equal(2, ParameterOp.GetParamAsDouble(el, "厚度", BuiltInParameterGroup.PG_IDENTITY_DATA));
            Assert.Equal(3, ParameterOp.GetParamAsDouble(other, "厚度", BuiltInParameterGroup.PG_IDENTITY_DATA));
            Assert.Equal(0, ParameterOp.GetParamAsDouble(other, "高度", BuiltInParameterGroup.INVALID));
        }

        [Fact]
        public void SetParam_StoresAValueOfEachStorageType()
        {
            const BuiltInParameterGroup group = BuiltInParameterGroup.PG_IDENTITY_DATA;
            Element el = new FamilyInstance(doc, "窗", new Category("窗"));
            // One parameter per storage type, each named by its StorageType's string, so the
            // SetParam calls below can reach each by that name.
            foreach (StorageType storageType in new[] { StorageType.Integer, StorageType.Double, StorageType.String, StorageType.ElementId })
            {
                el.Parameters.Add(new Parameter(storageType.ToString(), group, storageType));
            }

            // Two values differ from their storage: the string "3" goes into Integer and reads
            // back as "3", and the int 42 goes into String and reads back as "42".
            ParameterOp.SetParam(el, "Integer", "3", group);
            ParameterOp.SetParam(el, "Double", 2.5, group);
            ParameterOp.SetParam(el, "String", 42, group);
            ParameterOp.SetParam(el, "ElementId", el.Id, group);

            Assert.Equal("3", ParameterOp.GetInstParameter(el, "Integer"));
            Assert.Equal(2.5, ParameterOp.GetParamAsDouble(el, "Double", group));
            Assert.Equal("42", ParameterOp.GetInstParameter(el, "String"));
            // The ElementId parameter is expected to read back as the integer value of the stored
            // id.
            Assert.Equal(el.Id.IntegerValue.ToString(), ParameterOp.GetInstParameter(el, "ElementId"));
        }
    }
}
