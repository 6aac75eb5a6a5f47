/*
 * Holds the place and name texts of one rank row, which UIRank fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRankItem : MonoBehaviour
{
    public Text TextSort;
    public Text TextName;
}
