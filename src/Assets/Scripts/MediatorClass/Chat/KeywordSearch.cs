/*
 * Finds banned words by scanning the text left to right. At each position it takes the first word
 * in longest-first order that matches there exactly. A match is recorded and skipped over whole,
 * so found words never overlap. FilterKeywords then overwrites each found range with '*'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DordeFen
{
    /// <summary>
    /// Finds the banned words in a text, the longest first where they overlap, and masks them.
    /// </summary>
    public class KeywordSearch
    {
        private List<string> keywords;

        public KeywordSearch(IEnumerable<string> keywords)
        {
            // Sorting longest first lets FirstOrDefault pick the longest word at a position. Empty
            // words are dropped because one would match at every index without moving it on.
            this.keywords = keywords == null
                ? new List<string>()
                : keywords.Where(k => !string.IsNullOrEmpty(k)).OrderByDescending(k => k.Length).ToList();
        }

        public List<KeywordSearchResult> FindAllKeywords(string text)
        {
            List<KeywordSearchResult> results = new List<KeywordSearchResult>();
            if (string.IsNullOrEmpty(text))
            {
                return results;
            }
            int index = 0;
            while (index < text.Length)
            {
                // Example: with the words "ab" and "abc", the text "xabcd" misses at 0, matches
                // "abc" at 1 (not "ab"), records (1, "abc") and goes on at index 4.
                string keyword = keywords.FirstOrDefault(k => string.CompareOrdinal(text, index, k, 0, k.Length) == 0);
                if (keyword == null)
                {
                    index++;
                }
                else
                {
                    results.Add(new KeywordSearchResult(index, keyword));
                    index += keyword.Length;
                }
            }
            return results;
        }

        /// <summary>
        /// The text with each banned word replaced by as many '*'.
        /// </summary>
        public string FilterKeywords(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            StringBuilder result = new StringBuilder(text);
            foreach (KeywordSearchResult found in FindAllKeywords(text))
            {
                for (int i = 0; i < found.Keyword.Length; i++)
                {
                    // Each result comes from this same text, so Index plus the word's length stays
                    // inside the builder.
                    result[found.Index + i] = '*';
                }
            }
            return result.ToString();
        }
    }
}
