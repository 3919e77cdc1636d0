// Stand-in for the Revit host: parameters that store one value by their storage type.
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Definition
    {
        internal Definition(string name, BuiltInParameterGroup parameterGroup)
        {
            Name = name;
            ParameterGroup = parameterGroup;
        }

        public string Name { get; }

        public BuiltInParameterGroup ParameterGroup { get; }
    }

    public class Parameter
    {
        private int intValue;
        private double doubleValue;
        private string stringValue;
        private ElementId idValue;

        public Parameter(string name, BuiltInParameterGroup parameterGroup, StorageType storageType)
        {
            Definition = new Definition(name, parameterGroup);
            StorageType = storageType;
        }

        public Definition Definition { get; }

        public StorageType StorageType { get; }

        /// <summary>
        /// The text of a text parameter, else null.
        /// </summary>
        public string AsString()
        {
            return StorageType == StorageType.String ? stringValue : null;
        }

        /// <summary>
        /// The number of a Double parameter, else 0.
        /// </summary>
        public double AsDouble()
        {
            return StorageType == StorageType.Double ? doubleValue : 0;
        }

        /// <summary>
        /// The value formatted as a number, or null for text and for no element.
        /// </summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Integer: return intValue.ToString(CultureInfo.InvariantCulture);
                case StorageType.Double: return doubleValue.ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return idValue == null ? null : idValue.IntegerValue.ToString(CultureInfo.InvariantCulture);
                default: return null;
            }
        }

        public bool Set(int value)
        {
            intValue = value;
            return StorageType == StorageType.Integer;
        }

        public bool Set(double value)
        {
            doubleValue = value;
            return StorageType == StorageType.Double;
        }

        public bool Set(ElementId value)
        {
            idValue = value;
            return StorageType == StorageType.ElementId;
        }

        public bool Set(string value)
        {
            stringValue = value;
            return StorageType == StorageType.String;
        }
    }
}
