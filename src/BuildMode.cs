/*
 * Makes its object follow the mouse while takeBuild is on; takePos and NottakePos switch it on and
 * off.
 */
using UnityEngine;

public class BuildMode : MonoBehaviour
{
    public bool takeBuild;

    private Transform mmPos;

    void Start()
    {
        this.mmPos = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (takeBuild)
        {
            // Adding 10 to the mouse z places the point 10 units in front of the camera.
            this.mmPos.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 10));
        }
    }

    public void takePos()
    {
        takeBuild = true;
    }

    public void NottakePos()
    {
        takeBuild = false;
    }
}
