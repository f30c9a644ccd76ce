// Stand-in for the obfuscator's attributes (NotConverted, NotRenamed): markers with no effect here.
using System;

[AttributeUsage(AttributeTargets.All)]
public class NotConvertedAttribute : Attribute { }

[AttributeUsage(AttributeTargets.All)]
public class NotRenamedAttribute : Attribute { }
