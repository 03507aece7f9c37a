/*
 * Corrupts text by replacing a random share of its characters with picks from a character pool,
 * with the share set by a purity value from 0 to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TextGlitchUtility
{
    private const string DefaultCharPool =
    "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz" +
    "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯабвгдеёжзийклмнопрстуфхцчшщъыьэюя" +
    "0123456789-=!@#$%^&*()_+☺☻♥";

    /// <summary>
    /// Builds a string where only a portion of letters is unchanged.
    /// purity = 1 → unchanged; purity = 0 → all symbols randomized.
    /// </summary>
    public static string BuildPartiallyRandomText(
        string source,
        float purity,
        string charPool = null,
        bool skipWhitespace = true)
    {
        if (string.IsNullOrEmpty(source))
            return source;

        purity = Mathf.Clamp01(purity);
        // A null or empty pool falls back to the built-in mixed Latin, Cyrillic, digit and symbol
        // set.
        string pool = string.IsNullOrEmpty(charPool) ? DefaultCharPool : charPool;
        char[] chars = source.ToCharArray();

        List<int> indices = new List<int>(chars.Length);
        for (int i = 0; i < chars.Length; i++)
        {
            // By default whitespace positions are left out of the candidates, so spaces keep words
            // apart and do not count toward the share.
            if (skipWhitespace && char.IsWhiteSpace(chars[i])) continue;
            indices.Add(i);
        }

        if (indices.Count == 0)
            return source;

        // Example: purity 0.25 with 8 candidate characters gives RoundToInt(0.75 × 8) = 6
        // corrupted positions.
        int toCorrupt = Mathf.RoundToInt((1f - purity) * indices.Count);
        toCorrupt = Mathf.Clamp(toCorrupt, 0, indices.Count);

        // Partial Fisher-Yates to pick 'toCorrupt' unique indexes
        for (int i = 0; i < toCorrupt; i++)
        {
            // Drawing from i onward swaps an unused candidate into slot i, so no position is
            // picked twice; a replacement may still equal the original character.
            int swapIndex = UnityEngine.Random.Range(i, indices.Count);
            (indices[i], indices[swapIndex]) = (indices[swapIndex], indices[i]);

            int pos = indices[i];
            chars[pos] = pool[UnityEngine.Random.Range(0, pool.Length)];
        }

        return new string(chars);
    }
}
