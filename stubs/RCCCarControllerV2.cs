// Stand-in for the vehicle physics asset's car controller: it only holds the speed, which the host sets.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;
}
