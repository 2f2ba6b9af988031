using UnityEngine;

/// <summary>
/// The level's rule; it knows the player's car.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public CarMachineCtrl userCar;

    void Awake()
    {
        single = this;
    }
}
