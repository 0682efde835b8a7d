// Builds the Garage scene, as its scene file would hold it.
using UnityEngine;

public static class GarageScene
{
    public static void Build()
    {
    }
}
