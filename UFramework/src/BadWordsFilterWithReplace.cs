/*
 * The mask-word filter behind the CFG_MaskWord table. HasBadWord tells whether a text contains
 * any of the words; Filter returns the text with every character of each word found replaced by
 * '*', so its length is kept. At each position the longest word that starts there is taken.
 * Words compare without regard to letter case.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class BadWordsFilterWithReplace
{
    private const char REPLACE_CHAR = '*';

    private HashSet<string> m_words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    private int m_maxLength;

    public void AddBadWords(List<string> words)
    {
        foreach (string word in words)
        {
            if (string.IsNullOrEmpty(word))
                continue;
            m_words.Add(word);
            m_maxLength = Math.Max(m_maxLength, word.Length);
        }
    }

    public bool HasBadWord(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            if (MatchAt(text, i) > 0)
                return true;
        }
        return false;
    }

    public string Filter(string text)
    {
        StringBuilder result = new StringBuilder(text);
        for (int i = 0; i < text.Length;)
        {
            int len = MatchAt(text, i);
            if (len == 0)
            {
                i++;
                continue;
            }
            for (int j = 0; j < len; j++)
                result[i + j] = REPLACE_CHAR;
            i += len;
        }
        return result.ToString();
    }

    /// <summary>
    /// Length of the longest word that starts at index, 0 when none does.
    /// </summary>
    private int MatchAt(string text, int index)
    {
        for (int len = Math.Min(m_maxLength, text.Length - index); len > 0; len--)
        {
            if (m_words.Contains(text.Substring(index, len)))
                return len;
        }
        return 0;
    }
}
