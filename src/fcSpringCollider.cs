/*
 * Marks a sphere at this object's position, of radius _collider_radius, that spring bone tips are
 * pushed out of.
 */
using UnityEngine;

public class fcSpringCollider : MonoBehaviour {
	public float _collider_radius = 0.1f;
}
