using UnityEngine;

public class BuyCarManager : MonoBehaviour
{
    public static BuyCarManager Instance;
    /// <summary>
    /// Speeds up the cars' coin pops (ItemUI); 1 is normal.
    /// </summary>
    public float coinSpeed = 1;

    void Awake()
    {
        Instance = this;
    }
}
