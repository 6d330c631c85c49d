/*
 * Searches a GameObject's hierarchy depth-first and returns the first object whose name matches,
 * checking the parent itself before any child.
 */
using UnityEngine;

public static partial class fcUtil
{
	public static class GameObject
	{
		public static UnityEngine.GameObject FindChild(UnityEngine.GameObject parentObj, string strChildName)
		{
			if (null == parentObj)
			{
				return null;
			}
			
			if (parentObj.name == strChildName)
			{
				return parentObj;
			}
			
			foreach (Transform tempTransform in parentObj.transform)
			{
				if (null == tempTransform)
				{
					continue;
				}
				
				// A hit in an earlier child's subtree wins over later siblings.
				UnityEngine.GameObject result = FindChild(tempTransform.gameObject, strChildName);
				if (null != result)
					return result;
			}
			
			return null;
		}
	}
}
