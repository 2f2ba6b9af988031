using UnityEngine;

/// <summary>
/// A car; Speed is its rigidbody's speed.
/// </summary>
public class CarMachineCtrl : MonoBehaviour
{
    public TruckUi ui;

    public float Speed
    {
        get { return GetComponent<Rigidbody>().velocity.magnitude; }
    }
}
