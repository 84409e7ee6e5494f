// Stand-in for Boo.Lang and Boo.Lang.Runtime, the UnityScript compiler's runtime libraries, which no
// registry here serves: only the members that the game's scripts call, doing the work by reflection.
using System;
using System.Reflection;

namespace Boo.Lang
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
	public class DuckTypedAttribute : Attribute
	{
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Instance = BindingFlags.Public | BindingFlags.Instance;

		public static object Invoke(object target, string name, object[] args)
		{
			return UnityScript.Lang.UnityRuntimeServices.Invoke(target, name, args, null);
		}

		public static void SetProperty(object target, string name, object value)
		{
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name, Instance);
			if (property != null && property.CanWrite)
			{
				property.SetValue(target, Coerce(value, property.PropertyType));
				return;
			}
			FieldInfo field = type.GetField(name, Instance);
			if (field == null)
			{
				throw new MissingMemberException(type.Name, name);
			}
			field.SetValue(target, Coerce(value, field.FieldType));
		}

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (IsNumber(value) && (type.IsPrimitive || type == typeof(decimal)))
			{
				return Convert.ChangeType(value, type);
			}
			throw new InvalidCastException("Cannot cast " + value.GetType() + " to " + type);
		}

		public static object CheckCast(Type type, object value)
		{
			if (value != null && !type.IsInstanceOfType(value))
			{
				throw new InvalidCastException("Cannot cast " + value.GetType() + " to " + type);
			}
			return value;
		}

		internal static bool IsNumber(object value)
		{
			return value is int || value is float || value is double || value is long || value is short || value is byte || value is uint || value is ulong || value is decimal || value is sbyte || value is ushort;
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is double || rhs is double)
				{
					return Arithmetic(operatorName, Convert.ToDouble(lhs), Convert.ToDouble(rhs));
				}
				if (lhs is float || rhs is float)
				{
					return (float)Arithmetic(operatorName, Convert.ToDouble(lhs), Convert.ToDouble(rhs));
				}
				return (int)Arithmetic(operatorName, Convert.ToDouble(lhs), Convert.ToDouble(rhs));
			}
			throw new InvalidOperationException(operatorName + " is not defined for " + lhs + " and " + rhs);
		}

		/// <summary>
		/// Only addition and subtraction are handled in this stub, and anything else throws, while
		/// Boo's runtime also resolves the other arithmetic operators and user-defined operator
		/// methods.
		/// </summary>
		static double Arithmetic(string operatorName, double lhs, double rhs)
		{
			switch (operatorName)
			{
				case "op_Addition": return lhs + rhs;
				case "op_Subtraction": return lhs - rhs;
			}
			throw new InvalidOperationException(operatorName);
		}

		public static bool ToBool(object value)
		{
			if (value == null)
			{
				return false;
			}
			if (value is bool)
			{
				return (bool)value;
			}
			if (IsNumber(value))
			{
				return Convert.ToDouble(value) != 0;
			}
			if (value is string)
			{
				return ((string)value).Length != 0;
			}
			if (value is UnityEngine.Object)
			{
				return (bool)(UnityEngine.Object)value;
			}
			return true;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			bool lhsNull = lhs == null || (lhs is UnityEngine.Object && !(bool)(UnityEngine.Object)lhs);
			bool rhsNull = rhs == null || (rhs is UnityEngine.Object && !(bool)(UnityEngine.Object)rhs);
			if (lhsNull || rhsNull)
			{
				return lhsNull && rhsNull;
			}
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value);
		}

		public static object GetSlice(object target, string name, object[] args)
		{
			PropertyInfo indexer = target.GetType().GetProperty(name.Length == 0 ? "Item" : name, Instance);
			return indexer.GetValue(target, args);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}
