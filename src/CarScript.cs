/*
 * Breaks a car apart on its first hard impact by turning off every wheel joint found among its
 * children.
 */
using UnityEngine;

public class CarScript : MonoBehaviour
{
    public Rigidbody2D car;
    private float velocity;
    public WheelJoint2D[] wheels;

    private bool entered;
    void Start()
    {
        this.car = GetComponent<Rigidbody2D>();
        this.wheels = this.car.gameObject.GetComponentsInChildren<WheelJoint2D>();
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // Slower hits leave entered false, so only the first impact at speed 8 or more detaches
        // the wheels.
        if (entered)
            return;
        this.velocity = this.car.velocity.magnitude;
        if (this.velocity >= 8f)
        {
            foreach (WheelJoint2D wheel in this.wheels)
                wheel.enabled = false;
            entered = true;
        }
    }
}
