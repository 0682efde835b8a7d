using UnityEngine;

public class Delay : MonoBehaviour
{
    public float delayTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActiveRecursively(false);
       
        // Invoke finds the method by name, so this string must match DelayFunc exactly.
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        gameObject.SetActiveRecursively(true);
    }
}
