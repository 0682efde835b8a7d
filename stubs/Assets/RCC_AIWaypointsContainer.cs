// Stand-in for the vehicle asset's AI route (RCC_AIWaypointsContainer): the points an AI car
// drives through in order, and the car it chases (set by the game, unused here).
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
    public Transform target;
}
