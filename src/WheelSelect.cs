/*
 * Records what the wheel's trigger touches during the spin stage and turns the touched object's
 * name into a score value and display text.
 */
using UnityEngine;

public class WheelSelect : MonoBehaviour
{
    public GameObject SelectedObject;
    public int SelectedValue;

    public string SelectedText = "0";
    GameManager gm;
    private void Start()
    {
        gm = Camera.main.GetComponent<GameManager>();
        SelectedText = "0";
    }
    void OnTriggerEnter(Collider other)
    {
        if(gm.status == Enums.gameStage.spin)
        {
            SelectedObject = other.gameObject;
            // Checks are case-insensitive and run in this order. A name such as Points_500 gives
            // 500 from the segment after the first underscore, and a name matching none updates
            // only SelectedObject.
            if (SelectedObject.name.ToLower().Contains("points"))
            {

                SelectedValue = int.Parse(SelectedObject.name.Split('_')[1]);
                SelectedText = SelectedObject.name.Split('_')[1];

            }
            else if (SelectedObject.name.ToLower().Contains("fail"))
            {
                SelectedValue = -1;
                SelectedText = "İFLAS";
            }
            else if (SelectedObject.name.ToLower().Contains("pass"))
            {

                SelectedValue = 0;
                SelectedText = "PAS";
            }
        }
    }
}
