using UnityEngine;

/// <summary>
/// Removes its object 1.3 s after it appears.
/// </summary>
public class TextDell : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Destroy(gameObject,1.3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
