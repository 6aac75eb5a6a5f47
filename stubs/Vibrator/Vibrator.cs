// Stand-in for Vibrator (the phone's vibrator): a vibration is a log line.
using UnityEngine;

public class Vibrator
{
    public void vibrate(long ms)
    {
        Debug.Log("[Vibrator] vibrate " + ms);
    }
}
