/*
 * Drives a multi-wheel vehicle from fields that other code sets. Each frame, Update turns
 * accelerator, brake and steer into steer angles, brake torques and motor torques on the
 * WheelColliders under the wheels array, then spins the matching visibleWheels by each collider's
 * rpm. applyBreak and releaseBreak set brake and toggle the tail lights, and braking also switches
 * which center of mass is used. Start adds the single AudioSource that every sound method reuses,
 * so those methods need Start to have run first.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SimpleDriveScript : MonoBehaviour
{
    public Transform[] wheels;
    public Transform[] visibleWheels;
    public AudioClip lifter;
    public AudioClip reverse;
    public AudioClip garbageSound;

    public GameObject tailLights;
    public GameObject reverseLights;
    public float engineStart;
    public GameObject gameover;
    public float enginePower = 30f;
    public float brakeValue = .05f;
    public float maxSteer = 25f;
    public float divider = 10;
    public float power, brake, steer, busSpeed;
    public bool raceOn;
    public float accelerator;
    RaycastHit hit;

    public Vector3 centerOfMass_, centerOfMass_brake;
    private Vector3 CenterOfMass;
    // Use this for initialization
    void Start()
    {
        CenterOfMass = centerOfMass_;
        gameObject.AddComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs before CenterOfMass is changed below, so a change caused by braking takes
        // effect on the next frame.
        GetComponent<Rigidbody>().centerOfMass = CenterOfMass;

        Vector3 up = transform.TransformDirection(Vector3.up);
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        // This casts straight down up to 20 units. Over a collider named "Object002", steer is
        // forced to zero before it reaches the front colliders.
        if (Physics.Raycast(transform.position, -up, out hit, 20))
        {
            if (hit.collider.gameObject.name == "Object002")
            {
                steer = 0;

            }
        }

        // For example, accelerator 1, enginePower 30 and engineStart 1 give 30. An engineStart of
        // 0 gives no drive torque.
        power = accelerator * enginePower*engineStart;


        // Colliders 0 and 1 are the steered pair. Indices up to 9 are used, so wheels needs at
        // least ten entries.
        GetCollider(0).steerAngle = steer;
        GetCollider(1).steerAngle = steer;


        if (brake > 0)
        {
            CenterOfMass = centerOfMass_brake;


            // The front pair gets half the brake. With mass 2000 and brakeValue .05, brake is 100,
            // so colliders 0 and 1 get 50 and colliders 2, 3, 6 and 7 get 100.
            GetCollider(0).brakeTorque = brake / 2;
            GetCollider(1).brakeTorque = brake / 2;
            GetCollider(2).brakeTorque = brake;
            GetCollider(3).brakeTorque = brake;
            GetCollider(6).brakeTorque = brake;
            GetCollider(7).brakeTorque = brake;

            GetCollider(4).motorTorque = 0;
            GetCollider(5).motorTorque = 0;
            GetCollider(8).motorTorque = 0;
            GetCollider(9).motorTorque = 0;
        }
        else
        {
            CenterOfMass = centerOfMass_;
            GetCollider(0).brakeTorque = 0;
            GetCollider(1).brakeTorque = 0;
            GetCollider(2).brakeTorque = 0;
            GetCollider(3).brakeTorque = 0;
            GetCollider(6).brakeTorque = 0;
            GetCollider(7).brakeTorque = 0;
            GetCollider(4).motorTorque = power;
            GetCollider(5).motorTorque = power;
            // Colliders 8 and 9 are only driven when the saved "Truck" value is 1 or 3. Otherwise
            // they keep their last motor torque.
            var truck = PlayerPrefs.GetInt("Truck");
            if (truck == 1||truck == 3)
            {
                GetCollider(8).motorTorque = power;
                GetCollider(9).motorTorque = power;
            }
        }

        // This holds an rpm, not a linear speed.
        busSpeed = GetCollider(1).rpm;

        for (int n = 0; n < wheels.Length; n++)
        {
            var w = getVisibleWheel(n);
            // Multiplying rpm by 6 gives degrees per second, since 1 rpm is 360 degrees per 60
            // seconds. visibleWheels must be at least as long as wheels.
            w.transform.Rotate(GetCollider(n).rpm * 6 * Time.deltaTime, 0, 0);
        }
    }
    public void applyBreak()
    {
        // Brake force scales with the body's mass.
        brake = GetComponent<Rigidbody>().mass * brakeValue;
        tailLights.SetActive(true);
    }

    public void releaseBreak()
    {
        brake = 0;
        tailLights.SetActive(false);
    }

    GameObject getWheel(int n)
    {
        return wheels[n].gameObject;
    }

    GameObject getVisibleWheel(int n)
    {
        return visibleWheels[n].gameObject;
    }

    WheelCollider GetCollider(int n)
    {
        return wheels[n].GetComponent<WheelCollider>();
    }
    public void playLifterSound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        // The clip is loaded from Resources on each call and replaces whatever the shared source
        // was playing.
        audio.clip = Resources.Load<AudioClip>("Sounds/Hydraulic Lift Up");
        audio.Play();
    }
    public void stopLifterSound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.Stop();
    }
    public void playReverseSound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.enabled = true;
        audio.clip = Resources.Load<AudioClip>("Sounds/Truck Reversing Sound Effect");
        audio.Play();
    }

    public void stopReverseSound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.Stop();
    }
    public void playGarbageSound()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.clip = Resources.Load<AudioClip>("Sounds/garbageSound");
        audio.Play();
    }

    public void loadNextLevel()
    {
        PlayerPrefs.SetString("levelState", "completed");
        Debug.Log("LevelManager--> levelComplete");
        gameover.SetActive(true);
    }
}
