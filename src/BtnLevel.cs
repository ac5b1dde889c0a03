/*
 * Level button that forwards clicks with its level index to the mood selector and, through
 * CheckUnlock, enables itself or shows its lock overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnLevel : MonoBehaviour
{
    public int LevelIndex;
    public MoodSelect MoodSelect;
    [HideInInspector]
    public Button BtnClickIn;
    [HideInInspector]
    public GameObject GoUnlock;
    void Awake()
    {
        BtnClickIn = transform.Find("bt").GetComponent<Button>();
        BtnClickIn.onClick.AddListener(OnBtnClick);
        GoUnlock = transform.Find("UNLOCK").gameObject;
    }
    void OnBtnClick()
    {
        MoodSelect.SelectMood(LevelIndex);
        AdManager.instance.TrackAdjustEvent("l8dtw3");
    }
    public void CheckUnlock(int curUnlockLevelIndex)
    {
        // The check is inclusive: with unlocked index 3, levels 0 to 3 are clickable and level 4
        // shows the lock.
        if (LevelIndex <= curUnlockLevelIndex)
        {
            BtnClickIn.interactable = true;
            GoUnlock.SetActive(false);
        }
        else
        {
            BtnClickIn.interactable = false;
            GoUnlock.SetActive(true);
        }
    }
}
