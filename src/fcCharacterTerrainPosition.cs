/*
 * Each frame, moves its GameObject to the assigned character's terrainPosition. It stays put until
 * SetCharacter is called.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class fcCharacterTerrainPosition : MonoBehaviour {

	private fcCharacter _character;

	public void SetCharacter(fcCharacter character) { _character = character; }

	void Update() {
		if (_character != null) transform.position = _character.terrainPosition;
	}
}
