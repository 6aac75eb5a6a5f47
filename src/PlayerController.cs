/*
 * Moves the player along a spline through SplineFollower and reports to GameController: reaching
 * the end completes the level, and Fall either offers a revive or ends the game. Reset returns the
 * follower to the start with speed 0, and Go sets the normal or the buff speed. Update lets the
 * follower move only while the game state is GAME.
 */
using UnityEngine;
using Dreamteck.Splines;

/// <summary>
/// 玩家：沿赛道跟随，到达终点即完成关卡
/// </summary>
public class PlayerController : MonoBehaviour
{
    public enum CONTROLMODE
    {
        RUN,
        FLY
    }

    public SplineFollower follower;
    public float speed = 15;
    public float buffSpeed = 20;
    public bool IsStart;
    public CONTROLMODE controlMode;

    void Awake()
    {
        follower.onEndReached += percent => GameController.Instance.SetLevelComplete();
    }

    void Update()
    {
        // 复活面板或结束时停在原地
        follower.autoFollow = GameController.gameState == GameController.GameState.GAME;
    }

    public void Reset()
    {
        follower.followSpeed = 0;
        follower.SetPercent(0);
        controlMode = CONTROLMODE.RUN;
    }

    public void Go(bool buff)
    {
        follower.followSpeed = buff ? buffSpeed : speed;
    }

    public void SetPlayerControlMode(CONTROLMODE mode)
    {
        controlMode = mode;
        if (mode == CONTROLMODE.FLY)
        {
            CameraCtrl.Instance.RunToFly();
        }
        else
        {
            CameraCtrl.Instance.FlyToRun();
        }
    }

    /// <summary>
    /// 玩家掉出赛道：还能复活就显示复活界面，否则游戏结束
    /// </summary>
    public void Fall()
    {
        if (GameController.Instance.CanRevive)
        {
            GameController.Instance.SetGameRevive();
        }
        else
        {
            GameController.Instance.SetGameover();
        }
    }

    public void ReviveAttachToRoad()
    {
        // Setting the follower to its own current percent puts it back onto the spline at the
        // point it had reached, and then normal speed resumes.
        follower.SetPercent(follower.result.percent);
        follower.followSpeed = speed;
    }
}
