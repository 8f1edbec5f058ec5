/*
 * One board tile: setLetter stores its hidden answer letter, Open reveals it after a staggered
 * delay, and setScrLetter shows a guessed letter while saving the previous text. SetNative
 * restores the saved letter and material; because Open saves the revealed letter and opened
 * material, restoring leaves revealed tiles open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LetterStone : MonoBehaviour
{
    public WordBlock myWordblock;
    public char myLetter;
    public Material openMat, openPhaseMat;
    public char nativeLetter;
    public Material nativeMat;
    public void setScrLetter(char newLetter)
    {
        if (GetComponentInChildren<TextMesh>().text.Length != 0)
        {
            nativeLetter = GetComponentInChildren<TextMesh>().text[0];
        }
        else
        {
            nativeLetter = ' ';
        }
        GetComponent<Renderer>().material = openMat;
        GetComponentInChildren<TextMesh>().text = newLetter.ToString();
    }
    public void SetNative()
    {
        GetComponentInChildren<TextMesh>().text = nativeLetter.ToString();
        GetComponent<Renderer>().material = nativeMat;
    }
    IEnumerator OpenPhase(int index)
    {
        GetComponent<Renderer>().material = openPhaseMat;
        // The delay grows with order, so the third letter of a pick waits 1.8 s.
        yield return new WaitForSeconds(0.6f * index);
        GetComponentInChildren<TextMesh>().text = myLetter.ToString();
        GetComponent<Renderer>().material = openMat;
    }
    public void Open(int index)
    {
        nativeMat = openMat;
        nativeLetter = myLetter;
        StartCoroutine(OpenPhase(index));
    }
    public void setLetter(char letter)
    {
        nativeMat = GetComponent<Renderer>().material;
        myLetter = letter;
        GetComponentInChildren<TextMesh>().text = " ";
    }
}
