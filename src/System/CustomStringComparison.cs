/*
 * Six string comparison modes numbered 0 to 5, marked serializable and COM-visible, declared
 * inside namespace System.
 */
using System;
using System.Runtime.InteropServices;

namespace System
{
	[ComVisible(true), Serializable]
	public enum CustomStringComparison
	{
		CurrentCulture,
		CurrentCultureIgnoreCase,
		InvariantCulture,
		InvariantCultureIgnoreCase,
		Ordinal,
		OrdinalIgnoreCase
	}
}
