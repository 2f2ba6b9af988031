/*
 * Holds a camera and two game objects assigned in the Inspector.
 */
using UnityEngine;

public class BusObjects : MonoBehaviour
{

    public Camera firstcamer;
    public GameObject insideBusObject;
    public GameObject outsideBusObject;
}
