/*
 * Behaviour with a private button field and an empty Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageScript : MonoBehaviour {

	Button	btn;
	
	void Awake() {
	}
}
