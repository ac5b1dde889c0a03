// Stand-in for the truck's vehicle physics controller: driving is not simulated, only the switch.
using UnityEngine;

public class VehicleController2017 : MonoBehaviour
{
    public bool canControl = true;
}
