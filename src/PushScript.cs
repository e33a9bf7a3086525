using UnityEngine;


public class PushScript : MonoBehaviour {
	public bool pushed;

	// Use this for initialization
	void Start () {
		pushed = false;
	}
	 
	/// <summary>
	/// No trigger handling, so pushed stays false.
	/// </summary>
	void OnTriggerEnter2D(Collider2D trigger){
	}
}
