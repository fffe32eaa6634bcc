// Stand-in for the KV inspector attributes: they only mark fields and do nothing at run time.
using System;

namespace KV
{
    public class VisibilityWithBoolAttribute : Attribute
    {
        public VisibilityWithBoolAttribute(string boolField, bool visibleWhen = true) { }
    }

    public class VisibilityWithEnumAttribute : Attribute
    {
        public VisibilityWithEnumAttribute(string enumField, bool visibleWhen, params int[] values) { }
    }

    public class VisibilityWithBoolAndEnumAttribute : Attribute
    {
        public VisibilityWithBoolAndEnumAttribute(string boolField, bool boolVisibleWhen, string enumField, bool enumVisibleWhen, int value) { }
    }
}
