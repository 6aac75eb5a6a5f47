/*
 * Fills the rank panel's child rows from GameController's rank list in list order after a quick
 * scale-in, marking the player's row with a pink outline and an enabled Animator and greying out
 * every other row.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIRank : MonoBehaviour
{
    public static UIRank Instance;

    private void Awake()
    {
        Instance = this;
    }
    public void RefreshRankItem()
    {
        //拿到每一个孩子节点设置排名
        transform.DOScale(0, 0.01f);

        transform.DOScale(1, 0.3f);

        // Child i shows list entry i, so the list needs at least as many entries as the panel has
        // children.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<UIRankItem>().TextName.text = GameController.Instance.NPCAndPlayerRankList[i].PlayerName;
            // Place text is "第{0}名" with i + 1; e.g. child 0 shows 第1名.
            transform.GetChild(i).GetComponent<UIRankItem>().TextSort.text = string.Format("第{0}名", i + 1);
            if (GameController.Instance.NPCAndPlayerRankList[i].PlayerTypeEnum == GameController.EnumPlayerType.Player)
            {
                // Color(1, 0, 0.6, 0.5) is a half-transparent pink outline; the Animator runs only
                // on the player's row.
                transform.GetChild(i).GetComponent<Outline>().effectColor = new Color(1, 0f, 0.6f, 0.5f);
                transform.GetChild(i).GetComponent<Animator>().enabled = true;
            }
            else
            {
                transform.GetChild(i).GetComponent<Outline>().effectColor = new Color(0.4f, 0.4f, 0.4f, 0.5f);

                transform.GetChild(i).GetComponent<Animator>().enabled = false;
            }
        }
    }
}
