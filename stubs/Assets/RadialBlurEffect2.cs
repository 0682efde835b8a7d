// Stand-in for the radial blur image effect on the race camera: only enabled and disabled, draws
// nothing.
using UnityEngine;

public class RadialBlurEffect2 : MonoBehaviour
{
}
