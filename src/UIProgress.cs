/*
 * Each frame, places the player arrow and the leader marker on the bar between StartPoint and
 * EndPoint by linear interpolation of their local positions, using the slider value for the player
 * and PlayerPercent of rank-list entry 0 for the leader. When entry 0's transform changes, it
 * hides the crown display on the previous leader and shows it on the new one.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIProgress : MonoBehaviour
{
    [Header("进度条开始的位置")]
    public GameObject StartPoint;
    [Header("进度条结束的位置")]
    public GameObject EndPoint;
    [Header("当前标记玩家进度位置")]
    public GameObject Arrow;
    [Header("游戏进行进度条")]
    public Slider SliderProgress;
    [Header("第一名玩家的进度位置")]
    public GameObject FirstPlayer;
    [Header("第一名玩家的Transfrom")]
    public Transform FirstTransfrom;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void FixedUpdate()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Start + (End - Start) * t; e.g. start x -200, end x 200 and slider 0.25 give x -100.
        Vector3 positions = (EndPoint.transform.localPosition - StartPoint.transform.localPosition) * SliderProgress.value + StartPoint.transform.localPosition;
        // Only x follows the bar; y and z keep the arrow's current values.
        Arrow.transform.localPosition = new Vector3(positions.x, Arrow.transform.localPosition.y, Arrow.transform.localPosition.z);

        
        if (GameController.Instance.NPCAndPlayerRankList != null && GameController.Instance.NPCAndPlayerRankList.Count > 0)
        {
            Vector3 Firstpositions = (EndPoint.transform.localPosition - StartPoint.transform.localPosition) * (float)GameController.Instance.NPCAndPlayerRankList[0].PlayerPercent + StartPoint.transform.localPosition;
            FirstPlayer.transform.localPosition = new Vector3(Firstpositions.x, FirstPlayer.transform.localPosition.y, FirstPlayer.transform.localPosition.z);

            // Crowns are toggled only when the leader changes, not on every frame.
            if (FirstTransfrom != GameController.Instance.NPCAndPlayerRankList[0].PlayerTransform)
            {
                if (FirstTransfrom != null)
                {
                    // Models with a Character_Pelvis under the first grandchild of Skin toggle
                    // that object; others toggle the Crown of the CrownShow on Skin's first child.
                    // Both paths need a child named Skin.
                    if (FirstTransfrom.Find("Skin").GetChild(0).GetChild(0).Find("Character_Pelvis") != null)
                    {
                        FirstTransfrom.Find("Skin").GetChild(0).GetChild(0).Find("Character_Pelvis").gameObject.SetActive(false);
                    }
                    else
                    {
                        FirstTransfrom.Find("Skin").GetChild(0).GetComponent<CrownShow>().Crown.gameObject.SetActive(false);
                    }
                }

                FirstTransfrom = GameController.Instance.NPCAndPlayerRankList[0].PlayerTransform;


                // The new leader gets the same two-way lookup as the old one, so its marker is
                // shown by the same rule that hid the old one.
                if (FirstTransfrom.Find("Skin").GetChild(0).GetChild(0).Find("Character_Pelvis") != null)
                {
                    FirstTransfrom.Find("Skin").GetChild(0).GetChild(0).Find("Character_Pelvis").gameObject.SetActive(true);
                }
                else
                {             
                    FirstTransfrom.Find("Skin").GetChild(0).GetComponent<CrownShow>().Crown.gameObject.SetActive(true);
                }
            }

        }

    }



}
