/*
 * Stores a racer's rank and scales its speed by 3% per place from third: rank 1 runs at 94%, rank
 * 6 at 109%, and a stopped racer stays stopped.
 */
using UnityEngine;
using Dreamteck.Splines;

/// <summary>
/// AI赛车的实时排名：领先的放慢，落后的加速
/// </summary>
public class AiLogic : MonoBehaviour
{
    public SplineFollower follower;
    public float speed;
    public int rank;

    public void SetRank(int rank)
    {
        this.rank = rank;
        if (follower.followSpeed > 0)
        {
            follower.followSpeed = speed * (1 + 0.03f * (rank - 3));
        }
    }
}
