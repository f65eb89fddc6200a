/*
 * Static wrappers that pass System.Type queries straight through. The type is taken by ref but
 * never reassigned, so the caller's variable is unchanged. GetField, GetFields and GetMembers use
 * the overloads without binding flags, which return public members only.
 */
using System;
using System.Reflection;

namespace RalraLia
{
	public static class ReflectionWrapper
	{
		public static FieldInfo GetField(ref Type type, string name)
		{
			return type.GetField(name);
		}

		public static FieldInfo[] GetFields(ref Type type)
		{
			return type.GetFields();
		}

		public static bool IsClass(ref Type type)
		{
			return type.IsClass;
		}

		public static bool IsEnum(ref Type type)
		{
			return type.IsEnum;
		}

		public static bool IsValueType(ref Type type)
		{
			return type.IsValueType;
		}

		public static Type GetBaseType(ref Type type)
		{
			return type.BaseType;
		}

		public static MemberInfo[] GetMembers(ref Type type)
		{
			return type.GetMembers();
		}

		/// <summary>
		/// True when a value of type toCompare can be stored in a variable of type current, e.g.
		/// current object and toCompare string.
		/// </summary>
		public static bool IsAssignableFrom(ref Type current, ref Type toCompare)
		{
			return current.IsAssignableFrom(toCompare);
		}
	}
}
