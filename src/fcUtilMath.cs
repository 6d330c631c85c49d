/*
 * Holds math helpers in the partial fcUtil class. They wrap degrees into -180..180, average points
 * or clamp a point to their padded bounds, and derive yaw and 2D line angles. Generic Max, Min and
 * Clamp work through IComparable. GetYawAngle and GetAngleBeetwinLines both finish through
 * AdjustDegree.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static partial class fcUtil
{
	public static class Math
	{
		/// <summary>
		/// Steps by 360 until the value lies in [-180, 180]. For example 190 gives -170, -540 gives
		/// -180, and 180 stays 180.
		/// </summary>
		public static float AdjustDegree(float degree)
		{
			for (; degree < -180.0f; degree += 360.0f)
				;
			for (; 180.0f < degree; degree -= 360.0f)
				;
			return degree;
		}
		
		/// <summary>
		/// 입력한 Point들의 중심값을 반환
		/// </summary>
		/// <param name='points'>
		/// Points.
		/// </param>
		public static Vector3 GetPointsCenter(List< Vector3 > points)
		{
			Vector3 sumOfPoints = Vector3.zero;
			foreach(Vector3 point in points)
				sumOfPoints += point;
			
			// An empty list returns Vector3.zero instead of dividing by zero.
			if (0 < points.Count)
				sumOfPoints /= (float)points.Count;
			
			return sumOfPoints;
		}
		
		// input을 margin이 포함된 범위로 clamp
		public static Vector3 ClampByPoints(Vector3 input, List<Vector3> points, Vector3 margin)
		{
			// With no points, input is returned unchanged.
			if (0 >= points.Count)
				return input;
		
			Vector3 minExtern = new Vector3(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
			Vector3 maxExtern = new Vector3(Mathf.NegativeInfinity, Mathf.NegativeInfinity, Mathf.NegativeInfinity);
			
			foreach(Vector3 point in points)
			{
				minExtern = Vector3.Min(minExtern, point);
				maxExtern = Vector3.Max(maxExtern, point);
			}
			
			// Clamps each axis into the points' bounding box grown by margin. If the points span x
			// 0..10 with margin 1, an input x of 15 becomes 11.
			return Vector3.Max (
				Vector3.Min(input, maxExtern + margin)
			   ,minExtern - margin);
		}
		
		// yaw angle 구하기
		public static float GetYawAngle(Vector3 direction)
		{
			float yaw = Vector3.Angle(Vector3.forward, direction);
			// Forward gives 0, right gives +90 and left gives -90, because the cross product's y
			// sign picks the side.
			return AdjustDegree((Vector3.Cross(Vector3.forward, direction).y < 0) ? -yaw : yaw);
		}
		
		// 라인의 각도 구하기
		public static float GetLineAngle(Vector2 lineStart, Vector2 lineEnd)
		{
			// Deltas are start minus end, so the angle is that of the end-to-start vector: start
			// (0,0) and end (1,0) give 180.
			float deltaY = lineStart.y - lineEnd.y;
			float deltaX = lineStart.x - lineEnd.x;
			return Mathf.Atan2(deltaY,deltaX) * (180.0f/Mathf.PI);
		}
		
		// 라인 간의 각도 구하기
		public static float GetAngleBeetwinLines(Vector2 firstLineStart, Vector2 firstLineEnd, 
		                                  Vector2 secondLineStart, Vector2 secondLineEnd)
		{
			float angle = AdjustDegree(
				GetLineAngle(firstLineStart, firstLineEnd) - 
				GetLineAngle(secondLineStart, secondLineEnd)
			);
			
			return angle;
		}
		
		// max 값 구하기
		public static T Max< T >( T v1, T v2 ) where T : IComparable { return (0 < v1.CompareTo( v2 ))? v1 : v2; }
		
		// min 값 구하기
		public static T Min< T >( T v1, T v2 ) where T : IComparable { return v1.CompareTo( v2 ) < 0 ? v1 : v2; }
		
		// value 값을 min/max 범위로 한정시키기
		public static T Clamp< T >( T v, T min, T max )  where T : IComparable
		{
			// Min is tested first, so when min exceeds max, any value below min returns min.
			return v.CompareTo( min ) < 0 ? min
				 : 0 < v.CompareTo( max ) ? max
				 : v;
		}
		
	}
}
