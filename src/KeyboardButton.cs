/*
 * Registers each letter key with the GameManager on the main camera, labels it with its object
 * name and forwards clicks to OnClick. guessMode saves the key's state and makes it pressable and
 * white, and normalMode restores that state, so the two must alternate.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardButton : MonoBehaviour
{
    bool status;
    Button myButton;
    Color buttonColor;
    Image buttonImage;
    // Start is called before the first frame update
    void Start()
    {
        Camera.main.GetComponent<GameManager>().keys.Add(this);
        myButton = GetComponent<Button>();
        buttonImage = GetComponent<Image>();
        buttonColor = buttonImage.color;
        status = myButton.interactable;
        GetComponentInChildren<Text>().text = name;
        myButton.onClick.AddListener(() => { Camera.main.GetComponent<GameManager>().OnClick(gameObject); });
    }
    public void guessMode()
    {
        status = myButton.interactable; 
        buttonColor = buttonImage.color;
        buttonImage.color = Color.white;
        myButton.interactable = true;
    }
    public void normalMode()
    {
        myButton.interactable = status;
        buttonImage.color = buttonColor;
    }
}
