/*
 * Holds a settable fcCharacter reference, with at most one such component per GameObject.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class fcCharacterComponent : MonoBehaviour
{
	public fcCharacter p_character { get; set; }
}
