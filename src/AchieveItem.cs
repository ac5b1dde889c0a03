using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement: the player's wins against its goal.
/// </summary>
public class AchieveItem : MonoBehaviour
{
    public Text txt_Progress;

    private int _needNum;

    public void Init(int index, int[] needNums)
    {
        _needNum = needNums[index];
        txt_Progress.text = PlayerPrefs.GetInt(PlayerPrefsNames.SumSuccessTimes, 0) + "/" + _needNum;
    }
}
