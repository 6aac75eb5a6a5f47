using UnityEngine;

/// <summary>
/// 说明
/// </summary>
public class GuidePanel1 : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Registers OnPanelPointerDown for pointer-down presses on this panel's own GameObject.
		UnityUtility.AddTriggersListener(gameObject, UnityEngine.EventSystems.EventTriggerType.PointerDown, OnPanelPointerDown);
	}

	void OnPanelPointerDown(UnityEngine.EventSystems.BaseEventData arg0) {
		print("计时结束");
		GameController.Instance.StopJiShi();
		// When GuideDaily is set, the timer is stopped and immediately restarted, so the press
		// resets it.
		if(GameController.Instance.GuideDaily) {
			GameController.Instance.StartJiShi();
		}
	}

}
