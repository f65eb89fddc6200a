/*
 * Converts objects to SimpleJSON nodes and back by reflection: ToNode and FromNode each test the
 * type in a fixed order (string, bool, enum, numbers, lists and arrays, then any other object by
 * its fields) and recurse into elements and fields.
 */
using System;
using System.Collections;
using System.Reflection;
using RalraLia;
using SimpleJSON;

namespace GFramework
{
	/// <summary>
	/// Turns the public instance fields of an object into JSON text and back: numbers, strings, bools,
	/// enums (written by name, read by name or number), arrays, lists and nested objects. A key missing
	/// from the JSON keeps the field's default.
	/// </summary>
	public static class JsonClass
	{
		public static string SerializeObject(object obj)
		{
			JSONNode node = ToNode(obj);
			return node != null ? node.ToString() : "null";
		}

		public static T DeserializeObject<T>(JSONNode node)
		{
			return (T)FromNode(typeof(T), node);
		}

		static JSONNode ToNode(object value)
		{
			if (value == null)
				return null;

			Type type = value.GetType();
			if (value is string)
				return new JSONData((string)value);
			if (value is bool)
				return new JSONData((bool)value);
			if (ReflectionWrapper.IsEnum(ref type))
				return new JSONData(value.ToString());
			if (value is int)
				return new JSONData((int)value);
			if (value is float)
				return new JSONData((float)value);
			// Other primitives, such as uint or double, are written as doubles: a uint 5 becomes
			// 5.
			if (type.IsPrimitive)
				return new JSONData(Convert.ToDouble(value));

			// Arrays and lists both land here; null items are dropped, so [a, null, b] writes two
			// elements.
			if (value is IList)
			{
				JSONArray array = new JSONArray();
				foreach (object item in (IList)value)
				{
					JSONNode child = ToNode(item);
					if (child != null)
						array.Add(child);
				}
				return array;
			}

			JSONClass obj = new JSONClass();
			foreach (FieldInfo field in ReflectionWrapper.GetFields(ref type))
			{
				if (field.IsStatic)
					continue;
				JSONNode child = ToNode(field.GetValue(value));
				if (child != null)
					obj.Add(field.Name, child);
			}
			return obj;
		}

		static object FromNode(Type type, JSONNode node)
		{
			if (node == null)
				return ReflectionWrapper.IsValueType(ref type) ? Activator.CreateInstance(type) : null;

			if (type == typeof(string))
				return node.Value;
			if (type == typeof(bool))
				return node.AsBool;
			if (ReflectionWrapper.IsEnum(ref type))
			{
				int number;
				// Numeric text is tried first, so "1" reads as the value 1; otherwise Enum.Parse
				// takes the name and throws on an unknown one.
				if (int.TryParse(node.Value, out number))
					return Enum.ToObject(type, number);
				return Enum.Parse(type, node.Value);
			}
			if (type == typeof(float))
				return node.AsFloat;
			if (type.IsPrimitive)
				return Convert.ChangeType(node.AsDouble, type);

			if (type.IsArray)
			{
				Type elementType = type.GetElementType();
				Array array = Array.CreateInstance(elementType, node.Count);
				for (int i = 0; i < node.Count; i++)
				{
					array.SetValue(FromNode(elementType, node[i]), i);
				}
				return array;
			}

			Type listType = typeof(IList);
			if (ReflectionWrapper.IsAssignableFrom(ref listType, ref type))
			{
				IList list = (IList)Activator.CreateInstance(type);
				// Only a generic list with one type argument fits; its element type comes from
				// that argument.
				Type elementType = type.GetGenericArguments()[0];
				for (int i = 0; i < node.Count; i++)
				{
					list.Add(FromNode(elementType, node[i]));
				}
				return list;
			}

			object obj = Activator.CreateInstance(type);
			foreach (FieldInfo field in ReflectionWrapper.GetFields(ref type))
			{
				if (field.IsStatic)
					continue;
				JSONNode child = node[field.Name];
				// An absent key compares equal to null, so the field keeps its constructed value:
				// SkillEffectConfig.Multiply stays 1.
				if (child != null)
					field.SetValue(obj, FromNode(field.FieldType, child));
			}
			return obj;
		}
	}
}
