using UnityEngine;

public class Water : MonoBehaviour
{
    [Header(" Floating ")]
    public float floatingForce;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        // The lift force grows with depth below y = 0, for example depth 2 gives twice the force.
        // Objects without a rigidbody would throw here.
        if(other.transform.position.y < 0)
        other.attachedRigidbody.AddForce(Vector3.up * floatingForce * Mathf.Abs(other.transform.position.y));
    }
}
