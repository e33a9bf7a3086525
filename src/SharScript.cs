/*
 * Once the quaternion z passes ±0.5, the hinge motor speed becomes z × timeScale × 100 with the
 * tilt's sign, so z -0.6 gives -60. Between those bounds the last speed is kept.
 */
using UnityEngine;
using System;

public class SharScript : MonoBehaviour {
    public HingeJoint2D hin;
    public Transform tr;
    JointMotor2D motor;
    void Start()
    {
        motor = hin.motor;
    }
    void Update()
    {
        if (tr.rotation.z <= -0.5F)
        {
            motor.motorSpeed = tr.rotation.z * Time.timeScale * 100;
            hin.motor = motor;
        }
        else if (tr.rotation.z >= 0.5f)
        {
            motor.motorSpeed = Math.Abs(tr.rotation.z * Time.timeScale * 100);
            hin.motor = motor;
        }

    }
}
