/*
 * Acts as a container frame whose children are created by reflection from a type name and kept in
 * order of frame time.
 */
using UnityEngine;
using System;

public class fcFrameType : fcFrameEdit
{ 
    public fcFrameType(string name,SimpleJSON.JSONNode node)
        : base(name, node)
    {
    }

    static Comparison<fcFrameEdit> age;
	protected override fcFrameEdit _AddChild(SimpleJSON.JSONNode node, string classType , string animName)
    {
		// The child class name is the given type name with an "fcFrame" prefix, so "Move" resolves
		// to fcFrameMove; an unknown name yields null and no child is made.
		Type type = Type.GetType("fcFrame"+classType);
		
		if( type == null )
		{
			return null;
		}
	 	
		// The new child gets the type name as its name, plus the node.
		return Activator.CreateInstance(type, new object[]{classType, node}) as fcFrameEdit;
    }

    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        return true;
    }

    /// <summary>
    /// 按时间排序已经存入数组的Frame
    /// </summary>
    public override void Sort()
    {
        _listChilds.Sort(delegate(fcFrameEdit x, fcFrameEdit y)
        {
            // Every child must be an fcFrameBase, or this cast throws during the sort.
            float frameTimeX = ((fcFrameBase)x).p_frameTime;
            float frameTimeY = ((fcFrameBase)y).p_frameTime;
            return frameTimeX.CompareTo(frameTimeY);
        });
     }

    /// <summary>
    /// 更新Frame,包括计算当前的位置等
    /// </summary>
    /// <param name="currentTime">当前时间（如果时间已经大于当前最在Frame的时间，则返回false）</param>
    /// <returns>如果时间已经大于当前最在Frame的时间，则返回false(再返回true,不然动画会有点不正常)</returns>
    public virtual bool Update(float currentTime,GameObject currentObject)
    {
        return true;
    }
}
