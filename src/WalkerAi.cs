using UnityEngine;

/// <summary>
/// Placeholder enemy with no behaviour yet.
/// </summary>
public class WalkerAi : MonoBehaviour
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
