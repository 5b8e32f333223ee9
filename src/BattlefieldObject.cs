using UnityEngine;

public class BattlefieldObject : MonoBehaviour
{
    //No properties yet
}
