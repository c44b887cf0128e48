/*
 * Treats two SoftwareUni records as the same software when name, publisher and application id
 * match ignoring case and OSType matches; Id, Approved and Added play no part.
 */
using System.Collections.Generic;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Domain;

public class SoftwareUniComparer : IEqualityComparer<SoftwareUni>
{
	public bool Equals(SoftwareUni x, SoftwareUni y)
	{
		if (x == y)
		{
			return true;
		}
		if (x == null)
		{
			return false;
		}
		if (y == null)
		{
			return false;
		}
		// A subclass instance and a base instance never compare equal.
		if (x.GetType() != y.GetType())
		{
			return false;
		}
		return MyStrings.LCase(x.SoftwareName) == MyStrings.LCase(y.SoftwareName) && MyStrings.LCase(x.SoftwarePublisher) == MyStrings.LCase(y.SoftwarePublisher) && MyStrings.LCase(x.ApplicationId) == MyStrings.LCase(y.ApplicationId) && x.OSType == y.OSType;
	}

	public int GetHashCode(SoftwareUni obj)
	{
		// Null strings hash as empty and case is dropped, so Foo/Acme and FOO/ACME share a hash;
		// obj must not be null.
		return (((((((obj.SoftwareName ?? string.Empty).ToLowerInvariant().GetHashCode() * 397) ^ (obj.SoftwarePublisher ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397) ^ obj.OSType) * 397) ^ (obj.ApplicationId ?? string.Empty).ToLowerInvariant().GetHashCode());
	}
}
