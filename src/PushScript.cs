/*
 * Latches pushed to true when any trigger collider enters; nothing here clears it.
 */
using UnityEngine;


public class PushScript : MonoBehaviour {
	public bool pushed;

	// Use this for initialization
	void Start () {
		pushed = false;
	}
	 
	void OnTriggerEnter2D(Collider2D trigger){
		pushed = true;
	}
}
