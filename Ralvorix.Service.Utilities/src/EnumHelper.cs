using System;
using System.ComponentModel;
using System.Reflection;

namespace Ralvorix.Service.Utilities;

/// <summary>
/// Generic solution to converting enum to a useful string
/// </summary>
public static class EnumHelper
{
	/// <summary>
	/// Return the description of the enum
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	/// <param name="value">Enum object</param>
	/// <returns>Enum description</returns>
	public static string GetDescription<T>(this T value)
	{
		if (value == null)
		{
			return string.Empty;
		}

		// GetField returns null for values that are not one named member, such as combined flags
		// or undefined numbers; these fall back to ToString.
		FieldInfo field = value.GetType().GetField(value.ToString());

		if (field == null)
		{
			return value.ToString();
		}

		DescriptionAttribute[] attribs = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

		return attribs.Length > 0 ? attribs[0].Description : value.ToString();
	}

	/// <summary>
	/// Return a string to a proper value of the enum
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	/// <param name="value">Enum value</param>
	/// <returns>Return an object from the enum value string</returns>
	public static T ParseEnum<T>(this string value)
	{
		// Throws on null, empty or unknown names; numeric strings parse even when no member has
		// that value.
		return (T)Enum.Parse(typeof(T), value, ignoreCase: true);
	}
}
