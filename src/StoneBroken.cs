/*
 * Destroys its object once fewer than 30 units of spline remain ahead of its SplineFollower, or
 * once the game is no longer started. PlayAni plays a break animation, disables the collider and
 * destroys the object half a second later.
 */
using DG.Tweening;
using UnityEngine;

public class StoneBroken : MonoBehaviour
{
    public Animator Ani;
    public StoneState state;
    // Start is called before the first frame update
    void Start()
    {
        if(transform.GetComponent<Animator>() != null)
        {
            // Uses an Animator on this object when present; otherwise Ani keeps whatever was set
            // in the Inspector.
            Ani = transform.GetComponent<Animator>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.GetComponent<Dreamteck.Splines.SplineFollower>() != null)
        {
            // CalculateLength from the current percent to 1 gives the spline length left ahead;
            // objects without a SplineFollower skip this check.
            if(transform.GetComponent<Dreamteck.Splines.SplineFollower>().computer.CalculateLength(transform.GetComponent<Dreamteck.Splines.SplineFollower>().result.percent, 1d, 1d) < 30)
            {
                Destroy(gameObject);
            }
        }

        if (!GameController.Instance.istart)
        {
            Destroy(gameObject);
        }
    }

    public void PlayAni()
    {
        Ani.SetBool("Broken", true);
        // Turning the collider off stops further hits during the 0.5 s before the object is
        // destroyed.
        gameObject.GetComponent<Collider>().enabled = false;
        Destroy(gameObject, 0.5f);
    }
}
