/*
 * Turns a button into a shop item whose object name gives its price and ID, and shows it opaque
 * once it is owned. A click buys it when the saved chest balance covers the price, then refreshes
 * every ChestManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopManager : MonoBehaviour
{
    Image myImage;

    int myPrice;
    string myID;
    // Awake runs before the first OnEnable, so myID is known when an owned item is shown
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(()=> onClick());
        myImage = GetComponentInChildren<Image>();
        // A name such as 250-hat gives price 250 and ID hat; a name without a numeric first part
        // or a dash makes Awake throw.
        myPrice = int.Parse(this.name.Split('-')[0]);
        myID = this.name.Split('-')[1];
    }

    private void OnEnable()
    {
        if(PlayerPrefs.GetInt(myID) == 1)
        {
            Color newColor = myImage.color;
            newColor.a = 1;
            myImage.color = newColor;
        }
    }

    private void onClick()
    {
        // PlayerPrefs.GetInt returns 0 for unset keys, so items start unowned and the balance
        // starts at zero.
        if(myPrice <= PlayerPrefs.GetInt("chest") && PlayerPrefs.GetInt(myID) != 1)
        {
            PlayerPrefs.SetInt("chest", (PlayerPrefs.GetInt("chest") - myPrice));
            PlayerPrefs.SetInt(myID, 1);
            Color newColor = myImage.color;
            newColor.a = 1;
            myImage.color = newColor;
            foreach (var item in FindObjectsOfType<ChestManager>())
            {
                item.updateChest();
            }
        }
    }
}
