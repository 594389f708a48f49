using System.Collections.Generic;

namespace VersionControl
{
    /// <summary>
    /// One resource file of a version list: its path under the resource folder and the MD5 of its content.
    /// </summary>
    public class FileMD5
    {
        public string relativePath;
        public string MD5str;

        public FileMD5(string relativePath)
        {
            this.relativePath = relativePath;
            MD5str = string.Empty;
        }

        /// <summary>
        /// From a node of Version.xml.
        /// </summary>
        public FileMD5(Dictionary<string, string> dicBody)
        {
            relativePath = dicBody["relativePath"];
            MD5str = dicBody.ContainsKey("MD5str") ? dicBody["MD5str"] : string.Empty;
        }
    }
}
