using UnityEngine;

/// <summary>
/// Placeholder enemy script with no behaviour.
/// </summary>
public class Vorticon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
