/*
 * Gives each AI racer a skin and a name, puts the AI racers back at the start, and sets their
 * speeds when a race begins. Every loop starts at index 1 because GameController's followers[0] is
 * the player. The names are drawn without repeats, and each speed is the player's speed scaled by
 * a random factor.
 */
using System.Collections.Generic;
using UnityEngine;
using Dreamteck.Splines;

/// <summary>
/// AI赛车：皮肤、名字、起点和出发速度（followers[0] 是玩家）
/// </summary>
public class AIManager : MonoBehaviour
{
    public static AIManager Instance;
    public string[] npcNames;
    public List<string> NpcNameList = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    public void InitializeAIs()
    {
        NpcNameList.Clear();
        List<string> names = new List<string>(npcNames);
        SplineFollower[] followers = GameController.Instance.followers;
        for (int i = 1; i < followers.Length; i++)
        {
            GameObject skin = Instantiate(GameController.Instance.GetAISKin());
            skin.transform.SetParent(followers[i].character.Find("Skin"), false);
            // Random.Range with ints leaves out the upper bound, and removing each pick prevents
            // repeats, so there must be at least as many names as AI racers.
            string npcName = names[Random.Range(0, names.Count)];
            names.Remove(npcName);
            NpcNameList.Add(npcName);
        }
    }

    public void Reset()
    {
        SplineFollower[] followers = GameController.Instance.followers;
        for (int i = 1; i < followers.Length; i++)
        {
            followers[i].followSpeed = 0;
            followers[i].SetPercent(0);
        }
    }

    public void ReleaseAIs()
    {
        SplineFollower[] followers = GameController.Instance.followers;
        for (int i = 1; i < followers.Length; i++)
        {
            AiLogic ai = followers[i].character.GetComponent<AiLogic>();
            // The factor is between 0.85 and 1.15, so a player speed of 20 gives AI speeds from 17
            // to 23.
            ai.speed = GameController.Instance.playerController.speed * Random.Range(0.85f, 1.15f);
            followers[i].followSpeed = ai.speed;
        }
    }
}
