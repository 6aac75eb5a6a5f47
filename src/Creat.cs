/*
 * Places the stones on the track for each round and starts the speed-boost coroutine on the first
 * round only.
 */
using Dreamteck.Splines;
using UnityEngine;

/// <summary>
/// 每局放置赛道上的石头，并启动加速道具的生成
/// </summary>
public class Creat : MonoBehaviour
{
    public static Creat _instance;
    public GameObject stonePrefab;
    public SplineComputer track;
    public SpeedAddCreat speedAddCreat;
    public int stoneCount = 5;
    private bool addStarted;

    void Awake()
    {
        _instance = this;
    }

    public void CreatProps()
    {
        for (int i = 1; i <= stoneCount; i++)
        {
            SplineFollower stone = Instantiate(stonePrefab).GetComponent<SplineFollower>();
            stone.computer = track;
            stone.followSpeed = 0;
            // Stones are spread evenly between start and finish, never on either end: with
            // stoneCount 5 the percents are 1/6 to 5/6, about 0.167 to 0.833.
            stone.SetPercent((double)i / (stoneCount + 1));
        }
        // The flag makes later calls place stones without starting a second Creat_Add coroutine.
        if (!addStarted)
        {
            addStarted = true;
            speedAddCreat.StartCoroutine(speedAddCreat.Creat_Add());
        }
    }
}
