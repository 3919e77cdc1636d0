/*
 * Reads and writes Revit element parameters by matching each parameter's definition name to the
 * given string. Type lookups use the element itself when it is an ElementType; otherwise they look
 * up its type through its document. GetParameter checks the type first and then falls back to the
 * instance. Each method acts on the first matching parameter in enumeration order, except
 * GetParamAsDouble's fallback, and each catch block rethrows the exception unchanged.
 */
using Autodesk.Revit.DB;

namespace RevitOP
{
    public class ParameterOp
    {
        public static string GetTypeParameter(Element el, string pName)
        {
            if (el == null || pName == null) return null;
            try
            {
                // Elements with no resolvable type produce null here, so the method returns null
                // instead of searching.
                ElementType elementType = el is ElementType ? el as ElementType : el.Document.GetElement(el.GetTypeId()) as ElementType;
                if (elementType == null) return null;
                foreach (Parameter p in elementType.Parameters)
                {
                    if (p.Definition.Name == pName)
                    {
                        // The formatted value from AsValueString is preferred; when it is null or
                        // empty, the raw AsString value is returned instead.
                        return string.IsNullOrEmpty(p.AsValueString()) ? p.AsString() : p.AsValueString();
                    }
                }
                return null;
            }
            catch
            {
                throw;
            }
        }

        public static string GetInstParameter(Element el, string pName)
        {
            if (el == null || pName == null) return null;
            try
            {
                foreach (Parameter p in el.Parameters)
                {
                    if (p.Definition.Name == pName)
                    {
                        return string.IsNullOrEmpty(p.AsValueString()) ? p.AsString() : p.AsValueString();
                    }
                }
                return null;
            }
            catch
            {
                throw;
            }
        }

        public static string GetInstParameter(Element el, string pName, BuiltInParameterGroup builtInParameterGroup)
        {
            if (el == null || pName == null) return null;
            try
            {
                foreach (Parameter p in el.Parameters)
                {
                    // A parameter must match both name and group, so a same-named parameter in
                    // another group is skipped.
                    if (p.Definition.Name != pName) continue;
                    if (p.Definition.ParameterGroup != builtInParameterGroup) continue;
                    return string.IsNullOrEmpty(p.AsValueString()) ? p.AsString() : p.AsValueString();
                }
                return null;
            }
            catch
            {
                throw;
            }
        }

        public static double GetParamAsDouble(Element el, string pName, BuiltInParameterGroup builtInParameterGroup)
        {
            if (el == null || string.IsNullOrEmpty(pName)) return 0;
            try
            {
                double val = 0;
                foreach (Parameter p in el.Parameters)
                {
                    // A match in the requested group returns at once; otherwise the last
                    // same-named parameter's value is kept. For example, with "Width" in groups A
                    // and B and group C requested, B's value is returned, and with no name match
                    // at all the result is 0.
                    if (p.Definition.Name == pName)
                    {
                        if (p.Definition.ParameterGroup == builtInParameterGroup)
                        {
                            return p.AsDouble();
                        }
                        val = p.AsDouble();
                    }
                }
                return val;
            }
            catch
            {
                throw;
            }
        }

        public static void SetParam(Element el, string pName, object pValue, BuiltInParameterGroup builtInParameterGroup)
        {
            if (el == null || string.IsNullOrEmpty(pName)) return;
            try
            {
                foreach (Parameter p in el.Parameters)
                {
                    if (p.Definition.Name != pName) continue;
                    if (p.Definition.ParameterGroup != builtInParameterGroup) continue;

                    // Parameter.Set must run inside an open Revit transaction. The value is
                    // converted to suit the parameter's storage type, and only the first
                    // name-and-group match is written.
                    switch (p.StorageType)
                    {
                        case StorageType.Integer: p.Set(System.Convert.ToInt32(pValue)); break;
                        case StorageType.Double: p.Set(System.Convert.ToDouble(pValue)); break;
                        case StorageType.ElementId: p.Set(pValue as ElementId); break;
                        case StorageType.String: p.Set(pValue.ToString()); break;
                        default: break;
                    }
                    return;
                }
            }
            catch
            {
                throw;
            }
        }

        public static string GetParameter(Element el, string pName)
        {
            // Unlike the other getters, this one returns an empty string rather than null when
            // nothing is found.
            if (el == null || string.IsNullOrEmpty(pName)) return string.Empty;
            try
            {
                string val = null;
                // Passing the resolved type to GetTypeParameter makes it use that type directly,
                // without a second lookup.
                ElementType etype = el is ElementType ? el as ElementType : el.Document.GetElement(el.GetTypeId()) as ElementType;
                if (etype != null)
                {
                    val = GetTypeParameter(etype, pName);
                }
                // An empty type value counts as not found, so a same-named instance parameter is
                // tried next.
                if (!string.IsNullOrEmpty(val)) return val;

                // 实例参数
                val = GetInstParameter(el, pName);
                if (!string.IsNullOrEmpty(val)) return val;

                return string.Empty;
            }
            catch
            {
                throw;
            }
        }
    }
}
