// Engine stand-in: the editor's SerializeField attribute (a mark only).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeFieldAttribute : Attribute { }
}
