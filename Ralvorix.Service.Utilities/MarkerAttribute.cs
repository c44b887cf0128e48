/*
 * Attribute with no fields or arguments; it carries only its presence.
 */
using System;


[cu]
internal sealed class MarkerAttribute : System.Attribute
{
	public MarkerAttribute() { }
}
