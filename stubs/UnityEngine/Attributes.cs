// Stand-in for Unity's engine API: attributes and enums the scripts use.
using System;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// Only two of Unity's languages, kept at Unity's values.
	/// </summary>
	public enum SystemLanguage { English = 10, French = 14 }

	public enum KeyCode
	{
		Backspace = 8,
		Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		P = 112,
		Keypad1 = 257, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6
	}
}
