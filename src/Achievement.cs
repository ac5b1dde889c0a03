/*
 * On Awake, gives each AchieveItem below this object, inactive ones included, its index and the
 * shared needNums array.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievement : MonoBehaviour
{
    public Text txt_Gold;
    public int[] needNums;

    void Awake()
    {
        AchieveItem[] arr = gameObject.GetComponentsInChildren<AchieveItem>(true);
        for (int i = 0; i < arr.Length; i++)
        {
            AchieveItem item = arr[i];
            item.Init(i, needNums);
        }
    }
}
