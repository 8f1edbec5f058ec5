using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the "chest" total, the sum of the won rounds' points that the shop spends.
/// </summary>
public class ChestManager : MonoBehaviour
{
    private void OnEnable()
    {
        updateChest();
    }

    public void updateChest()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt("chest").ToString();
    }
}
