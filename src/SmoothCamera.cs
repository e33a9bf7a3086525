/*
 * Each frame compares the world point at the viewport centre, at the target's depth, with a spot
 * 0.75 above the target shifted by offsetX. It then SmoothDamps the camera by that difference over
 * dampTime. Without a target the camera stays still.
 */
using UnityEngine;

public class SmoothCamera : MonoBehaviour
{
    public Transform target;
	public float offsetX;
	public float dampTime = 0.15F;
	private Vector3 velocity = Vector3.zero;

	void Update ()
	{
        if (target)
        {


            Vector3 point = GetComponent<Camera>().WorldToViewportPoint(new Vector3(target.position.x, target.position.y + 0.75f, target.position.z));
            Vector3 delta = new Vector3(target.position.x + offsetX, target.position.y+ 0.75f, target.position.z) - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
		    Vector3 destination = transform.position + delta;
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
	}
}
