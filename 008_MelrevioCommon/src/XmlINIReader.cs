/*
 * Loads an INI file into an in-memory XmlDocument. The root holds one section element per
 * [section] line and one key element per name=value line. Callers read, count, write and delete
 * values in that tree, then write it back out as INI or as XML. Comment lines and text after '#'
 * are not stored in the tree: LoadINIFile files them in two dictionaries, keyed by trimmed section
 * name and by "section->key", and SaveIni looks them up by the same keys to put them back in
 * place. Values may hold several ';'-separated parts, which the Sub methods address by zero-based
 * index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Melrevio.Common
{
  public class XmlINIReader
  {
    /// <summary>
    /// Built by CreateXmlDocument, which both constructors call first, so every public method finds
    /// a document here.
    /// </summary>
    private XmlDocument xmlDocument = null;
    /// <summary>
    /// The &lt;ini&gt; element that all section elements are appended to; every search, count and
    /// save walks its children in document order.
    /// </summary>
    private System.Xml.XmlNode xmlNodeRoot = null;
    /// <summary>
    /// Element and attribute names used in the tree and in the file SaveXml writes: a section is
    /// &lt;section name=..&gt;, a key is &lt;key name=.. value=..&gt;.
    /// </summary>
    private string XmlTagNameRoot = "ini";
    private string XmlTagNameSection = "section";
    private string XmlTagNameKey = "key";
    private string XmlAttributeNameSectionName = "name";
    private string XmlAttributeNameKeyName = "name";
    private string XmlAttributeNameKeyValue = "value";
    /// <summary>
    /// Separates the parts of a multi-part value, e.g. "10;20;30" holds parts 0, 1 and 2 for the
    /// Sub read and write methods.
    /// </summary>
    private const string SubKeySeparator = ";";

    // Комментарии, которые расположены в концце INI файла
    private string m_finishCommentsName = "FinishComments";

    /// <summary>
    /// Path used by the parameterless SaveIni and SaveXml; while it is empty those calls do
    /// nothing. It is set after a successful load or through FileName.
    /// </summary>
    private string m_fileName = String.Empty;

    /// <summary>
    /// Keyed by trimmed section name: Before holds the '#' or ';' lines above the [section] line,
    /// and RightSide holds the text from the first '#' on that line.
    /// </summary>
    public Dictionary<string, IniComments> SectionComments
    {
      get { return m_SectionComments; }
      set { m_SectionComments = value; }
    }

    /// <summary>
    /// Keyed by "section-&gt;key" with both names trimmed, e.g. "Main-&gt;Port"; filled by
    /// LoadINIFile and read back by SaveIni.
    /// </summary>
    public Dictionary<string, IniComments> SectionKeyComments
    {
      get { return m_SectionKeyComments; }
      set { m_SectionKeyComments = value; }
    }

    /// <summary>
    /// When true, each line read by LoadINIFile passes through GetWinStr. The parameterless
    /// constructor leaves it false; the file constructor defaults it to true.
    /// </summary>
    bool _isDosEncoding;

    /// <summary>
    /// Имя файла
    /// </summary>
    public string FileName
    {
      get { return m_fileName; }
      set { m_fileName = value; }
    }

    /// <summary>
    /// Set from LoadINIFile in the file constructor. LoadINIFile either returns true or throws, so
    /// after that constructor returns this is true.
    /// </summary>
    private bool m_isLoad = false;
    /// <summary>
    /// Загружен ли файл инициализации
    /// </summary>
    public bool IsLoad
    {
      get { return m_isLoad; }
      set { m_isLoad = value; }
    }

    // Комментарии для секции [Секция]
    private Dictionary<string, IniComments> m_SectionComments = new Dictionary<string, IniComments>();
    // Комментарии для ключа Секция, Ключ
    private Dictionary<string, IniComments> m_SectionKeyComments = new Dictionary<string, IniComments>();
    /// <summary>
    /// Code page 866 encoding that GetWinStr uses to decode bytes produced by Encoding.Default.
    /// </summary>
    private static Encoding DosEncoding = Encoding.GetEncoding(866);

    /// <summary>
    /// Starts with an empty &lt;ini&gt; tree and no file name, so values can be written and then
    /// saved with SaveIni(fileName), or with SaveIni() after setting FileName.
    /// </summary>
    public XmlINIReader()
    {
      CreateXmlDocument();
    }

    /// <summary>
    /// Создание класса для чтения/записи
    /// </summary>
    /// <param name="pFileName">Имя файла инициализации</param>
    public XmlINIReader(string pFileName, bool isDosEncoding = true)
    {
        // Must be set before LoadINIFile runs, since that method reads it for every line.
        _isDosEncoding = isDosEncoding;

        CreateXmlDocument();
        // This check sits outside the try, so a missing file surfaces as FileNotFoundException.
        // Any error during parsing is instead wrapped in XmlIniReaderException, with the original
        // error as the inner exception.
        if (!File.Exists(pFileName))
            throw new FileNotFoundException(String.Format(Melrevio.Common.Properties.Resources.Melrevio_FileNotExists, Path.GetFileName(pFileName)));
        try
        {
            IsLoad = LoadINIFile(pFileName);
            if (IsLoad)
                m_fileName = pFileName;
        }
        catch (Exception e)
        {
            throw new XmlIniReaderException(e);
        }
    }

    /// <summary>
    /// Builds a fresh document with an XML declaration and the root element, and points xmlNodeRoot
    /// at that root so parsed and written sections hang under it.
    /// </summary>
    private void CreateXmlDocument()
    {
      xmlDocument = new XmlDocument();
      xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
      xmlNodeRoot = xmlDocument.CreateElement(this.XmlTagNameRoot);
      xmlDocument.AppendChild(xmlNodeRoot);
    }

    /// <summary>
    /// Takes the bytes of dosstr in Encoding.Default and decodes them as code page 866, so each
    /// character comes out as the 866 character for the same byte. Null and empty input return
    /// unchanged, so a null RightSide passes through as null.
    /// </summary>
    public static string GetWinStr(string dosstr)
    {
        if (string.IsNullOrEmpty(dosstr))
            return dosstr;

        byte[] data = Encoding.Default.GetBytes(dosstr);
        return DosEncoding.GetString(data);
    }

    /// <summary>
    /// Загрузка из файла inifileName
    /// </summary>
    /// <param name="fileName"></param>
    public bool LoadINIFile(string fileName)
    {
      // Parses line by line with one line of lookahead held in pline, trimming every line. Each
      // pass of the outer loop handles one [section]; the inner key loop stops on the next '['
      // line or at end of file and leaves that line in pline for the next pass. Nodes are appended
      // to the existing tree, so a repeated section name, within one file or from loading again,
      // makes m_SectionComments.Add throw.
      string pline;
      // Read with Encoding.Default; the finally block closes the reader even when parsing throws.
      StreamReader pFile = new StreamReader(fileName, Encoding.Default);
      try
      {
        // The first line is read before the loops so both of them can test pline from the start.
        pline = _isDosEncoding ? GetWinStr(pFile.ReadLine()) : pFile.ReadLine();

        if (pline != null)
          pline = pline.Trim();

        // Комментарии, просмотренные до секции
        List<string> previousComments = new List<string>();

        // Each pass starts the section's Before list with the comments carried over from the
        // previous key loop, i.e. comment lines that stood below the last key and above this
        // [section] line.
        do
        {
          IniComments sComments = new IniComments();
          sComments.Before = new List<string>();

          if (previousComments.Count > 0)
          {
            sComments.Before.AddRange(previousComments.ToArray());
            previousComments.Clear();
          }

          // Skips to the next line starting with '[', keeping comment lines as the section's
          // Before comments and dropping any other text. Its body only runs for lines before the
          // first section, because later passes begin on a '[' line.
          while ((pline != null) && ((pline.Length == 0) || (pline[0] != '[')))
          {
            if (pline.Length > 0 && (pline[0] == '#' || pline[0] == ';'))
              sComments.Before.Add(pline);

            pline = _isDosEncoding ? GetWinStr(pFile.ReadLine()) : pFile.ReadLine();
            if (pline != null)
              pline = pline.Trim();
          }

          // Null here means end of file with no further section.
          if (pline != null)
          {
            XmlNode xmlsection = xmlDocument.CreateElement(XmlTagNameSection);
            XmlAttribute xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameSectionName);
            // The name is the text between '[' and the first ']', e.g. "[Main] # note" gives
            // "Main" and RightSide "# note". Without a ']' the whole rest of the line is taken.
            xmlattribute.Value = pline.Substring(1).Split(']')[0];
            xmlsection.Attributes.Append(xmlattribute);

            // комментарий справа после имени секции
            if (pline.IndexOf('#') >= 0)
              sComments.RightSide = pline.Substring(pline.IndexOf('#'));

            // The attribute keeps the raw text, so "[ Main ]" stores " Main ", while the comment
            // dictionaries use the trimmed "Main"; all lookups trim before comparing.
            // Dictionary.Add throws on a name seen before, which aborts the load.
            string sectionName = xmlattribute.Value.Trim();

            // Сохраняем комментарии для секции
            m_SectionComments.Add(sectionName, sComments);

            pline = _isDosEncoding ? GetWinStr(pFile.ReadLine()) : pFile.ReadLine();
            if (pline != null)
              pline = pline.Trim();

            // One pass per key line; the loop ends when pline is null or starts with '['.
            while (true)
            {
              // The while below collects comment lines above the key. Blank lines, and lines
              // without '=' that do not start with '[', are skipped without being kept.
              IniComments sKeyComments = new IniComments();
              sKeyComments.Before = new List<string>();

              // Запоминаем комментарии, которые перед ключом (для сохранения форматирования)
              while ((pline != null) && (pline == "" || pline[0] == ';' || pline[0] == '#') || ((pline != null) && (pline[0] != '[') && (pline.IndexOf('=') < 0)))
              {
                if (pline.Length > 0 && (pline[0] == '#' || pline[0] == ';'))
                  sKeyComments.Before.Add(pline);

                pline = _isDosEncoding ? GetWinStr(pFile.ReadLine()) : pFile.ReadLine();
                if (pline != null)
                  pline = pline.Trim();
              }

              // Reached with a line that contains '=' and is not a section header.
              if ((pline != null) && (pline[0] != '['))
              {
                // найден новый ключ
                // комментарий справа от ключа
                if (pline.IndexOf('#') >= 0)
                  sKeyComments.RightSide = pline.Substring(pline.IndexOf('#'));

                string[] identlist = pline.Split('=');

                XmlNode xmlkeyvalue = xmlDocument.CreateElement(XmlTagNameKey);
                xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyName);
                // The name keeps any spaces before '=', e.g. "Port =8" stores "Port "; lookups
                // trim it.
                xmlattribute.Value = identlist[0]; 
                xmlkeyvalue.Attributes.Append(xmlattribute);
                xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyValue);
                // Parts after the first are joined back with '=', so "Url=a=b # c" gives name
                // "Url" and remVal "a=b # c=" before the trailing '=' is removed.
                string remVal = string.Empty;
                if (identlist.Length > 1)
                {
                  for (int i = 1; i < identlist.Length; i++)
                    remVal += identlist[i] + "=";
                }
                // For "Key=" remVal stays empty and the stored value is "".
                if (remVal != string.Empty)
                  remVal = remVal.Remove(remVal.Length - 1, 1);
                // комментарий справа от ключа приводит к неверному чтению
                int RightSideCommentIndex = remVal.IndexOf('#');
                // Cutting "a=b # c" at the first '#' stores "a=b " with its trailing space, while
                // RightSide keeps "# c". SaveIni writes "a=b " followed by "# c" and so reproduces
                // the line; ReadString trims the space away.
                xmlattribute.Value = (RightSideCommentIndex >= 0) ? remVal.Substring(0, RightSideCommentIndex) : remVal;
                xmlkeyvalue.Attributes.Append(xmlattribute);

                // Сохраняем комментарий для ключа
                string keyFullName = String.Format("{0}->{1}", sectionName, identlist[0].Trim());

                // A repeated section->key shows an error message box and keeps the first key's
                // comments. The duplicate key node is still appended below, so the tree holds both
                // and reads find the first.
                if (m_SectionKeyComments.ContainsKey(keyFullName))
                {
                    System.Windows.Forms.MessageBox.Show(String.Format(
                      Melrevio.Common.Properties.Resources.XmlINIReader_LoadINIFile_ThereIsDublicateInFile,
                      Path.GetFileName(fileName), keyFullName), "",
                      System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error,
                      System.Windows.Forms.MessageBoxDefaultButton.Button1,
                      System.Windows.Forms.MessageBoxOptions.ServiceNotification);
                }
                else
                {
                    m_SectionKeyComments.Add(keyFullName, sKeyComments);
                }

                xmlsection.AppendChild(xmlkeyvalue);

                pline = _isDosEncoding ? GetWinStr(pFile.ReadLine()) : pFile.ReadLine();
                if (pline != null)
                    pline = pline.Trim();
              }
              else
              {
                // найдена метка для окончания цикла
                // добавляем в секцию, которую обрабатывали, только собранные комментарии
                if (sKeyComments.Before.Count > 0)
                  previousComments.AddRange(sKeyComments.Before.ToArray());

                // прекращаем обработку
                break;
              }
            }

            // Добавляем секцию к корню
            xmlNodeRoot.AppendChild(xmlsection);
          }

          // At end of file, comments left after the last key are stored under the FinishComments
          // entry, so SaveIni can write them after all sections.
          if (pline == null && previousComments.Count > 0)
          {
            sComments = new IniComments();
            sComments.Before = new List<string>();
            sComments.Before.AddRange(previousComments.ToArray());
            m_SectionComments.Add(m_finishCommentsName, sComments);
          }
        }while (pline != null);
      }
      finally
      {
        pFile.Close();
        pFile.Dispose();
      }

      // Records the path for the parameterless save methods; the method returns true on every path
      // that does not throw.
      FileName = fileName;
      return true;
    }

    /// <summary>
    /// Writes the current tree, including added or removed sections, as XML; comments are not part
    /// of it.
    /// </summary>
    public void SaveXml(string fileName)
    {
      xmlDocument.Save(fileName);
    }

    /// <summary>
    /// Rebuilds the INI text from the tree in document order, placing each stored Before comment
    /// above its section or key and RightSide right after it. Sections and keys added through the
    /// Write methods have no comment entry and just get a line end. The file is overwritten in
    /// Encoding.Default, and names, values and comments pass through GetWinStr.
    /// </summary>
    public void SaveIni(string fileName)
    {
      using (System.IO.TextWriter textWriter = new System.IO.StreamWriter(fileName, false, Encoding.Default))
      {
        foreach (XmlNode xmlsection in xmlNodeRoot.ChildNodes)
        {
          // пишем комментарии для секции
          string sectionName = xmlsection.Attributes[XmlAttributeNameSectionName].Value.Trim();
          if (m_SectionComments.ContainsKey(sectionName))
          {
            for (int i = 0; i < m_SectionComments[sectionName].Before.Count; i++)
                textWriter.WriteLine(GetWinStr(m_SectionComments[sectionName].Before[i]));
          }

          // пишем имя секции
          textWriter.Write("[" + GetWinStr(sectionName) + "]");

          // комментарий справа от имени секции
          if (m_SectionComments.ContainsKey(sectionName))
              textWriter.WriteLine(GetWinStr(m_SectionComments[sectionName].RightSide));
          else
              textWriter.WriteLine();

          // пишем ключи и комментарии для них
          foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
          {
            // Comments are found by the trimmed name, but the key line below writes the name
            // attribute as stored, so "Port =8" comes back as "Port =8".
            string keyName = xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim();

            // пишем комментарии для ключа
            string keyFullName = String.Format("{0}->{1}", sectionName, keyName);
            if (m_SectionKeyComments.ContainsKey(keyFullName))
            {
              for (int i = 0; i < m_SectionKeyComments[keyFullName].Before.Count; i++)
                  textWriter.WriteLine(GetWinStr(m_SectionKeyComments[keyFullName].Before[i]));
            }

            // пишем ключ
            textWriter.Write(GetWinStr(xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value + "=" + xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value));

            // пишем комментарий справа к ключу
            if (m_SectionKeyComments.ContainsKey(keyFullName))
                textWriter.WriteLine(GetWinStr(m_SectionKeyComments[keyFullName].RightSide));
            else
                textWriter.WriteLine();
          }

          // WriteLine of a new-line string produces two line breaks, leaving two empty lines
          // between a section's last key and whatever follows.
          textWriter.WriteLine(Environment.NewLine);
        }

        // пишем последние комментарии
        if (m_SectionComments.ContainsKey(m_finishCommentsName))
        {
          // Comments that followed the last key of the file go after all sections.
          for (int i = 0; i < m_SectionComments[m_finishCommentsName].Before.Count; i++)
            textWriter.WriteLine(GetWinStr(m_SectionComments[m_finishCommentsName].Before[i]));
        }
      }
    }

    /// <summary>
    /// Writes the XML to FileName, which after a load is the INI file's own path; does nothing
    /// while no file name is set.
    /// </summary>
    public void SaveXml()
    {
      if (m_fileName != String.Empty)
        SaveXml(m_fileName);
    }

    /// <summary>
    /// Writes back to FileName; does nothing while FileName is empty.
    /// </summary>
    public void SaveIni()
    {
      if (m_fileName != String.Empty)
        SaveIni(m_fileName);
    }

    /// <summary>
    /// Linear search with both names trimmed and compared ordinally and case-sensitively; returns
    /// the first section of that name, or null.
    /// </summary>
    private XmlNode GetSectionNode(String section)
    {
      foreach (XmlNode xmlsection in xmlNodeRoot.ChildNodes)
      {
        if (xmlsection.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(section.Trim()))
          return xmlsection;
      }
      return null;

    }

    /// <summary>
    /// Same search; when createIfNotExists is set and nothing matches, appends a new empty section
    /// with the name as given, untrimmed, at the end of the tree.
    /// </summary>
    private XmlNode GetSectionNode(String section, bool createIfNotExists)
    {
      foreach (XmlNode xmlsection in xmlNodeRoot.ChildNodes)
      {
        if (xmlsection.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(section.Trim()))
          return xmlsection;
      }

      if (createIfNotExists)
      {
        XmlNode xmlsection = xmlDocument.CreateElement(XmlTagNameSection);
        XmlAttribute xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameSectionName);
        xmlattribute.Value = section;
        xmlsection.Attributes.Append(xmlattribute);
        xmlNodeRoot.AppendChild(xmlsection);
        return xmlsection;
      }

      return null;
    }

    /// <summary>
    /// Finds the section, then its first key whose trimmed name matches the trimmed pkey
    /// case-sensitively; null when either is missing.
    /// </summary>
    private XmlNode GetKeyNode(String psection, String pkey)
    {
      XmlNode xmlsection = GetSectionNode(psection);

      if (xmlsection != null)
        foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pkey.Trim()))
            return xmlkeyvalue;
        }
      return null;
    }

    /// <summary>
    /// With pcreateIfNotExists, missing sections and keys are created, and a new key gets an empty
    /// value and goes to the end of its section.
    /// </summary>
    private XmlNode GetKeyNode(String psection, String pkey, bool pcreateIfNotExists)
    {
      XmlNode xmlsection = GetSectionNode(psection, pcreateIfNotExists);

      if (xmlsection != null)
      {
        foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pkey.Trim()))
            return xmlkeyvalue;
        }

        if (pcreateIfNotExists)
        {
          XmlNode xmlkeyvalue = xmlDocument.CreateElement(XmlTagNameKey);
          XmlAttribute xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyName);
          xmlattribute.Value = pkey;
          xmlkeyvalue.Attributes.Append(xmlattribute);
          xmlsection.AppendChild(xmlkeyvalue);
          xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyValue);
          xmlattribute.Value = "";
          xmlkeyvalue.Attributes.Append(xmlattribute);
          // Appending a node that is already a child moves it to the end again, so the section
          // still holds one copy.
          xmlsection.AppendChild(xmlkeyvalue);
          return xmlkeyvalue;
        }

      }

      return null;
    }

    /// <summary>
    /// Same key search on a section node already found; a null section gives null.
    /// </summary>
    private XmlNode GetKeyNode(XmlNode pxmlsection, String pkey)
    {
      if (pxmlsection != null)
        foreach (XmlNode xmlkeyvalue in pxmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pkey.Trim()))
            return xmlkeyvalue;
        }
      return null;
    }

    /// <summary>
    /// A null section gives null even when creation is requested, since only keys are created here.
    /// </summary>
    private XmlNode GetKeyNode(XmlNode pxmlsection, String pkey, bool pcreateIfNotExists)
    {
      if (pxmlsection != null)
      {
        foreach (XmlNode xmlkeyvalue in pxmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pkey.Trim()))
            return xmlkeyvalue;
        }

        if (pcreateIfNotExists)
        {
          XmlNode xmlkeyvalue = xmlDocument.CreateElement(XmlTagNameKey);
          XmlAttribute xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyName);
          xmlattribute.Value = pkey;
          xmlkeyvalue.Attributes.Append(xmlattribute);
          pxmlsection.AppendChild(xmlkeyvalue);
          xmlattribute = xmlDocument.CreateAttribute(XmlAttributeNameKeyValue);
          xmlattribute.Value = "";
          xmlkeyvalue.Attributes.Append(xmlattribute);
          pxmlsection.AppendChild(xmlkeyvalue);
          return xmlkeyvalue;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns up to count sections that follow the first section named name, in document order.
    /// For example, sections A, B, C, D with name "B" and count 2 give C and D. A count of 0 stops
    /// before anything is picked, a negative count takes all following sections, and no match gives
    /// an empty list.
    /// </summary>
    private List<XmlNode> GetNodesAfterNamedNode(string name, int count)
    {
      List<XmlNode> nodes = new List<XmlNode>();
      bool pick = false;
      int pickCounter = 0;

      foreach (XmlNode xmlsection in xmlNodeRoot.ChildNodes)
      {
        if (pick)
        {
          nodes.Add(xmlsection);
          pickCounter++;
        }
        else if (xmlsection.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(name.Trim()))
          pick = true;

        if (pickCounter == count)
          break;
      }

      return nodes;
    }

    /// <summary>
    /// Есть ли Секция ?
    /// </summary>
    /// <param name="psection">Секция</param>
    /// <returns>True если есть</returns>
    public bool SectionExists(String psection)
    {
      // Same trimmed, case-sensitive comparison as GetSectionNode.
      foreach (XmlNode xmlsection in xmlNodeRoot.ChildNodes)
      {
        if (xmlsection.Attributes[XmlAttributeNameSectionName].Value.Trim().Equals(psection.Trim()))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Есть ли Ключ ?
    /// </summary>
    /// <param name="psection">Секция</param>
    /// <param name="pkey">Ключ</param>
    /// <returns>True если есть</returns>    
    public bool SectionKeyExists(String psection, String pkey)
    {
      // The section must match case-sensitively, but the key comparison ignores case and does not
      // trim pkey. So "port" finds "Port", while " Port" does not.
      if (SectionExists(psection))
      {
        XmlNode xmlsection = GetSectionNode(psection);
        if (xmlsection != null)
        {
          foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
          {
            if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pkey, StringComparison.OrdinalIgnoreCase))
              return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Counts every child of the section, duplicate keys included; 0 for a missing section.
    /// </summary>
    public int CountIdent(String psection)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
        return xmlsection.ChildNodes.Count;
      else return 0;
    }

    /// <summary>
    /// Only the text before a '*' at index 1 or later is used, and a key counts if that text occurs
    /// anywhere in its trimmed name: "Port*" counts both "Port1" and "MainPort". With '*' first or
    /// absent the whole mask is searched, so "*" counts only names containing '*', and an empty
    /// mask counts every key.
    /// </summary>
    public uint CountIdentMask(String psection, String pmask)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      uint Count = 0;
      if (xmlsection != null)
      {
        string pframe = pmask;
        int framestar = pmask.IndexOf('*');
        if (framestar > 0)
          pframe = pmask.Substring(0, framestar);

        foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().IndexOf(pframe) >= 0)
            Count++;
        }
      }
      return Count;
    }

    /// <summary>
    /// Matches the key name case-insensitively after trimming, and returns the number of ';' parts
    /// in the first match's value. For example, "a;b;;c" gives 4 and an empty value gives 1; a
    /// missing section or key gives 0.
    /// </summary>
    public uint CountSubIdent(String psection, String pkey)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
      {
        foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().ToLower().Equals(pkey.Trim().ToLower()))
          {
            if (xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value != null)
            {
              String subidentlist = xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value;
              return (uint)subidentlist.Split(new String[] { SubKeySeparator }, StringSplitOptions.None).Length;
            }
          }
        }
      }
      return 0;
    }

    /// <summary>
    /// Returns the trimmed value of the first key whose trimmed name equals the trimmed pident,
    /// case-sensitive, or pdefault when the section or key is missing. An existing key with an
    /// empty value returns "", not pdefault.
    /// </summary>
    public string ReadString(String psection, String pident, String pdefault)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
        foreach (XmlNode xmlkeyvalue in xmlsection)
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pident.Trim()))
          {
            return xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value.Trim();
          }
      return pdefault;
    }

    /// <summary>
    /// Trims the whole value, splits it on ';' and returns the trimmed part at psubIdent, so "10;
    /// 20 ;30" with index 1 gives "20". An index past the last part moves on to any later key of
    /// the same name before falling back to pdefault.
    /// </summary>
    public string ReadSubString(String psection, String pident, uint psubIdent, String pdefault)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
        foreach (XmlNode xmlkeyvalue in xmlsection)
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(pident.Trim()))
          {
            String subidentlist = xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value.Trim();
            String[] subidents = subidentlist.Split(new String[] { SubKeySeparator }, StringSplitOptions.None);
            if (subidents.Length > psubIdent)
              return subidents[psubIdent].Trim();
          }
      return pdefault;
    }

    /// <summary>
    /// Name of the key at zero-based position pidentnum in the section, trimmed; "" for a missing
    /// section or a position past the end.
    /// </summary>
    private string ReadIdentName(String psection, int pidentnum)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
        if (xmlsection.ChildNodes.Count > pidentnum)
          return xmlsection.ChildNodes[pidentnum].Attributes[XmlAttributeNameKeyName].Value.Trim();
      return "";
    }

    /// <summary>
    /// An empty or missing value gives pdefault. Otherwise Convert.ToInt32 parses with the current
    /// culture, and any failure, such as "12a" or a number beyond the Int32 range, also gives
    /// pdefault.
    /// </summary>
    public int ReadInt(String psection, String pident, int pdefault)
    {
      string str = ReadString(psection, pident, string.Empty);
      if (str != string.Empty)
      {
        int v = pdefault;
        try
        {
          v = Convert.ToInt32(str);
        }
        catch (Exception)
        {
          v = pdefault;
        }
        return v;
      }
      else
        return pdefault;
    }

    /// <summary>
    /// Same rules applied to one ';' part; an empty part, such as the middle one in "1;;3", gives
    /// pdefault.
    /// </summary>
    public int ReadSubInt(String psection, String pident, uint psubIdent, int pdefault)
    {
      string str = ReadSubString(psection, pident, psubIdent, string.Empty);
      if (str != string.Empty)
      {
        int v = pdefault;
        try
        {
          v = Convert.ToInt32(str);
        }
        catch (Exception)
        {
          v = pdefault;
        }
        return v;
      }
      else
        return pdefault;
    }

    /// <summary>
    /// Both '.' and ',' become the current culture's decimal separator before parsing, so "1.5" and
    /// "1,5" both read as 1.5. "1,234.5" turns into a number with two separators and falls back to
    /// pdefault.
    /// </summary>
    public double ReadDouble(String psection, String pident, double pdefault)
    {
      string str = ReadString(psection, pident, string.Empty);
      str = str.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
      str = str.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
      if (str != string.Empty)
      {
          double v = pdefault;
        try
        {
            v = Convert.ToDouble(str);
        }
        catch (Exception)
        {
            v = pdefault;
        }
        return v;
      }
      else
        return pdefault;
    }

    /// <summary>
    /// Same conversion applied to one ';' part of the value.
    /// </summary>
    public double ReadSubDouble(String psection, String pident, uint psubIdent, double pdefault)
    {
      string str = ReadSubString(psection, pident, psubIdent, string.Empty);
      str = str.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
      str = str.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
      if (str != string.Empty)
      {
          double v = pdefault;
        try
        {
            v = Convert.ToDouble(str);
        }
        catch (Exception)
        {
            v = pdefault;
        }
        return v;
      }
      else
        return pdefault;
    }

    /// <summary>
    /// Reads the value as an integer, with -2 as the not-found marker: 0 gives false and any other
    /// number gives true. A missing value, a non-numeric value such as "true", or a stored -2 gives
    /// pdefault.
    /// </summary>
    public bool ReadBool(String psection, String pident, bool pdefault)
    {
      int vint = ReadInt(psection, pident, -2);
      if (vint != -2)
      {
          bool v = pdefault;
        try
        {
            v = Convert.ToBoolean(vint);
        }
        catch (Exception)
        {
            v = pdefault;
        }
        return v;
      }
      else
        return pdefault;
    }

    /// <summary>
    /// Same rules applied to one ';' part, with -2 again marking a missing or unparsable part.
    /// </summary>
    public bool ReadSubBool(String psection, String pident, uint psubIdent, Boolean pdefault)
    {
      int vint = ReadSubInt(psection, pident, psubIdent, -2);
      if (vint != -2)
      {
          bool v = pdefault;
        try
        {
            v = Convert.ToBoolean(vint);
        }
        catch (Exception)
        {
            v = pdefault;
        }
        return v;
      }
      else
        return pdefault;
    }


    /// <summary>
    /// Removes only the first section with that name. Its comment entries stay in the dictionaries,
    /// so a section later created under the same name gets them written again by SaveIni.
    /// </summary>
    public Boolean EraseSection(String psection)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
      {
        xmlNodeRoot.RemoveChild(xmlsection);
        return true;
      }
      else
        return false;
    }

    /// <summary>
    /// Compares the trimmed key name with ident as given, case-sensitive, and removes the first
    /// match. Returning right after RemoveChild keeps the foreach from continuing over the changed
    /// child list.
    /// </summary>
    public Boolean DeleteKey(String psection, String ident)
    {
      XmlNode xmlsection = GetSectionNode(psection);
      if (xmlsection != null)
      {
        foreach (XmlNode xmlkeyvalue in xmlsection.ChildNodes)
        {
          if (xmlkeyvalue.Attributes[XmlAttributeNameKeyName].Value.Trim().Equals(ident))
          {
            xmlsection.RemoveChild(xmlkeyvalue);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// With pcreateIfNotExists, the section and key are created when missing; otherwise a missing
    /// key returns false and nothing changes. The value is stored as given, without trimming.
    /// </summary>
    public Boolean WriteString(String psection, String pident, String pvalue, Boolean pcreateIfNotExists)
    {
      XmlNode xmlkeyvalue = GetKeyNode(psection, pident, pcreateIfNotExists);
      if (xmlkeyvalue != null)
      {
        try
        {
          xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value = pvalue;
          return true;
        }
        catch (Exception)
        {
          return false;
        }
      }
      else
        return false;
    }

    /// <summary>
    /// Replaces one ';' part and rejoins the parts, so "1;2;3" with index 1 and "9" becomes
    /// "1;9;3". The index must already exist: a newly created key's empty value splits into one
    /// part, so higher indexes return false while the created empty key remains.
    /// </summary>
    public Boolean WriteSubString(String psection, String pident, uint psubIdent, String pvalue, Boolean pcreateIfNotExists)
    {
      XmlNode xmlkeyvalue = GetKeyNode(psection, pident, pcreateIfNotExists);
      if (xmlkeyvalue != null)
      {
        try
        {
          String subidentlist = xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value.Trim();
          String[] subidents = subidentlist.Split(new String[] { SubKeySeparator }, StringSplitOptions.None);
          if (subidents.Length > psubIdent)
          {
            subidents[psubIdent] = pvalue;
            subidentlist = String.Join(SubKeySeparator, subidents);
            xmlkeyvalue.Attributes[XmlAttributeNameKeyValue].Value = subidentlist;
            return true;
          }
          return false;
        }
        catch (Exception)
        {
          return false;
        }
      }
      else
        return false;
    }

    /// <summary>
    /// Goes through part 0, so on a multi-part value only the first part changes: "1;2;3" written
    /// with 5 becomes "5;2;3".
    /// </summary>
    public Boolean WriteInt(String psection, String pident, int pvalue, Boolean pcreateIfNotExists)
    {
      return WriteSubInt(psection, pident, 0, pvalue, pcreateIfNotExists);
    }

    public Boolean WriteSubInt(String psection, String pident, uint psubIdent, int pvalue, Boolean pcreateIfNotExists)
    {
      return WriteSubString(psection, pident, psubIdent, Convert.ToString(pvalue), pcreateIfNotExists);
    }

    public Boolean WriteDouble(String psection, String pident, double pvalue, Boolean pcreateIfNotExists)
    {
      return WriteSubDouble(psection, pident, 0, pvalue, pcreateIfNotExists);
    }

    /// <summary>
    /// Convert.ToString uses the current culture's decimal separator; ReadDouble accepts either '.'
    /// or ',' when reading it back.
    /// </summary>
    public Boolean WriteSubDouble(String psection, String pident, uint psubIdent, double pvalue, Boolean pcreateIfNotExists)
    {
      return WriteSubString(psection, pident, psubIdent, Convert.ToString(pvalue), pcreateIfNotExists);
    }

    public Boolean WriteBool(String psection, String pident, Boolean pvalue, Boolean pcreateIfNotExists)
    {
      return WriteSubBool(psection, pident, 0, pvalue, pcreateIfNotExists);
    }

    /// <summary>
    /// Stores true as "1" and false as "0", the form ReadBool and ReadSubBool parse.
    /// </summary>
    public Boolean WriteSubBool(String psection, String pident, uint psubIdent, Boolean pvalue, Boolean pcreateIfNotExists)
    {
      return WriteSubString(psection, pident, psubIdent, Convert.ToString(Convert.ToInt32(pvalue)), pcreateIfNotExists);
    }
  }
}
