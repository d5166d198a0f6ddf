/*
 * Field attribute that only stores flags for requiring a value, automatic injection (optionally
 * from children), and finding all matches.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SerializationOptions : Attribute
{
	public bool RequireNotNull { get; set; }

	public bool AutoInject { get; set; }

	public bool AutoInjectFromChildren { get; set; }

	public bool FindAll { get; set; }
}
