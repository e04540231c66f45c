/*
 * Holds the logic-editor element library. It reads a library XML file into a tree of group and
 * element items, plus a flat list of every loaded element, and writes that tree back. Loading
 * first edits the parsed XML in memory: it replaces the user-elements group with the content of a
 * separate per-user library file and appends a generated group for configured functional blocks.
 * Only then does it walk the XML into items. Saving splits the tree again, writing the
 * user-elements group to its own file and every other top-level item to the main file. After
 * loading, an optional configuration pass links each protect element to a protect or reacting-body
 * object and indexes it in two lookup dictionaries that the Get methods read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.Common;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using LogicEditor.Graph;

namespace LogicEditor
{
  public class LogicLibrary
  {
    #region Members

    /// <summary>
    /// Maps each LZG protect to the library protect elements whose first output bit lies in its
    /// output list. Only AssociateWithLZGConfig fills it and Load clears it, so it is empty after a
    /// load without a configuration.
    /// </summary>
    private readonly Dictionary<LZGProtect, List<ProtectElement>> _lzgToLogicProtectDict = new Dictionary<LZGProtect, List<ProtectElement>>();
    /// <summary>
    /// Two-level index of reacting-body elements, keyed first by reacting-body type and then by the
    /// element's first output bit. Several elements can share one key pair, hence the list. GetROs
    /// reads it.
    /// </summary>
    private readonly Dictionary<CZGReactingBodyType, Dictionary<int, List<ProtectElement>>> _czgRoToProtectElementDict = new Dictionary<CZGReactingBodyType, Dictionary<int, List<ProtectElement>>>();
    /// <summary>
    /// Flat list of every element created from an Element node, at any group depth, in document
    /// order. Elements inside an ElementsBlock are not added here. The Get lookups search this
    /// list, so their "first" means first in file order.
    /// </summary>
    private readonly List<LogicSchemeObject> _allLibraryElements = new List<LogicSchemeObject>();
    /// <summary>
    /// Root tag of both the main and the user library files; loading uses the first element with
    /// this tag.
    /// </summary>
    private const string XmlTagNameLibrary = "Library";

    /// <summary>
    /// Group tags carry their title in up to three language attributes; loading picks one by UI
    /// culture and falls back to Name.
    /// </summary>
    private const string XmlTagNameElementsGroup = "Elements";
    private const string XmlAttributeNameElementsGroupName = "Name";
    private const string XmlAttributeNameElementsGroupNameEn = "NameEn";
    private const string XmlAttributeNameElementsGroupNameEs = "NameEs";
    private const string XmlTagNameElement = "Element";
    private const string XmlAttributeNameElementName = "Name";
    private const string XmlAttributeNameElementNameEn = "NameEn";
    private const string XmlAttributeNameElementNameEs = "NameEs";

    /// <summary>
    /// Element attribute that Commons.LoadElement uses to choose the concrete element class.
    /// </summary>
    private const string XmlAttributeElementType = "ElementType";
    private const string XmlAttributeCommonElementType = "CommonElementType";
    private const string XmlAttributeIsNonBinary = "IsNonBinary";
    /// <summary>
    /// When present, this attribute becomes the item's title instead of the language name
    /// attributes, and the CommonElementType suffix and IsNonBinary flag are then not read.
    /// </summary>
    private const string XmlAttrElementLibraryTitle = "LibTitle";
    /// <summary>
    /// Tag for a multi-element item. All its child nodes load as elements of a single library item,
    /// and SaveItem writes such items back under the same tag.
    /// </summary>
    private const string XmlTagElementsBlock = "ElementsBlock";

    private const string XmlAttributeFBType = "FBType";
    /// <summary>
    /// Pipe-separated list parsed by Commons.ParseUsageInScheme into the item's Belonging; a
    /// missing attribute is parsed as an empty string.
    /// </summary>
    private const string XmlAttributeSchemeBelonging = "UsageInScheme";
    /// <summary>
    /// Relative here; the constructor turns it into a full path under the common complex folder, so
    /// every instance reads and writes the same user library file.
    /// </summary>
    private string UserLibraryFileName = @"UserLibrary.xml";
    /// <summary>
    /// Fixed titles written for the user-elements group on save, in place of its localized title.
    /// The English one is also the fallback LoadUserLibrary uses to find that group in the user
    /// file.
    /// </summary>
    private const string UserLibraryNameRus = "Пользовательские элементы";
    private const string UserLibraryNameEn = "User elements";

    #endregion

    #region Properties

    /// <summary>
    /// Set by Load; the LZGConfig overload resets it to false when loading or association throws.
    /// </summary>
    public bool IsLoaded { get; private set; } = false;

    public LogicLibrary()
    {
      UserLibraryFileName = Path.Combine(Common.GetCommonComplexPath(), UserLibraryFileName);
    }

    private readonly List<LogicLibraryItem> _items = new List<LogicLibraryItem>();

    /// <summary>
    /// Returns the live top-level list, not a copy. Save and SaveItem write whatever it holds, so
    /// edits made through it are persisted.
    /// </summary>
    public List<LogicLibraryItem> Items
    {
      get { return _items; }
    }

    /// <summary>
    /// Set by MarkChanged and ImportUserLibrary, and cleared by a successful Load, Save or default
    /// SaveUserLibrary call.
    /// </summary>
    public bool Changed { get; private set; }
    /// <summary>
    /// After Save this holds the path actually written, which can differ from the path passed to
    /// Save.
    /// </summary>
    public string FileName { get; private set; }

    public List<LogicSchemeObject> AllLibraryElements
    {
      get
      {
        return _allLibraryElements;
      }
    }

    #endregion

    #region Load

    /// <summary>
    /// Rebuilds all state from fileName. FileName must be set before LoadLzgLibraryElements, which
    /// checks it. Both XML edits (user group and functional-block group) must happen before
    /// LoadElements so the parsed tree includes them. The edits stay in the in-memory document and
    /// the file on disk is not changed. Throws ArgumentException for an empty name or a missing
    /// file.
    /// </summary>
    public void Load(string fileName, LzgConfig2 lzgConfig = null, bool isUpdateXmlNode = true)
    {
      if (String.IsNullOrEmpty(fileName))
        throw new ArgumentException();

      if (!File.Exists(fileName))
        throw new ArgumentException(Resources.LogicLibraryLoadingError);

      // Cleared before parsing so a second Load keeps no items or dictionary entries from the
      // previous file; if parsing then throws, the lists stay empty.
      _lzgToLogicProtectDict.Clear();
      _czgRoToProtectElementDict.Clear();
      _items.Clear();
      _allLibraryElements.Clear();

      FileName = fileName;

      var xmlDocument = new XmlDocument();
      using (var stream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
      {
        xmlDocument.Load(stream);
      }

      // Only the first Library element is used; any further ones are ignored.
      XmlNode xmlNodeLibrary = xmlDocument.GetElementsByTagName(XmlTagNameLibrary)[0];

      LoadUserLibrary(xmlNodeLibrary, isUpdateXmlNode);

      //Загрузка функциональных блоков
      LoadLzgLibraryElements(xmlNodeLibrary, lzgConfig);

      // A null parent makes top-level groups and elements go straight into _items.
      LoadElements(xmlNodeLibrary, null, lzgConfig);

      // Changed is reset and IsLoaded set only after every earlier step has succeeded.
      Changed = false;
      IsLoaded = true;
    }

    /// <summary>
    /// Copies the user-elements group from the separate user library file into the main document.
    /// Each document's group is the child whose Name, NameEn or NameEs equals the localized
    /// user-elements title. If the main document has none, an empty group with only a Name
    /// attribute is appended so the copy has a target. Nothing happens when the user file does not
    /// exist.
    /// </summary>
    private void LoadUserLibrary(XmlNode xmlNodeLibrary, bool isUpdateXmlNode = true)
    {
      if (!String.IsNullOrEmpty(UserLibraryFileName) && File.Exists(UserLibraryFileName))
      {
        var userDocument = new XmlDocument();
        using (var stream = new FileStream(UserLibraryFileName, FileMode.Open, FileAccess.Read))
        {
          userDocument.Load(stream);
        }
        var xmlNodeExtLibrary = userDocument.GetElementsByTagName(XmlTagNameLibrary)[0];
        var userElementsNodeRus = xmlNodeLibrary.ChildNodes.Cast<XmlNode>()
          .FirstOrDefault(node =>
          {
            var xnRu = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupName);
            bool boolRu = xnRu != null && xnRu.Value.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode);
            var xnEn = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEn);
            bool boolEn = xnEn != null && xnEn.Value.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode);
            var xnEs = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEs);
            bool boolEs = xnEs != null && xnEs.Value.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode);
            return boolRu || boolEn || boolEs;
          });
        var userElementsNodeEn = xmlNodeExtLibrary.ChildNodes.Cast<XmlNode>()
          .FirstOrDefault(node =>
          {
            var xnRu = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupName);
            bool boolRu = xnRu != null && xnRu.Value.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode);
            var xnEn = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEn);
            bool boolEn = xnEn != null && xnEn.Value.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode);
            var xnEs = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEs);
            bool boolEs = xnEs != null && xnEs.Value.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode);
            return boolRu || boolEn || boolEs;
          }); ;

        if (userElementsNodeRus == null)
        {
          userElementsNodeRus = xmlNodeLibrary.OwnerDocument.CreateElement(XmlTagNameElementsGroup);
          var attr = xmlNodeLibrary.OwnerDocument.CreateAttribute(XmlAttributeNameElementsGroupName);
          attr.Value = Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode;
          userElementsNodeRus.Attributes.Append(attr);
          xmlNodeLibrary.AppendChild(userElementsNodeRus);
        }

        // Fallback for a user file written by SaveItem, which stores the user group with the fixed
        // English NameEn; that matches here whatever the current localized title is.
        if (userElementsNodeEn == null)
        {
          userElementsNodeEn = xmlNodeExtLibrary.ChildNodes.Cast<XmlNode>()
            .FirstOrDefault(node =>
            {
              var xnEn = node.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEn);
              return xnEn != null && xnEn.Value.Equals(UserLibraryNameEn);
            });
        }

        // With isUpdateXmlNode false, as in ImportUserLibrary's temporary load, the main group
        // keeps its own content; the user file then only ensures the group node exists.
        if (isUpdateXmlNode)
          userElementsNodeRus.InnerXml = userElementsNodeEn.InnerXml;
      }
    }

    /// <summary>
    /// Appends one generated group of functional-block elements to the in-memory library node,
    /// titled with the same resource text in all three name attributes and given UsageInScheme
    /// "FP|CP". Each block becomes an Element node with its three names, ElementType
    /// FunctionalBlock, and FBType set to its English name. Does nothing without a configuration,
    /// with an empty block list, or before FileName is set.
    /// </summary>
    private void LoadLzgLibraryElements(XmlNode xmlNodeLibrary, LzgConfig2 lzgConfig2)
    {
      if (lzgConfig2 != null && lzgConfig2.FunctionalBlocksList.Any() && !String.IsNullOrEmpty(FileName))
      {
        XmlDocument xDoc = xmlNodeLibrary.OwnerDocument;
        var functionalBlocksXmlNodeList = xDoc.CreateElement(XmlTagNameElementsGroup);
        xmlNodeLibrary.AppendChild(functionalBlocksXmlNodeList);

        // Группа
        XmlAttribute xmlAttributes = xDoc.CreateAttribute(XmlAttributeNameElementsGroupName);
        xmlAttributes.Value = Resources.LogicLibraryFunctinalBlocksName;
        functionalBlocksXmlNodeList.Attributes.Append(xmlAttributes);
        xmlAttributes = xDoc.CreateAttribute(XmlAttributeNameElementsGroupNameEn);
        xmlAttributes.Value = Resources.LogicLibraryFunctinalBlocksName;
        functionalBlocksXmlNodeList.Attributes.Append(xmlAttributes);
        xmlAttributes = xDoc.CreateAttribute(XmlAttributeNameElementsGroupNameEs);
        xmlAttributes.Value = Resources.LogicLibraryFunctinalBlocksName;
        functionalBlocksXmlNodeList.Attributes.Append(xmlAttributes);
        // Usage in scheme
        xmlAttributes = xDoc.CreateAttribute(XmlAttributeSchemeBelonging);
        xmlAttributes.Value = "FP|CP";
        functionalBlocksXmlNodeList.Attributes.Append(xmlAttributes);


        foreach (var fb in lzgConfig2.FunctionalBlocksList)
        {
          var functionalBlockXmlElement = xDoc.CreateElement(XmlTagNameElement);

          // Элемент
          xmlAttributes = xDoc.CreateAttribute(XmlAttributeNameElementName);
          xmlAttributes.Value = fb.Name_Param.Ru;
          functionalBlockXmlElement.Attributes.Append(xmlAttributes);
          xmlAttributes = xDoc.CreateAttribute(XmlAttributeNameElementNameEn);
          xmlAttributes.Value = fb.Name_Param.En;
          functionalBlockXmlElement.Attributes.Append(xmlAttributes);
          xmlAttributes = xDoc.CreateAttribute(XmlAttributeNameElementNameEs);
          xmlAttributes.Value = fb.Name_Param.Es;
          functionalBlockXmlElement.Attributes.Append(xmlAttributes);
          xmlAttributes = xDoc.CreateAttribute(XmlAttributeElementType);
          xmlAttributes.Value = ElementType.FunctionalBlock.ToString();
          functionalBlockXmlElement.Attributes.Append(xmlAttributes);
          xmlAttributes = xDoc.CreateAttribute(XmlAttributeFBType);
          // FBType repeats the English name because LoadElements finds the block again by
          // comparing FBType with Name_Param.En.
          xmlAttributes.Value = fb.Name_Param.En;
          functionalBlockXmlElement.Attributes.Append(xmlAttributes);


          functionalBlocksXmlNodeList.AppendChild(functionalBlockXmlElement);
        }
      }
    }

    /// <summary>
    /// Loads the file with a null configuration, so no functional-block group is generated, then
    /// links protect elements to lzgConfig. IsLoaded ends true only when both steps succeed. On any
    /// exception it is set false and the exception is rethrown.
    /// </summary>
    public void Load(string fileName, LZGConfig lzgConfig)
    {
      if (fileName == null) throw new ArgumentNullException("fileName");
      if (lzgConfig == null) throw new ArgumentNullException("lzgConfig");

      try
      {
        Load(fileName, null, true);
        AssociateWithLZGConfig(lzgConfig);
        IsLoaded = true;
      }
      catch
      {
        IsLoaded = false;
        throw;
      }
    }
    #endregion

    #region Save

    /// <summary>
    /// Writes every top-level item except the user-elements group. The target file keeps fileName's
    /// file name but sits in the application-data folder, with the product name in that folder path
    /// replaced by a fixed folder name. Write errors are shown through Common.ShowError and not
    /// thrown; FileName and Changed are updated only after a successful write.
    /// </summary>
    public void Save(string fileName)
    {
      if (fileName == null)
        throw new ArgumentNullException("fileName");

      string path = Path.Combine(Common.ApplicationData(false).Replace(Application.ProductName, "Melrevio.CZGGenerator"), Path.GetFileName(fileName));
      // Writes the user group to its own file first and returns it so the loop below can skip it;
      // null when the tree has no such group.
      LogicLibraryItem userElementsGroup = SaveUserLibrary("");

      var xmlLibraryDocument = new XDocument { Declaration = new XDeclaration("1.0", "UTF-8", null) };

      var libraryXmlParent = new XElement(XmlTagNameLibrary);
      xmlLibraryDocument.Add(libraryXmlParent);

      foreach (LogicLibraryItem item in _items)
      {
        // Compared by reference, so only the exact item returned above is skipped.
        if (userElementsGroup!=null && item == userElementsGroup)
          continue;
        SaveItem(libraryXmlParent, item);
      }

      try
      {
        if (File.Exists(path))
        {
          var fileInfo = new FileInfo(path);
          // Clears only the read-only and hidden flags so FileMode.Create can overwrite the
          // existing file; other attributes are kept.
          fileInfo.Attributes &= ~(FileAttributes.ReadOnly | FileAttributes.Hidden);
        }

        using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
          xmlLibraryDocument.Save(stream);
        }

        FileName = path;
        Changed = false;
      }
      catch (Exception)
      {
        Common.ShowError(Resources.LogicLibrarySaveError, path);
      }
    }

    /// <summary>
    /// Merges groups from another library file into this one. Each group of that file whose Title
    /// equals the Title of an existing top-level group has its sub-items appended to that group.
    /// Groups with no such match are dropped, and appended sub-items are not checked for
    /// duplicates. Any exception inside the try is logged and shown, not thrown; only a bad file
    /// name throws.
    /// </summary>
    public void ImportUserLibrary(string fileName)
    {
      if (String.IsNullOrEmpty(fileName))
        throw new ArgumentException();

      if (!File.Exists(fileName))
        throw new ArgumentException(Resources.LogicLibraryLoadingError);

      try
      {
        var tempLibrary = new LogicLibrary();
        // isUpdateXmlNode false keeps the imported file's own user-elements content instead of
        // overwriting it with the local user library file.
        tempLibrary.Load(fileName, null, false);
        tempLibrary.Items
          .OfType<LogicLibraryGroupItem>()
          .ToList()
          .ForEach(item =>
            {
              var groupItem = Items.FirstOrDefault(x => x.Title == item.Title) as LogicLibraryGroupItem;
              if (groupItem == null)
                  return;
              item.SubItems.ForEach(x => {
                groupItem.SubItems.Add(x);
                // Called once per added sub-item, so an import that adds nothing leaves Changed as
                // it was.
                MarkChanged();
              });
            });
      }
      catch(Exception exception)
      {
        Melrevio.Common.LogHelper.LogDebug(exception.Message);
        Common.ShowError(Resources.LogicLibrary_ImportUserLibraryError);
      }
    }

    /// <summary>
    /// Writes the top-level group whose Title equals the localized user-elements title as a
    /// standalone library document. The target is the user library file when fileName is null or
    /// empty, otherwise fileName. Returns that group, or null without writing when there is none.
    /// Changed is cleared only for the default empty-string call, not for a null name or another
    /// file.
    /// </summary>
    public LogicLibraryItem SaveUserLibrary(string fileName = "")
    {
      LogicLibraryItem item = Items.FirstOrDefault(x => x.Title.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode));
      if (item == null) 
        return item;

      var xmlLibraryDocument = new XDocument { Declaration = new XDeclaration("1.0", "UTF-8", null) };

      var libraryXmlParent = new XElement(XmlTagNameLibrary);
      xmlLibraryDocument.Add(libraryXmlParent);

      SaveItem(libraryXmlParent, item);
      xmlLibraryDocument.Save((string.IsNullOrEmpty(fileName)) ? UserLibraryFileName : fileName);
      if (fileName == string.Empty)
        Changed = false;
      return item;

    }

    /// <summary>
    /// Re-saves using FileName; Save still places the file in the application-data folder.
    /// </summary>
    public void Save()
    {
      Save(FileName);
    }

    /// <summary>
    /// Загружает элементы библиотеки из xml файла
    /// </summary>
    /// <param name="xmlNodeLibrary">Узел, содержащий группы или элементы библиотеки</param>
    /// <param name="parentItem">Родительская группа</param>
    /// <param name="lzgConfig">Файл конфигурации, используемый для функциональных блоков</param>
    private void LoadElements(XmlNode xmlNodeLibrary, LogicLibraryGroupItem parentItem, LZGConfig lzgConfig)
    {
      // Recursive descent: a group recurses into its children with itself as parent. Nodes with
      // any other tag leave item null and are not added, and skipped functional blocks leave the
      // loop early through continue.
      foreach (XmlNode child in xmlNodeLibrary.ChildNodes)
      {
        LogicLibraryItem item = null;
        switch (child.Name)
        {
          case XmlTagNameElementsGroup:
            var nameAttribute = string.Empty;
            // Exact match on the culture name: only the neutral names "en" and "es" pick the
            // English or Spanish attribute, and a name such as "en-US" falls to the default Name
            // attribute.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
              case "en":
                nameAttribute = XmlAttributeNameElementsGroupNameEn;
                break;
              case "es":
                nameAttribute = XmlAttributeNameElementsGroupNameEs;
                break;
              default:
                nameAttribute = XmlAttributeNameElementsGroupName;
                break;

            }
            // If the attribute for the current culture is missing, the title falls back to Name.
            var groupItem = new LogicLibraryGroupItem((child.Attributes.GetNamedItem(nameAttribute) ?? child.Attributes.GetNamedItem(XmlAttributeNameElementsGroupName)).Value);

            // Ru always comes from Name, whichever display title was chosen above.
            groupItem.Title_param.Ru = child.Attributes.GetNamedItem(XmlAttributeNameElementsGroupName).Value;

            groupItem.Belonging = Commons.ParseUsageInScheme(child.Attributes.GetNamedItem(XmlAttributeSchemeBelonging)?.Value ?? string.Empty, '|');

            var element = child.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEn);
            if (element != null)
              groupItem.Title_param.En = element.Value;
            else
              groupItem.Title_param.En = child.Attributes.GetNamedItem(XmlAttributeNameElementsGroupName).Value;
            var es = child.Attributes.GetNamedItem(XmlAttributeNameElementsGroupNameEs);
            // The Spanish title is kept only when the UI culture name starts with "es". Otherwise
            // Es copies En, so a later SaveItem writes the English text into NameEs.
            if (es != null && Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es"))
              groupItem.Title_param.Es = es.Value;
            else
              groupItem.Title_param.Es = groupItem.Title_param.En;

            if (child.HasChildNodes)
              LoadElements(child, groupItem, lzgConfig);

            item = groupItem;
            break;

          case XmlTagNameElement:
            // The element object is created first; the title is resolved afterwards and used only
            // for the library item.
            var logicElement = Commons.LoadElement(child, XmlAttributeElementType);
            var title = (string)LogicPersistingHelper.ReadAttribute(child, XmlAttrElementLibraryTitle);
            if (string.IsNullOrEmpty(title))
            {
              var elementNameAttribute = string.Empty;
              switch (Thread.CurrentThread.CurrentUICulture.Name)
              {
                case "en":
                  elementNameAttribute = XmlAttributeNameElementNameEn;
                  break;
                case "es":
                  elementNameAttribute = XmlAttributeNameElementNameEs;
                  break;
                default:
                  elementNameAttribute = XmlAttributeNameElementName;
                  break;
              }

              // Same culture choice and Name fallback as for groups, but using the element name
              // attributes.
              title = (child.Attributes.GetNamedItem(elementNameAttribute) ?? child.Attributes.GetNamedItem(XmlAttributeNameElementName)).Value;
              // The CommonElementType value is appended in parentheses; for example name "X" with
              // CommonElementType "Y" gives the title "X(Y)".
              if (LogicPersistingHelper.ReadAttribute(child, XmlAttributeCommonElementType).NotNull())
              {
                  title = string.Format(CultureInfo.CurrentCulture, "{0}({1})", title,
                                           LogicPersistingHelper.ReadAttribute(child, XmlAttributeCommonElementType));
              }
              if (LogicPersistingHelper.ReadAttribute(child, XmlAttributeIsNonBinary).NotNull())
              {
                  // The non-binary flag is applied only to LogicalElement instances; for other
                  // types the attribute is ignored.
                  if (logicElement is LogicalElement)
                      ((LogicalElement) logicElement).IsNonbinary = (bool) LogicPersistingHelper.ReadAttribute(child, XmlAttributeIsNonBinary);
              }
            }
            var libItem = new LogicLibraryElementItem(title, (LogicSchemeElement)logicElement);
            // Added before the functional-block check, so an element skipped below still appears
            // in AllLibraryElements and in the Get lookups.
            _allLibraryElements.Add(logicElement);

            var fBElement = logicElement as FunctionalBlockElement;
            if (fBElement != null)
            {
              var lzgConfig2 = lzgConfig as LzgConfig2;
              if (lzgConfig2 != null)
              {
                // Matches by English name, the value LoadLzgLibraryElements wrote into FBType. If
                // no block matches, functionalBlock is null and is passed to the constructor as it
                // is.
                var functionalBlock = lzgConfig2.FunctionalBlocksList.FirstOrDefault(fb => fb.Name_Param.En.Equals(fBElement.FBType));
                fBElement.FunctionalBlock = new Melrevio.CZGLib.CZG2.FuncBlocks.CzgFunctionalBlock(functionalBlock);

                // A functional block without primitives gets no library item, because continue
                // skips the add at the end of the loop.
                if (fBElement.Primitives.Count == 0)
                {
                  continue;
                }
              }
              // The belonging comes from the linked functional block rather than from
              // UsageInScheme; without a linked block it is the default value.
              LogicBelonging elementBelonging = fBElement.FunctionalBlock?.LzgFB.Belonging ?? default(LogicBelonging);
              libItem.Belonging = (LogicType)elementBelonging;
            }
            else
            {
              // Ordinary elements take their belonging from UsageInScheme, as groups do.
              libItem.Belonging = Commons.ParseUsageInScheme(child.Attributes.GetNamedItem(XmlAttributeSchemeBelonging)?.Value ?? string.Empty, '|');
            }
            item = libItem;
            break;

          case XmlTagElementsBlock:

            var nameBlockAttribute = string.Empty;
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
              case "en":
                nameBlockAttribute = XmlAttributeNameElementsGroupNameEn;
                break;
              case "es":
                nameBlockAttribute = XmlAttributeNameElementsGroupNameEs;
                break; 
              default:
                nameBlockAttribute = XmlAttributeNameElementsGroupName;
                break;
            }

            // Block titles are read through the group-name attributes. Since the element and group
            // Name attributes share the text "Name", this matches the single Name attribute
            // SaveItem writes for a block.
            string title1 = (child.Attributes.GetNamedItem(nameBlockAttribute) ?? child.Attributes.GetNamedItem(XmlAttributeNameElementsGroupName)).Value;

            // Every child node is loaded as an element and cast to LogicSchemeElement by the
            // query. These elements are not added to _allLibraryElements, and the item's Belonging
            // is not set.
            var libItem1 = new LogicLibraryElementItem(title1, (from LogicSchemeElement item1 in from XmlNode item2 in child.ChildNodes
                                                                                                  select Commons.LoadElement(item2, XmlAttributeElementType)
                                                                select item1));
            
            item = libItem1;
            break;
        }


        if (item != null)
        {
          // Top-level items go to _items; nested ones go to the group passed into the recursive
          // call.
          if (parentItem == null)
            _items.Add(item);
          else
            parentItem.SubItems.Add(item);
        }
      }
    }

    /// <summary>
    /// Сохраняет элементы библиотеку в xml файл
    /// </summary>
    /// <param name="xmlParent">Узел, содержащий группы или элементы библиотеки</param>
    private static void SaveItem(XElement xmlParent, LogicLibraryItem libItem)
    {
      if (xmlParent == null) throw new ArgumentNullException("xmlParent");
      if (libItem == null) throw new ArgumentNullException("libItem");

      var groupItem = libItem as LogicLibraryGroupItem;
      if (groupItem != null)
      {
        var xmlElement = new XElement(XmlTagNameElementsGroup);
        xmlParent.Add(xmlElement);

        // The user-elements group is written with the fixed Russian and English titles and no
        // NameEs, so LoadUserLibrary can find it by its English title under any UI language.
        if (libItem.Title.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode))
        {
          xmlElement.SetAttributeValue(XmlAttributeNameElementsGroupName, UserLibraryNameRus);
          xmlElement.SetAttributeValue(XmlAttributeNameElementsGroupNameEn, UserLibraryNameEn);
        }
        else
        {
          xmlElement.SetAttributeValue(XmlAttributeNameElementsGroupName, libItem.Title_param.Ru);
          xmlElement.SetAttributeValue(XmlAttributeNameElementsGroupNameEn, libItem.Title_param.En);
          xmlElement.SetAttributeValue(XmlAttributeNameElementsGroupNameEs, libItem.Title_param.Es);
        }

        // Recursion mirrors LoadElements, so group nesting survives a save and reload.
        foreach (LogicLibraryItem item in groupItem.SubItems)
          SaveItem(xmlElement, item);
      }
      else
      {
        var elementItem = libItem as LogicLibraryElementItem;
        if (elementItem != null)
        {
          // A single element is written directly under the parent by its own Save and reloads
          // through the Element case; only the first element of the item is used.
          if (elementItem.ElementType == LogicLibraryElementType.SingleElement)
            elementItem.GetLogicSchemeElements().First().Save(xmlParent);
          else
          {
            // Multi-element items become an ElementsBlock titled only by Name, which LoadElements
            // falls back to for every culture.
            var xmlElement = new XElement(XmlTagElementsBlock);
            xmlParent.Add(xmlElement);

            xmlElement.SetAttributeValue(XmlAttributeNameElementName, elementItem.Title);

            // Of the ComplexLine instances, only those without a ParentLine are written; all other
            // elements are saved directly into the block.
            elementItem.GetLogicSchemeElements()
              .Where(item => !(item is ComplexLine) || ((item as ComplexLine).ParentLine == null))
              .ToList()
              .ForEach(logicElement => logicElement.Save(xmlElement));
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Real library elements whose CanUseInFlex is true, in load order.
    /// </summary>
    public IList<RealLogicSchemeElement> GetFlexElements()
    {
      return _allLibraryElements
        .OfType<RealLogicSchemeElement>()
        .Where(elem => elem.CanUseInFlex)
        .ToList();
    }

    /// <summary>
    /// Returns a new array on each call, so changing the returned array does not alter the
    /// library's lists.
    /// </summary>
    public IList<ProtectElement> GetProtects()
    {
      return _allLibraryElements.OfType<ProtectElement>().ToArray();
    }

    /// <summary>
    /// Empty until AssociateWithLZGConfig has run; the lookup relies on the dictionary's key
    /// equality for LZGProtect.
    /// </summary>
    public IList<ProtectElement> GetProtects(LZGProtect lzgProtect)
    {
      if (_lzgToLogicProtectDict.ContainsKey(lzgProtect))
        return _lzgToLogicProtectDict[lzgProtect].ToArray();
      return Enumerable.Empty<ProtectElement>().ToArray();
    }

    /// <summary>
    /// Elements registered for this reacting-body type and first output bit; an empty array when
    /// either the type or the bit is unknown.
    /// </summary>
    public IList<ProtectElement> GetROs(CZGReactingBodyType roType, int srabBit)
    {
      if (_czgRoToProtectElementDict.ContainsKey(roType) && _czgRoToProtectElementDict[roType].ContainsKey(srabBit))
        return _czgRoToProtectElementDict[roType][srabBit].ToArray();
      return Enumerable.Empty<ProtectElement>().ToArray();
    }

    /// <summary>
    /// Chooses library elements by protect kind: plain protects through their LZG protect, reacting
    /// bodies through type and output bit, and any other kind gets an empty array. Throws for a
    /// null protect.
    /// </summary>
    public IList<ProtectElement> GetProtectElements(CZGProtect protect)
    {
      if (protect == null)
        throw new ArgumentNullException("protect");

      if (protect.ProtectType == CZGProtectType.Protect)
      {
        var protects = GetProtects(protect.LZGProtect);

        // For this protect kind the candidates are narrowed by their first output label: the
        // prefix is "12" when the Dtr setting is nonzero and "11" otherwise, followed by a literal
        // dot. For example, with Dtr 0 the label "11.4" matches and "12.4" does not. Elements
        // without outputs are dropped.
        if (protect.LZGProtect.IsIp)
        {
          string protNumber = (protect.UstavkaList["Dtr"].Value != 0) ? "12" : "11";
          var regExpr = new Regex("^" + protNumber + @"[.]");
          return protects.Where(prot => prot.Outputs.Count > 0 && regExpr.IsMatch(prot.Outputs[0].Label)).ToArray();
        }
        else
          return protects;
      }
      else if (protect.ProtectType == CZGProtectType.ReactingBody)
      {
        var ro = protect as CZGReactingBody;
        return GetROs(ro.ROType, ro.SRAB_ZA_Bit);
      }
      else
      {
        return Enumerable.Empty<ProtectElement>().ToArray();
      }
    }

    /// <summary>
    /// First non-flex MatrixInputs element, or null when the library has none.
    /// </summary>
    public MatrixInputs GetImos()
    {
      return _allLibraryElements.OfType<MatrixInputs>().FirstOrDefault(mi => !mi.IsFlex);
    }

    /// <summary>
    /// The ReceptionChain getters below differ only in the ReceptionChainElement kind they filter
    /// on; each returns the first match in load order, or null.
    /// </summary>
    public ReceptionChain GetReceptCircuits()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.Reception);
    }

    public DTElement GetDTElement()
    {
      return _allLibraryElements.OfType<DTElement>().FirstOrDefault();
    }

    public ReceptionChain GetProtectsInOutElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ProtectOutput);
    }

    public ReceptionChain GetMatrixOutputsElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.MatrixOutput);
    }

    public ReceptionChain GetFlexMatrixOutputsElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.FlexMatrixOutput);
    }
    /// <summary>
    /// Declared as LogicSchemeObject, but the value returned is always a ProgramLining or null.
    /// </summary>
    public LogicSchemeObject GetProgramLiningElement()
    {
      return _allLibraryElements.OfType<ProgramLining>().FirstOrDefault();
    }

    public CounterElement GetCounterElement()
    {
      return _allLibraryElements.OfType<CounterElement>().FirstOrDefault();
    }

    public MonostableConstant GetMonostableConstantElement()
    {
      return _allLibraryElements.OfType<MonostableConstant>().FirstOrDefault();
    }

    public MonostableConstantInterrupted GetMonostableConstantInterruptedElement()
    {
      return _allLibraryElements.OfType<MonostableConstantInterrupted>().FirstOrDefault();
    }

    public ReceptionChain GetUserBufferElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.UserBuffer);
    }

    public ReceptionChain GetServiceSignalsElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.ServiceSignals);
    }

    public ReceptionChain GetVirtualBufferReadyElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.VirtualBufferReady);
    }

    public ReceptionChain GetMeasuringOrgansOutputsElement()
    {
      return _allLibraryElements.OfType<ReceptionChain>().FirstOrDefault(item => item.ReceptionChainElement == ReceptionChainElementType.MeasuringOrgansOutputs);
    }


    /// <summary>
    /// Only sets the flag; nothing in this class saves on its own.
    /// </summary>
    public void MarkChanged()
    {
      Changed = true;
    }

    /// <summary>
    /// Links each protect element in the flat list to a runtime protect object and indexes it.
    /// Reacting-body elements are keyed by a type derived from their first output bit. Other
    /// protect elements attach to the first LZG protect whose output list contains that bit;
    /// elements with no such protect stay unlinked and unindexed. Entries are only ever added, so
    /// this relies on Load having cleared the dictionaries.
    /// </summary>
    private void AssociateWithLZGConfig(LZGConfig lzgConfig)
    {
      if (lzgConfig == null) throw new ArgumentNullException("lzgConfig");

      foreach (ProtectElement protElement in GetProtects())
      {
        int firstSrabBit = protElement.GetFirstOutputBit();

        var ro = protElement as ROElement;
        if (ro != null) //Если элемент является РО
        {
          // isNoflex is true when the name ends with "(f)" by ordinal comparison. Only when it is
          // false are RON and RONX remapped to RO and FX; other types are kept.
          var isNoflex = ro.Name.EndsWith("(f)", StringComparison.Ordinal);

          var roType = CZGProtectList.GetROTypeBySrabBit(firstSrabBit);

          if (isNoflex == false)
            switch (roType)
            {
              case CZGReactingBodyType.RON:
                roType = CZGReactingBodyType.RO;
                break;
              case CZGReactingBodyType.RONX:
                roType = CZGReactingBodyType.FX;
                break;
            }

          // The phases setting for ARM logic emulation is ZeroPhaseOnly only when the element has
          // exactly four outputs, and No for any other count.
          protElement.CzgProtect = new CZGReactingBody(null, ro.ProtectNickNameText, roType, firstSrabBit);
          (protElement.CzgProtect as CZGReactingBody).ShowOutputPhasesInARMLogicEmulation = (ro.Outputs.Count == 4) ? ROOutputVisiblePhasesInARMLogicEmulation.ZeroPhaseOnly : ROOutputVisiblePhasesInARMLogicEmulation.No;

          //Добавляем РО в список
          if (!_czgRoToProtectElementDict.ContainsKey(roType))
            _czgRoToProtectElementDict.Add(roType, new Dictionary<int, List<ProtectElement>>());

          // Several elements can share a type and bit; all of them are kept in the list.
          if (!_czgRoToProtectElementDict[roType].ContainsKey(firstSrabBit))
            _czgRoToProtectElementDict[roType].Add(firstSrabBit, new List<ProtectElement>());

          _czgRoToProtectElementDict[roType][firstSrabBit].Add(protElement);
        }
        else
        {
          //Ищем ЛЗГ-защиту, к которой привязан этот элемент
          var lzgProtect = lzgConfig.ProtectList.FirstOrDefault(lzgProt => lzgProt.OutputList.ContainsSrabBit(firstSrabBit));
          // When several LZG protects contain the bit, the first in the configuration's order
          // wins.
          if (lzgProtect != null)
          {
            //Добавляем в дерево LZGProtect -> Element
            if (!_lzgToLogicProtectDict.ContainsKey(lzgProtect))
              _lzgToLogicProtectDict.Add(lzgProtect, new List<ProtectElement>());
            _lzgToLogicProtectDict[lzgProtect].Add(protElement);

            //Создаём защиту CZG
            var czgProtect = new CZGProtect(null, lzgProtect, protElement.ProtectNickNameText);
            protElement.CzgProtect = czgProtect;

            //Выставляем всем Outputs explotable = false
            foreach (CZGProtectOutput czgProtectOutput in czgProtect.OutputList)
            {
              // Everything is reset first so that only outputs with a connector on the source
              // element end up true.
              czgProtectOutput.Explotable = false;
            }

            //Выставляем explotable = true у OutputPin'ов, к которым подходят соединения (BlockConnector)
            var lzgProtectElement = protElement.SourceProtectElement;
            // Each connector's bit is the element's word shifted left by four plus the connector's
            // bit number; for example, Word 3 and BitNumber 5 give 3*16+5 = 53. Connectors whose
            // bit has no output in the CZG protect are ignored.
            foreach (var blockConnector in lzgProtectElement.Outputs)
            {
              //Ищем бит выходного сигнала, соотв. данному коннектору
              int srabBit = (lzgProtectElement.Word << 4) + blockConnector.BitNumber;

              //Если в CZGProtect есть output с таким Bit, то ставим explotable = true
              CZGProtectOutput czgProtectOutput = czgProtect.OutputList.GetOutputBySrabBit(srabBit);
              if (czgProtectOutput != null)
                czgProtectOutput.Explotable = true;
            }
          }
        }
      }
    }
  }
}
