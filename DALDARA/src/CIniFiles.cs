using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Программатор_DALDARA
{
    /// <summary>
    /// Reads and writes keys of an INI file ([Section] lines, Key=Value lines) in plain managed code,
    /// in the Windows-1251 text of the Windows program's files. Section and key names are matched
    /// without regard to case, as the Windows INI functions do.
    /// </summary>
    class CIniFiles
    {
        private string m_strPath;

        public CIniFiles(string strPath)
        {
            m_strPath = strPath;
        }

        public void SetPathCIniFiles(string strPath)
        {
            m_strPath = strPath;
        }

        /// <summary>
        /// Returns strDefault when the file, the section or the key is missing.
        /// </summary>
        public string ReadString(string strSection, string strKey, string strDefault)
        {
            List<string> lines = ReadLines();
            int nKey = FindKey(lines, strSection, strKey);
            if (nKey < 0)
                return strDefault;

            string strLine = lines[nKey];
            return strLine.Substring(strLine.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the key's value, or adds the key (and its section) when missing. A null value
        /// writes an empty one.
        /// </summary>
        public void WriteString(string strSection, string strKey, string strValue)
        {
            List<string> lines = ReadLines();
            string strLine = strKey + "=" + strValue;
            int nKey = FindKey(lines, strSection, strKey);
            if (nKey >= 0)
            {
                lines[nKey] = strLine;
            }
            else
            {
                int nSection = FindSection(lines, strSection);
                if (nSection < 0)
                {
                    lines.Add("[" + strSection + "]");
                    lines.Add(strLine);
                }
                else
                {
                    // The key goes after the section's last key, before the next section.
                    int nInsert = nSection + 1;
                    while (nInsert < lines.Count && !lines[nInsert].Trim().StartsWith("["))
                        nInsert++;
                    while (nInsert > nSection + 1 && lines[nInsert - 1].Trim().Length == 0)
                        nInsert--;
                    lines.Insert(nInsert, strLine);
                }
            }
            File.WriteAllLines(m_strPath, lines.ToArray(), Encoding.GetEncoding(1251));
        }

        private List<string> ReadLines()
        {
            if (!File.Exists(m_strPath))
                return new List<string>();
            return new List<string>(File.ReadAllLines(m_strPath, Encoding.GetEncoding(1251)));
        }

        private static int FindSection(List<string> lines, string strSection)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (string.Equals(lines[i].Trim(), "[" + strSection + "]", StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static int FindKey(List<string> lines, string strSection, string strKey)
        {
            int nSection = FindSection(lines, strSection);
            if (nSection < 0)
                return -1;

            for (int i = nSection + 1; i < lines.Count; i++)
            {
                string strLine = lines[i].Trim();
                if (strLine.StartsWith("["))
                    break;
                int nEqual = strLine.IndexOf('=');
                if (nEqual > 0 && string.Equals(strLine.Substring(0, nEqual).Trim(), strKey.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }//class CIniFiles
}
