/*
 * Spawns the chosen vehicle at the spawn point on wake.
 */
using UnityEngine;

public class VehicleSpawner : MonoBehaviour
{
    public GameObject[] vehicles;
    public Transform spawnPoint;
    void Awake()
    {
        // TruckID defaults to 0, the first prefab, when it has never been saved.
        GameObject tmpVehicle = Instantiate(vehicles[PlayerPrefs.GetInt("TruckID")], spawnPoint.position, spawnPoint.rotation);
        tmpVehicle.AddComponent<RecordResurgencePos>();
    }
}
