/*
 * On Start, begins loading the scene "Main" asynchronously.
 */
using UnityEngine;

public class _Dev : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Application.LoadLevelAsync("Main");
	}
}
