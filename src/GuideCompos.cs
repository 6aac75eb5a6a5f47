/*
 * Shows beginner prompts. For users at level 30 or lower whose guide counter is at least 3, idle
 * time accumulates while CanShow is true, and the start prompt appears after 5 seconds. Any mouse
 * or touch release resets the timer and hides the hand, the quick-buy hint and the panel, and
 * kills the looping hand sequence. GameController sets CanShow to true in the menu and to false in
 * the race.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuideCompos : MonoBehaviour
{
    public static GuideCompos _instance;
    public Transform composHand;
    public GameObject quickBuy;
    public GameObject StartGameAni;
    public GameObject Panel;
    private bool isPlaying;
    private float timer;
    public bool CanShow;
    private List<Slot> composList;
    private Tweener handTweener;
    private Sequence sequence;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        if (GameData.Instance.currentUserLevel <= 30 && !isPlaying)
        {
            // Returning here also skips the release handling below for this frame.
            if (CarGameController.Instance.isGuide < 3) return;
            if (CanShow)
            {
                timer += Time.deltaTime;
                if (timer >= 5)
                {
                    StartGameAni.SetActive(true);
                }
            }
            else
            {
                StartGameAni.SetActive(false);
                timer = 0;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            timer = 0;
            if (sequence != null)
            {
                sequence.Kill();
            }

            isPlaying = false;
            composHand.gameObject.SetActive(false);
            quickBuy.SetActive(false);
            Panel.SetActive(false);
        }
    }

    void CheckSameSlot()
    {
        Panel.SetActive(true);
        StartGameAni.SetActive(true);
    }

    void PlayComposAnim(Vector3 startPos, Vector3 endPos)
    {
        isPlaying = true;
        if (!composHand.gameObject.activeInHierarchy)
        {
            composHand.gameObject.SetActive(true);
        }

        composHand.position = startPos + new Vector3(0, 0, 0);
        sequence = DOTween.Sequence();
        sequence.Append(composHand.DOMove(endPos + new Vector3(0, 0, 0), 1f).SetEase(Ease.InOutQuart));
        sequence.AppendInterval(0.5f);
        // A loop count of -1 repeats the move until a release kills the sequence.
        sequence.SetLoops(-1);
        quickBuy.SetActive(false);
    }

    void PlayQuickAnim()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }

        isPlaying = true;
        composHand.gameObject.SetActive(false);
        quickBuy.SetActive(true);
    }

    void PlayDestroyCarAnim()
    {
        // Points the hand from the slot returned by FindMinCarSlot to the trash.
        PlayComposAnim(SlotPanel.Instance.FindMinCarSlot().transform.position, SlotPanel.Instance.trashObj.transform.position);
    }
}
