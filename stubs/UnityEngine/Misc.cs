// Stand-in for the small engine namespaces src names: UnityEngine.Serialization, .Assertions, .Rendering, .Playables and .U2D.
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		/// <summary>
		/// The old name is dropped here; Unity keeps it in oldName.
		/// </summary>
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool condition, string message = null) { if (!condition) throw new Exception("Assertion failed. " + message); }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Playables
{
	public enum PlayState { Paused, Playing }
}

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object { }
}
