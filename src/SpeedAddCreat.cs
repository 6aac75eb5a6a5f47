/*
 * Spawns AddPrefab onto the same spline as this object's SplineFollower, at its current percent
 * moved 20 units along, with a random roll of 45, 0 or -45 degrees and follow speed Speed. Each
 * spawn passes through a coin-flip check that cannot fail twice in a row. Creat_Add repeats this
 * every 8 seconds while GameController reports the game as started; pressing P spawns one
 * directly.
 */
using Dreamteck.Splines;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedAddCreat : MonoBehaviour
{
    public GameObject AddPrefab;

    public float Speed = 8;

    public float WaitSec = 5;

    float[] AddAngle = { 45, 0, -45};

    /// <summary>
    /// 1 after a failed roll, 0 after a success; GaiLv reads and updates it.
    /// </summary>
    int missedLast = 0;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.P))
        {
            CreatAdd();
        }
    }

    public void CreatAdd()
    {
        if (GaiLv())
        {
            GameObject obj = Instantiate(AddPrefab);
            // The new follower shares this object's spline computer, so this object must carry a
            // SplineFollower.
            obj.AddComponent<SplineFollower>();
            obj.transform.GetComponent<SplineFollower>().computer = transform.GetComponent<SplineFollower>().computer;
            obj.transform.GetComponent<SplineFollower>().SetPercent(transform.GetComponent<SplineFollower>().result.percent, false);
            // Moves 20 units along the spline from the copied percent, so the spawn does not
            // appear on top of this object.
            obj.transform.GetComponent<SplineFollower>().Move(20);
            // Picks one of the three entries of AddAngle with equal chance as the z rotation
            // offset.
            obj.transform.GetComponent<SplineFollower>().motion.rotationOffset = new Vector3(0, 0, AddAngle[Random.Range(0, AddAngle.Length)]);
            obj.transform.GetComponent<SplineFollower>().followSpeed = Speed;
        }
    }

    public IEnumerator Creat_Add()
    {
        while (GameController.Instance.istart)
        {
            CreatAdd();

            // The loop condition is checked after each wait, so once the game stops the loop ends
            // without another spawn.
            yield return new WaitForSeconds(8);
        }
    }

    bool GaiLv()
    {
        // missedLast == 1 marks that the last roll failed, so this forces a success. Otherwise the
        // roll is 50/50.
        if(missedLast == 1)
        {
            missedLast = 0;
            return true;
        }
        if(Random.Range(0,2) == 0)
        {
            missedLast = 0;
            return true;
        }

        // Recording the miss makes the next call succeed; e.g. fail, forced success, then a fresh
        // 50/50 roll.
        missedLast = 1;

        return false;
    }
}
