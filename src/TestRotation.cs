using UnityEngine;

public class TestRotation : MonoBehaviour
{
    public int Angle=2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Angle is in degrees per second about world Z; e.g. 2 gives 120 degrees a minute.
        transform.Rotate(Vector3.forward, Angle * Time.deltaTime, Space.World);
    }
}
