// Stand-in for NGUI's DoNotObfuscateNGUI attribute (a marker for obfuscators; does nothing).
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class DoNotObfuscateNGUIAttribute : Attribute
{
}
