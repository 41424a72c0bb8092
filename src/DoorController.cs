/*
 * Switches an office door between open and shut: each call swaps the door and button materials,
 * plays sounds, sets isShut and shifts the night's power drain rate. DoorButton chooses CloseDoor
 * or OpenDoor from isShut, which keeps the two calls alternating.
 */
using UnityEngine;

public class DoorController : MonoBehaviour
{
    public MeshRenderer doorRender;
    public Material matDoorOpen;
    public Material matDoorShut;

    public MeshRenderer[] doorButtonRenders;
    public Material[] doorButtonOff;
    public Material[] doorButtonOn;

    public AudioSource soundSource;
    public AudioClip sndDoorOpen;
    public AudioClip sndDoorShut;
    public AudioClip sndButtonOff;
    public AudioClip sndButtonOn;

    public CameraController cameraController;

    public bool isShut;

    void Start()
    {
        isShut = false;
    }

    public void CloseDoor()
    {
        soundSource.PlayOneShot(sndDoorShut);
        doorRender.material = matDoorShut;
        isShut = true;

        if (doorButtonRenders.Length >= 2)
        {
            doorButtonRenders[0].material = doorButtonOn[0];
            doorButtonRenders[1].material = doorButtonOn[1];
            soundSource.PlayOneShot(sndButtonOn);
        }

        // Closing adds 0.2 to the drain and opening takes it away, so a shut door costs 0.2 extra;
        // each call must be paired with the other to return the rate to its earlier value.
        cameraController.nc.powerDrainRate += 0.2f;
    }

    public void OpenDoor()
    {
        soundSource.PlayOneShot(sndDoorOpen);
        doorRender.material = matDoorOpen;
        isShut = false;

        if (doorButtonRenders.Length >= 2)
        {
            doorButtonRenders[0].material = doorButtonOff[0];
            doorButtonRenders[1].material = doorButtonOff[1];
            soundSource.PlayOneShot(sndButtonOff);
        }

        cameraController.nc.powerDrainRate -= 0.2f;
    }
}
