using UnityEngine;

/// <summary>
/// Holds a reference to the Crown object. This class contains no behaviour yet.
/// </summary>
public class CrownShow : MonoBehaviour
{
    public GameObject Crown;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
