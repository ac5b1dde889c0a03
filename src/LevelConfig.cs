/*
 * Lays out the current level on wake. It fetches the level config for the player's current level
 * index and moves the spawn point, finish trigger, win effect and CalculateItems to the configured
 * transforms. It then instantiates the level's trigger prefab under ItemTriggerRoot and gives the
 * configured stage list to the item manager.
 */
using UnityEngine;

public class LevelConfig : MonoBehaviour
{
    public ItemManager CurItemManager;
    public Transform ItemTriggerRoot;
    public Transform SpawnPoint;
    public Transform CalculateItems;
    public Transform FinishTrigger;
    public Transform WinEffect;
    void Awake()
    {
        LevelConfigContent tmpLevelConfigContent = FindLevelConfigContentByLevelIndex(PlayerData.Instace.CurLevelIndex);
        SpawnPoint.position = tmpLevelConfigContent.SpawnPointPos;
        SpawnPoint.eulerAngles = tmpLevelConfigContent.SpawnPointAngle;
        FinishTrigger.localPosition = tmpLevelConfigContent.FinishTriggerLocalPos;
        FinishTrigger.localEulerAngles = tmpLevelConfigContent.FinishTriggerLocalAngle;
        FinishTrigger.localScale = tmpLevelConfigContent.FinishTriggerLocalScale;
        // The win effect follows the trigger only in x and z and keeps its own height. A trigger
        // at (4, 1, 20) with an effect y of 2 gives (4, 2, 20).
        WinEffect.localPosition = new Vector3(tmpLevelConfigContent.FinishTriggerLocalPos.x, WinEffect.localPosition.y, tmpLevelConfigContent.FinishTriggerLocalPos.z);
        CalculateItems.localPosition = tmpLevelConfigContent.CalculateItemsLoaclPos;
        CalculateItems.localEulerAngles = tmpLevelConfigContent.CalculateItemsLocalAngle;
        CalculateItems.localScale = tmpLevelConfigContent.CalculateItemsSacle;
        LoadNormalTriggerSouce(tmpLevelConfigContent.ItemTriggerPath, ItemTriggerRoot);
        CurItemManager._stages.Clear();
        CurItemManager._stages = tmpLevelConfigContent.FlagList;
    }
    void Start()
    {

    }
    void Update()
    {

    }
    LevelConfigContent FindLevelConfigContentByLevelIndex(int levelIndex)
    {
        ContentManager tmpContentManager = ContentManager.Instance;
        return tmpContentManager.FindContent<LevelConfigContent>(levelIndex, tmpContentManager.DicLevelConfigContents);
    }
    void LoadNormalTriggerSouce(string path, Transform parent)
    {
        // The path is looked up inside a Resources folder. The instance is reset to the parent's
        // origin and rotation, and it is activated even if the prefab asset was saved inactive.
        GameObject tmpGameObject = Instantiate(Resources.Load(path, typeof(GameObject)) as GameObject, parent);
        tmpGameObject.transform.localEulerAngles = Vector3.zero;
        tmpGameObject.transform.localPosition = Vector3.zero;
        tmpGameObject.SetActive(true);
    }
}
