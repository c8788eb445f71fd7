/*
 * Sets go1 and go3 to an x velocity of 10 every frame and records go1's local position about once
 * per second.
 */
using System.Collections.Generic;
using UnityEngine;

public class RigidbodyTest: MonoBehaviour
{
    public GameObject go1;
    public GameObject go3;

    public float time;
    public List<Vector3> posRecord = new List<Vector3>();

    void Start() {
    }
	
    void Update() {
        time += Time.deltaTime;
        // Resetting to 0 drops the overshoot, so the gaps between samples drift slightly past one
        // second.
        if (time > 1) {
            posRecord.Add(go1.transform.localPosition);
            time = 0;
        }
        Run();
    }

    public void Run() {
        go1.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
        go3.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
    }

    public void OnGUI() {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Run")) {
            Run();
        }
        GUILayout.EndHorizontal();
    }
}
