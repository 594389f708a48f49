/*
 * Filters chat text against a keyword list loaded from a text file. KeywordsFilterClass.Init loads
 * the file and keeps its non-empty lines sorted longest first. TextFilter builds one static
 * KeywordSearch from that list the first time it is used, so Init's load must finish before then.
 * KeywordSearchResult carries one match's index and keyword.
 */
using System.Linq;

namespace DordeFen
{
    public class TextFilter
    {
        /// <summary>
        /// Built once from WordArray when TextFilter's static members are first touched; later
        /// loads do not rebuild it.
        /// </summary>
        private static readonly KeywordSearch Ks = new KeywordSearch(KeywordsFilterClass.WordArray);

 
        public static bool FilterForBool(string word)
        {
            int c = Ks.FindAllKeywords(word).Count;
             // True means the word contains no keywords.
             return  c <= 0;
        }

        public static string FilterForStr(string word)
        {
            string str = Ks.FilterKeywords(word);
            return str;
        }
    }
    public class KeywordsFilterClass
    {
        private static IOrderedEnumerable<string> _wordArray;
        public static IOrderedEnumerable<string> WordArray
        {
            get
            {
                return _wordArray;
            }
        }
        public static void Init()
        {
            string fileP = "Res/Xml/filter.txt";
            ResManager.Instance.GetRes(fileP, (data) =>
            {
                // A failed or empty load leaves the previous list in place, or no list if none was
                // loaded.
                if (data.loadError || string.Empty == data.www.text)
                    return;
                // Lines are split on CRLF only and ordered by descending length, so longer entries
                // come before shorter ones.
                _wordArray = data.www.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries)
                 .OrderByDescending(p => p.Length);
            });  
        }
    }
    public struct KeywordSearchResult
    {
        /// <summary>
        /// Index -1 marks a result with no match.
        /// </summary>
        public static readonly KeywordSearchResult Empty = new KeywordSearchResult(-1, string.Empty);

        private int index;

        public int Index
        {
            get { return index; }
        }

        private string keyword;

        public string Keyword
        {
            get { return keyword; }
        }

        public KeywordSearchResult(int index, string keyword)
        {
            this.index = index;
            this.keyword = keyword;
        }
    }
}
