/*
 * Holds one puzzle: the answer upper-cased with Turkish rules, its category, its length including
 * spaces, and its words split on single spaces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class Question
{
    public string QuestionText;
    public string Category;
    public int length;
    public List<string> words = new List<string>();
    public Question(string text, string cat)
    {
        QuestionText = text.ToUpper(new CultureInfo("tr-TR", false));
        Category = cat;
        length = QuestionText.Length;
        words.AddRange(QuestionText.Split(' '));
    }
}
