/*
 * Lays out a question's words as rows of WordBlocks under this object, wrapping a word to a new
 * row once the row's running character count reaches 14. Each row gets its own parent object named
 * with that row's count of letters plus gaps, and a final pass parses those names to shift the
 * rows. The built words, letters and rows stay in the public lists, which are only ever appended
 * to.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestionRegion : MonoBehaviour
{
    public WordBlock wordObject;

    /// <summary>
    /// Set false when layout starts and true once every row is placed, so other code can tell
    /// whether the lists are complete.
    /// </summary>
    public bool completed;

    [SerializeField]
    public List<List<WordBlock>> lines = new List<List<WordBlock>>();
    public List<WordBlock> words = new List<WordBlock>();
    public List<LetterStone> allLetters = new List<LetterStone>();

    public List<GameObject> lineParents = new List<GameObject>();

    /// <summary>
    /// Returns each letter's character in layout order, word after word, as gathered into
    /// allLetters.
    /// </summary>
    public List<char> getLetters()
    {
        List<char> texts = new List<char>();
        foreach (var l in allLetters)
        {
            texts.Add(l.myLetter);
        }
        return texts;
    }
    private void addWords(Question myQuestion)
    {
        completed = false;
        GameObject theLine = new GameObject();
        theLine.transform.SetParent(this.transform);
        theLine.transform.position = this.transform.position;
        float xpos = 0;
        float ypos = 0;
        List<WordBlock> lineWords = new List<WordBlock>();
        int counter = 0;
        int numberOfLetters = 0;
        int numberOfWords = 0;
        foreach (var item in myQuestion.words)
        {
            // The word first goes under the current row at the running offset; a wrap below moves
            // it and reparents it to a new row.
            var wordRobj = Instantiate(wordObject, new Vector3(this.transform.position.x + xpos, this.transform.position.y + ypos, this.transform.position.z), Quaternion.identity, theLine.transform);
            wordRobj.setWord(item);
            words.Add(wordRobj);
            allLetters.AddRange(wordRobj.Letters);
            numberOfWords++;

            // Each word adds its length plus one space before it, the row's first word excepted.
            // Lengths 4, 4, 4 give 4, then 9, then 14, which moves the third word down.
            numberOfLetters += item.Length + (numberOfWords > 1 ? 1 : 0);
            
            // On a wrap the word moves to the left edge one row lower, by letter height plus 0.65.
            // The next word starts after this word's width plus one letter step, and the finished
            // row is stored and named with counter, which is its letters plus one per gap between
            // its words.
            if(numberOfLetters >= 14)
            {
                numberOfLetters = item.Length;
                numberOfWords = 1;
                Vector3 pos = wordRobj.transform.position;
                pos.x = this.transform.position.x;
                pos.y -= (wordRobj.Letters[0].gameObject.transform.localScale.y + 0.65f);
                wordRobj.transform.position = pos;
                ypos -= wordRobj.Letters[0].gameObject.transform.localScale.y + 0.65f;
                xpos = wordRobj.size + wordRobj.LetterSize;
                lineParents.Add(theLine);
                counter += lineWords.Count - 1;
                theLine.name = counter.ToString();
                theLine = new GameObject();
                theLine.transform.SetParent(this.transform);
                theLine.transform.position = this.transform.position;
                wordRobj.transform.SetParent(theLine.transform);
                lines.Add(lineWords);
                lineWords = new List<WordBlock>();
                counter = 0;
                counter += wordRobj.Letters.Count;
                lineWords.Add(wordRobj);
            }
            else
            {
                counter += wordRobj.Letters.Count;
                lineWords.Add(wordRobj);
                xpos += wordRobj.size + wordRobj.LetterSize;
            }

        }
        lines.Add(lineWords);
        // With word lengths 4, 4, 4 the rows are named 9 (8 letters plus one gap) and 4.
        counter += lineWords.Count - 1;
        theLine.name = counter.ToString();
        lineParents.Add(theLine);


        foreach (var l in lineParents)
        {
            // For those two rows zShift is 0.5 - 2/12 = 0.33, and xShift is 1 - 9/12 = 0.25 for
            // the first and 1 - 4/12 = 0.67 for the second, so shorter rows move further along x.
            float zShift = 0.5f - (lineParents.Count / 12f);
            float lineLength = float.Parse(l.name);
            float xShift = 1 - (lineLength / 12);
            l.transform.localPosition += new Vector3(xShift, 0, zShift);
        }
        completed = true;

    }
    public void setQuestion(Question myQuestion)
    {
        addWords(myQuestion);
    }
}
