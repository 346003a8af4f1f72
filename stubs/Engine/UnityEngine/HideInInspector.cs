// Engine stand-in: the editor's HideInInspector attribute (a mark only).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspectorAttribute : Attribute { }
}
