using UnityEngine;

/// <summary>
/// Its only method is an empty Start, so attaching it does nothing.
/// </summary>
public class HertzTestCenter : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	}
}
