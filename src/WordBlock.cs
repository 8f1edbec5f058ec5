/*
 * Builds a word as a row of letter objects under this block, spaced by a step taken from each
 * letter's x scale, and records the row's total width in size.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WordBlock : MonoBehaviour
{
    public float size;
    public GameObject letterobj;
    public float LetterSize;

    public string myWord;

    public bool Completed;
    public List<LetterStone> Letters = new List<LetterStone>();

    public void setWord(string word)
    {
        myWord = word;
        Completed = false;
        float xPos = 0;
        foreach ( var item in word)
        {
            var letterRobj = Instantiate(letterobj, new Vector3(this.transform.position.x + xPos, this.transform.position.y, this.transform.position.z), Quaternion.identity, this.transform).GetComponent<LetterStone>();
            letterRobj.setLetter(item);
            letterRobj.myWordblock = this;
            Letters.Add(letterRobj);
            // Scale 1 gives 1.88 and 0.9 gives 1.68.
            LetterSize = letterRobj.transform.localScale.x * 2 - 0.12f;
            // Each letter starts where the previous step ended, so size is the sum of the steps.
            // LetterSize ends as the last letter's step, which QuestionRegion adds as the gap
            // after the word.
            xPos += LetterSize;
         
        }
        size = xPos;
        Completed = true;
    }
}
