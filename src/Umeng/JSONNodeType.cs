/*
 * Values run from 1 to 7, so default(JSONNodeType), which is 0, matches no member.
 */
using System;
using System.Xml.Serialization;

namespace Umeng{
public enum JSONNodeType
{
	Array = 1,
	Object = 2,
	String = 3,
	Number = 4,
	NullValue = 5,
	Boolean = 6,
	None = 7
}
}
