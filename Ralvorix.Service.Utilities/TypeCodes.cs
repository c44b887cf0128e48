/*
 * Caches common reflection Type objects and the executing assembly, together with a private table
 * that maps primitive and string types to integer codes.
 */
using System;

using System.Collections.Generic;




internal static class TypeCodes
{
	public static readonly Type ObjectType = typeof(object);

	public static readonly Type ValueTypeType = typeof(ValueType);

	public static readonly Type EnumType = typeof(Enum);

	/// <summary>
	/// This is the open generic definition, so it matches the results of GetGenericTypeDefinition,
	/// not closed types such as int?.
	/// </summary>
	public static readonly Type NullableType = typeof(Nullable<>);

	public static readonly Type VoidType = typeof(void);

	public static readonly System.Reflection.Assembly ExecutingAssembly = typeof(TypeCodes).Assembly;

	private static class PrimitiveCodes
	{
		/// <summary>
		/// Sixteen entries. The node classes pass the same values to their base, for example byte
		/// 12, short 26 and UIntPtr 20. Any other type has no entry.
		/// </summary>
		public static readonly Dictionary<Type, int> CodeByType = new Dictionary<Type, int> { { typeof(object), 7 }, { typeof(byte), 12 }, { typeof(sbyte), 17 }, { typeof(short), 26 }, { typeof(int), 1 }, { typeof(long), 13 }, { typeof(ushort), 16 }, { typeof(uint), 3 }, { typeof(ulong), 14 }, { typeof(IntPtr), 0 }, { typeof(UIntPtr), 20 }, { typeof(float), 22 }, { typeof(double), 8 }, { typeof(bool), 15 }, { typeof(char), 6 }, { typeof(string), 10 } };
	}
}
