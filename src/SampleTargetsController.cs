/*
 * Shows a smoothed frame rate on a Text every frame, and restarts named animation states on two
 * separate animators, one public method per animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class SampleTargetsController : MonoBehaviour
{
    public Animator leftAnim;
    public Animator rightAnim;
    public Text framerate;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Frames per second is the reciprocal of the smoothed frame time; e.g. 0.0167 s gives
        // 59.9, which rounds to 60.
        framerate.text = "FPS: " + Mathf.RoundToInt(1 / Time.smoothDeltaTime).ToString();
    }

    public void PlayLeftAnimation(string stateName)
    {
        // Layer 0 with normalized time 0 restarts the state from its start even if it is already
        // playing.
        leftAnim.Play(stateName, 0, 0);
    }

    public void PlayRightAnimation(string stateName)
    {
        rightAnim.Play(stateName, 0, 0);
    }
}
