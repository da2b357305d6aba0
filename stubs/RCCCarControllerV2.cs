// RCCCarControllerV2 — plain stand-in for the vehicle physics package (no wheels, no steering): while canControl,
// Up/Down arrow held drives the Rigidbody along the car's forward/backward up to maxspeed (km/h); otherwise it brakes
// to a stop. speed is |velocity| in km/h.
using System;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float motorInput, speed, maxspeed = 90f, acceleration = 8f, brake = 10f;
    public Rigidbody Rigidbody => GetComponent<Rigidbody>();

    void Awake()
    {
        if (!GetComponent<Rigidbody>()) gameObject.AddComponent<Rigidbody>();
    }

    void Update()
    {
        var rb = Rigidbody;
        Vector3 v = rb.velocity, f = transform.forward;
        float s = v.x * f.x + v.y * f.y + v.z * f.z, max = maxspeed / 3.6f, dt = Time.deltaTime;
        motorInput = !canControl ? 0f : Input.GetKey(KeyCode.UpArrow) ? 1f : Input.GetKey(KeyCode.DownArrow) ? -1f : 0f;
        if (motorInput != 0f) s = Math.Clamp(s + motorInput * acceleration * dt, -max, max);
        else s = s > 0 ? Math.Max(0f, s - brake * dt) : Math.Min(0f, s + brake * dt);
        rb.velocity = f * s;
        speed = Math.Abs(s) * 3.6f;
    }
}
