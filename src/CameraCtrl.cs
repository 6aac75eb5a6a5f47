/*
 * Drives the main camera through the game's phases. The public transition methods set cameraState
 * and either snap the camera to a marker transform or start a field-of-view ease, and LateUpdate
 * then places the camera every frame from that state. RunToFly and FlyToRun also load
 * smoothTimeCount, a 0.5 s countdown that LateUpdate uses to blend between the run rig and the fly
 * rig. Awake must run before any of this, since it caches Camera.main and sets the static
 * Instance.
 */
using Dreamteck.Splines;
using System.Collections;
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    private Camera mainCamera;
    [HideInInspector]
    private CameraState _cameraState = CameraState.menu;

    public Transform menuTransform;
    public Transform waitTransform;
    public Transform closeUpTransform;
    public Transform swimPoolTransform;
    public Transform runFollowerTransform;
    public Transform flyFollowerTransform;

    public SplineFollower playerFollower;
    public SplineFollower cameraFollower;
    public SplineFollower closeUpFollower;
    public SplineFollower swimPoolFollower;

    public Transform swimPoolAnchor1;
    public Transform swimPoolAnchor2;
    public Transform playerTrans;
    
    //待机视角插值时间
    private float smoothTime = 0.2f;
    private Vector3 velocity = Vector3.zero;

    public CameraState cameraState
    {
        get { return _cameraState; }
        set
        {
            if (_cameraState != value)
            {
                _cameraState = value;
            }
        }
    }
    public static CameraCtrl Instance;
    private void Awake()
    {
        Instance = this;
        mainCamera = Camera.main;
    }
    private void Start()
    {
    }
    //六种相机状态
    public enum CameraState
    {
        menu, wait, followRun, followFly, closeUp, swim
    }
    public void InitMenu()
    {
        // Stops both followers and rewinds them to percent 0, so a later RunToCloseUp or
        // CloseUpToPool starts its path over.
        closeUpFollower.autoFollow = false;
        swimPoolFollower.autoFollow = false;
        closeUpFollower.SetPercent(0, false);
        swimPoolFollower.SetPercent(0, false);
        mainCamera.fieldOfView = 60;
        cameraState = CameraState.menu;
        mainCamera.transform.position = menuTransform.position;
        mainCamera.transform.eulerAngles = menuTransform.eulerAngles;
    }
    public void WaitForRun()
    {
        cameraState = CameraState.wait;
        mainCamera.transform.position = waitTransform.position;
        mainCamera.transform.eulerAngles = waitTransform.eulerAngles;
       
    }

    //开始奔跑
    public void StartRun()
    {
        cameraState = CameraState.followRun;
        // Stopping by string name ends an ease that was started by name, so two LerpCameraFOV
        // loops never pull toward different targets at once.
        StopCoroutine("LerpCameraFOV");
        StartCoroutine("LerpCameraFOV", 50);
    }
    //跑到飞
    private float smoothTimeCount;
    private float smoothTotalTime = 0.5f;
    public void RunToFly()
    {
        cameraState = CameraState.followFly;
        StopCoroutine("LerpCameraFOV");
        StartCoroutine("LerpCameraFOV", 60);
        smoothTimeCount = smoothTotalTime;
    }
    //从飞到跑
    public void FlyToRun()
    {
        cameraState = CameraState.followRun;
        StartCoroutine(DelayedRunFOV());
        smoothTimeCount = smoothTotalTime;
    }
    IEnumerator DelayedRunFOV()
    {
        // This is a scaled-time wait, so the ease toward 60 from RunToFly keeps running for 0.3 s
        // before the ease toward 50 replaces it.
        yield return new WaitForSeconds(0.3f);

        StopCoroutine("LerpCameraFOV");
        StartCoroutine("LerpCameraFOV", 50);
    }
    //结束
    public void RunToCloseUp()
    {
        cameraState = CameraState.closeUp;
        // Pauses scaled time for the close-up. LateUpdate and WaitForSeconds-free coroutines keep
        // running; the delayed FOV ease in DelayedRunFOV() does not.
        Time.timeScale = 0;
        mainCamera.transform.position = closeUpTransform.position;
        mainCamera.transform.eulerAngles = closeUpTransform.eulerAngles;
        closeUpFollower.autoFollow = true;
    }
    //进入泳池
    public void CloseUpToPool()
    {
        cameraState = CameraState.swim;
        mainCamera.transform.position = swimPoolTransform.position;
        mainCamera.transform.LookAt(playerTrans.transform);
        swimPoolFollower.autoFollow = true;
    }

    //回到菜单
    public void BackToMenu()
    {
        // Only the state changes here. LateUpdate has no menu branch, so the camera stays where it
        // is until InitMenu moves it.
        cameraState = CameraState.menu;
    }
    private void LateUpdate()
    {
        // The count may end slightly negative (0.01 left minus a 0.016 s frame gives -0.006). The
        // checks below use > 0, so that simply ends the blend.
        if (smoothTimeCount > 0)
        {
            smoothTimeCount -= Time.deltaTime;
        }
      
        if (cameraState == CameraState.followRun || smoothTimeCount > 0)
        {
            // Puts the camera's follower at the player's spline percent, so the run rig tracks the
            // player along the path.
            cameraFollower.SetPercent(playerFollower.result.percent, false);
            // Shifts the run rig's camera mount sideways by the player's z rotation offset and
            // keeps y and z. For example, a rotationOffset.z of 20 gives a local x of 0.2.
            runFollowerTransform.GetChild(0).localPosition = new Vector3( playerFollower.motion.rotationOffset.z * 0.01f
                , runFollowerTransform.GetChild(0).localPosition.y
                , runFollowerTransform.GetChild(0).localPosition.z);
            if (smoothTimeCount>0)
            {
                // The weight climbs from 0 to 1 as the count falls: with 0.3 s of 0.5 s left, t =
                // 1 - 0.3 / 0.5 = 0.4. The fly rig is read here before the fly branch moves it, so
                // this uses last frame's fly pose.
                mainCamera.transform.position
                   = Vector3.Lerp(runFollowerTransform.GetChild(0).position
                   , flyFollowerTransform.GetChild(0).position
                   ,1- smoothTimeCount / smoothTotalTime);
                mainCamera.transform.eulerAngles
                  = Vector3.Lerp(runFollowerTransform.GetChild(0).eulerAngles
                  , flyFollowerTransform.GetChild(0).eulerAngles
                  , 1 - smoothTimeCount / smoothTotalTime);
            }
            else
            {
                mainCamera.transform.position = runFollowerTransform.GetChild(0).position;
                mainCamera.transform.eulerAngles = runFollowerTransform.GetChild(0).eulerAngles;
            }
        }
        
        // Runs after the run branch: while the countdown is live after FlyToRun this blend from the
        // fly rig toward the run rig wins; after RunToFly the run branch's blend stands.
        if (cameraState == CameraState.followFly || smoothTimeCount > 0)
        {
            // The fly rig copies the player's world pose each frame. Its first child is the camera
            // mount that the blends and the snap read.
            flyFollowerTransform.transform.position = playerTrans.transform.position;
            flyFollowerTransform.transform.eulerAngles = playerTrans.transform.eulerAngles;

            if (smoothTimeCount>0 && cameraState == CameraState.followRun)
            {
                mainCamera.transform.position
                  = Vector3.Lerp(flyFollowerTransform.GetChild(0).position
                  , runFollowerTransform.GetChild(0).position
                  , 1-smoothTimeCount / smoothTotalTime);
                mainCamera.transform.eulerAngles
                   = Vector3.Lerp(flyFollowerTransform.GetChild(0).eulerAngles
                   , runFollowerTransform.GetChild(0).eulerAngles
                   , 1 -smoothTimeCount / smoothTotalTime);
            }
            else if (smoothTimeCount <= 0)
            {
                // Reached only in followFly once the count ends. During RunToFly's blend neither
                // inner branch runs, so the run branch's result stands.
                mainCamera.transform.position = flyFollowerTransform.GetChild(0).position;
                mainCamera.transform.eulerAngles = flyFollowerTransform.GetChild(0).eulerAngles;
            }
        }
        // This branch runs last, so it overrides any blend still pending. Under timeScale 0
        // Time.deltaTime is 0, so that count stays frozen.
        if (cameraState == CameraState.closeUp)
        {
            mainCamera.transform.position = closeUpTransform.position;
            mainCamera.transform.LookAt(playerTrans.transform);
        }
        if (cameraState == CameraState.swim)
        {
            swimPoolAnchor1.LookAt(playerTrans.transform);
            mainCamera.transform.position = swimPoolAnchor2.position;
            mainCamera.transform.eulerAngles = swimPoolAnchor2.eulerAngles;
        }
    }
    //插值函数  修改fov值
    private IEnumerator LerpCameraFOV(float targetFOV)
    {
        while (Mathf.Abs(mainCamera.fieldOfView - targetFOV) > 0.1f)
        {
            // Closes 3% of the remaining gap per frame, so the pace depends on frame rate. Easing
            // from 60 toward 50 gives 59.7 after one frame and stops within 0.1 after about 152
            // frames.
            mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, targetFOV, 0.03f);
            yield return null;
        }
    }
}
