// Stand-in for UnityScript.Lang, the UnityScript runtime library, which no registry here serves: only
// the members that the game's scripts call, doing the work by reflection.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public Array(params object[] items)
		{
			foreach (object item in items)
			{
				InnerList.Add(item);
			}
		}

		// As a script array: reading past the end gives null, writing past it grows the array.
		public object this[int index]
		{
			get { return index >= 0 && index < InnerList.Count ? InnerList[index] : null; }
			set
			{
				while (InnerList.Count <= index)
				{
					InnerList.Add(null);
				}
				InnerList[index] = value;
			}
		}

		// Setting the length cuts the array to it or pads it with null, as in UnityScript.
		public int length
		{
			get { return InnerList.Count; }
			set
			{
				while (InnerList.Count > value)
				{
					InnerList.RemoveAt(InnerList.Count - 1);
				}
				while (InnerList.Count < value)
				{
					InnerList.Add(null);
				}
			}
		}

		public int Push(object item)
		{
			InnerList.Add(item);
			return InnerList.Count;
		}

		public int push(object item)
		{
			return Push(item);
		}

		public object Shift()
		{
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}

		public void Sort()
		{
			InnerList.Sort();
		}

		public void Reverse()
		{
			InnerList.Reverse();
		}
	}

	public static class Extensions
	{
		public static int get_length(string value)
		{
			return value.Length;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value.Trim(), System.Globalization.CultureInfo.InvariantCulture);
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}
	}

	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			BindingFlags flags = BindingFlags.Public | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
			object instance = target is Type ? null : target;
			PropertyInfo property = type.GetProperty(name, flags);
			if (property != null)
			{
				return property.GetValue(instance);
			}
			FieldInfo field = type.GetField(name, flags);
			return field == null ? null : field.GetValue(instance);
		}

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			Type type = target as Type ?? target.GetType();
			BindingFlags flags = BindingFlags.Public | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo best = null;
			int bestScore = -1;
			foreach (MethodInfo method in type.GetMethods(flags))
			{
				if (method.Name != name || method.IsGenericMethodDefinition)
				{
					continue;
				}
				int score = Fit(method.GetParameters(), args);
				if (score > bestScore)
				{
					best = method;
					bestScore = score;
				}
			}
			if (best == null)
			{
				throw new MissingMethodException(type.Name, name);
			}
			ParameterInfo[] parameters = best.GetParameters();
			object[] coerced = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				coerced[i] = RuntimeServices.Coerce(args[i], parameters[i].ParameterType);
			}
			return best.Invoke(target is Type ? null : target, coerced);
		}

		// How well the runtime types of the arguments fit the parameters: -1 for not at all.
		static int Fit(ParameterInfo[] parameters, object[] args)
		{
			if (parameters.Length != args.Length)
			{
				return -1;
			}
			int score = 1;
			for (int i = 0; i < args.Length; i++)
			{
				Type wanted = parameters[i].ParameterType;
				object arg = args[i];
				if (arg == null)
				{
					if (wanted.IsValueType)
					{
						return -1;
					}
				}
				else if (arg.GetType() == wanted)
				{
					score += 3;
				}
				else if (wanted.IsInstanceOfType(arg))
				{
					score += 2;
				}
				else if (RuntimeServices.IsNumber(arg) && wanted.IsPrimitive)
				{
					score += 1;
				}
				else
				{
					return -1;
				}
			}
			return score;
		}

		public static IEnumerator GetEnumerator(object target)
		{
			if (target is TextReader)
			{
				return ReadLines((TextReader)target);
			}
			if (target is IList)
			{
				return new ListUpdateableEnumerator((IList)target);
			}
			return ((IEnumerable)target).GetEnumerator();
		}

		static IEnumerator ReadLines(TextReader reader)
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				yield return line;
			}
		}

		// Writes a changed element back into the list that a for…in loop walks.
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListUpdateableEnumerator list = enumerator as ListUpdateableEnumerator;
			if (list != null)
			{
				list.Update(newValue);
			}
		}

		// A script loop over a list walks it by index, so the loop may change the list as it goes.
		class ListUpdateableEnumerator : IEnumerator
		{
			readonly IList list;
			int index = -1;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current { get { return list[index]; } }

			public bool MoveNext()
			{
				return ++index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Update(object newValue)
			{
				if (index < list.Count)
				{
					list[index] = newValue;
				}
			}
		}

		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (!change.Propagate())
				{
					break;
				}
			}
		}

		public abstract class ValueTypeChange
		{
			internal abstract bool Propagate();
		}

		// A value type that was changed in a copy and has to be written back into the member it came from;
		// the chain stops at the first value that is not a value type, as a reference needs no writing back.
		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object Target;
			readonly string Member;
			readonly object Value;

			public MemberValueTypeChange(object target, string member, object value)
			{
				Target = target;
				Member = member;
				Value = value;
			}

			internal override bool Propagate()
			{
				if (!(Value is ValueType))
				{
					return false;
				}
				RuntimeServices.SetProperty(Target, Member, Value);
				return true;
			}
		}
	}
}
