/*
 * Inspector-set vehicle data: parts, door, seat and cargo slots, occupancy flags, type and
 * passenger count, with no behavior of its own.
 */
using UnityEngine;

public class VehicleMono : MonoBehaviour
{
    public GameObject chassis;
    public GameObject primaryDoor;
    public GameObject primaryHardpoint;
    public GameObject[] otherDoors;
    public GameObject[] seats;
    public GameObject[] cargoSpot;

    public bool entityNearby;
    public bool operated;

    public enum VehicleType {Wheeled, ClassicTank, Hovertank, Hoverbike, Aircraft, PowerArmor};
    public VehicleType vehicleArchetype;
    public short passengerSeats;
}
