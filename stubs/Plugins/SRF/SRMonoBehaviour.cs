// Stand-in for the SRF utility library's SRMonoBehaviour (SRF): a MonoBehaviour with its GameObject and Transform cached.
using UnityEngine;

namespace SRF
{
	public abstract class SRMonoBehaviour : MonoBehaviour
	{
		GameObject _gameObject;
		Transform _transform;

		public GameObject CachedGameObject { get { return _gameObject != null ? _gameObject : (_gameObject = gameObject); } }
		public Transform CachedTransform { get { return _transform != null ? _transform : (_transform = transform); } }
	}
}
