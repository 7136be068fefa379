/*
 * Appends lines of text to a file only when the program runs as m_Developer or developer output is
 * forced through the constructor flag. The constructor keeps the mode and the flag, and keeps the
 * file name only in those two cases. WriteTextFile checks the same condition, substitutes a
 * default name when output is forced with no name, and opens, appends and closes the file on each
 * call.
 */
using System.IO;

namespace Программатор_DALDARA {
    class CReadWriteFile {
        string m_strFile;
        StreamWriter write_text;
        TypeProgramm m_User = TypeProgramm.m_User;
        bool m_bSetTypeDeveloper = false;

        public CReadWriteFile(string strName, TypeProgramm User, bool bSetTypeDeveloper = false) {
            m_User = User;
            m_bSetTypeDeveloper = bSetTypeDeveloper;
            if (User != TypeProgramm.m_Developer && !bSetTypeDeveloper)
                return;

            m_strFile = strName;
        } //CReadWriteFile

        public void WriteTextFile(string Text) {
            if (m_User != TypeProgramm.m_Developer && !m_bSetTypeDeveloper)
                return;

            if (m_bSetTypeDeveloper && string.IsNullOrEmpty(m_strFile))
                m_strFile = "FileSaveTxtDaldara.txt";


            write_text = File.AppendText(m_strFile);
            write_text.WriteLine(Text);
            write_text.Close();
        } //WriteTextFile

        ~CReadWriteFile() {
            m_bSetTypeDeveloper = false;
        }
    }//CReadWriteFile
}
