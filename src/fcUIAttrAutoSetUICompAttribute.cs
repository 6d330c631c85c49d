/*
 * Field-only attribute holding the name of an object to find and an optional parent object name,
 * which is empty when not given.
 */
using UnityEngine;


[System.AttributeUsage(System.AttributeTargets.Field)]
public class fcUIAttrAutoSetUICompAttribute : System.Attribute
{
	public readonly string _parentObj_name = string.Empty;
	public readonly string _findObj_name = string.Empty;

	public fcUIAttrAutoSetUICompAttribute(string findObjname, string parentName = "" )
	{
		_parentObj_name = parentName;
		_findObj_name = findObjname;
	}
}
