// Part of the stand-in for Unity's engine API: the attributes scripts put on their classes and fields.
// SerializeField marks a field that Instantiate copies; RequireComponent makes AddComponent add the named components first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string _menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type _requiredComponent)
		{
			m_Type0 = _requiredComponent;
		}

		public RequireComponent(Type _requiredComponent, Type _requiredComponent2)
		{
			m_Type0 = _requiredComponent;
			m_Type1 = _requiredComponent2;
		}
	}
}
