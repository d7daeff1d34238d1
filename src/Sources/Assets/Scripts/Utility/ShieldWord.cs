using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Banned words: masked with '*' in names the player types.
/// </summary>
public static class ShieldWord
{
    private const string WORDS_PATH = "Common/ShieldWord";

    private static List<string> m_words;

    /// <summary>
    /// Loads the word list (one word a line), longest first.
    /// </summary>
    public static void Init()
    {
        m_words = new List<string>();
        TextAsset asset = Resources.Load<TextAsset>(WORDS_PATH);
        if (asset == null)
        {
            Debug.LogError("can't find shield words " + WORDS_PATH);
            return;
        }

        foreach (string line in asset.text.Split('\n'))
        {
            string word = line.Trim();
            if (word.Length > 0 && !m_words.Contains(word))
            {
                m_words.Add(word);
            }
        }
        m_words.Sort((x, y) => y.Length.CompareTo(x.Length));
    }

    /// <summary>
    /// text with every banned word (any case) replaced by as many '*'.
    /// </summary>
    public static string Filter(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        if (m_words == null)
        {
            Init();
        }

        for (int i = 0; i < m_words.Count; i++)
        {
            string word = m_words[i];
            int index = text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                text = text.Substring(0, index) + new string('*', word.Length) + text.Substring(index + word.Length);
                index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        return text;
    }
}
