/*
 * Stores the chosen control scheme index in PlayerPrefs and relabels each option so the stored one
 * reads as current and gray while the others read as usable.
 */
using UnityEngine;
using UnityEngine.UI;
public class ControllSelection : MonoBehaviour
{
    public Text[] texts;
    private void Start()
    {
        RefreshMes();
    }

    public void SelectControl(int id)
    {
        // Save before refreshing, since RefreshMes rereads the stored index rather than using id.
        PlayerPrefs.SetInt("Controll", id);
        RefreshMes();
    }
    public void SetFalse(GameObject target)
    {
        target.SetActive(false);
    }

    private void RefreshMes()
    {
        for (int i = 0; i < texts.Length; i++)
        {
            // An unset key reads as 0, so the first option shows as current until a choice is
            // saved.
            if(i == PlayerPrefs.GetInt("Controll"))
            {
                texts[i].text = (PlayerPrefs.GetInt("Languages") == 0)?"CURRENT":"已选择";
                texts[i].color = Color.gray;
                // Tints the nearest Image on the label or its parents.
                texts[i].gameObject.GetComponentInParent<Image>().color = Color.gray;
            }
            else
            {
                texts[i].text = (PlayerPrefs.GetInt("Languages") == 0) ? "USE" : "使用";
                texts[i].color = Color.white;
                texts[i].gameObject.GetComponentInParent<Image>().color = Color.white;
            }
        }
    }
}
