/*
 * Loads an SCL XML file and wraps its DataTypeTemplates and Header child elements in
 * CidDataTypeTemplates and CidHeader objects.
 */
using System.IO;
using System.Xml;
using IEC61850.Cid;

namespace MagicStickProject.Classes.IEC61850.Cid
{
	public class CidStructure
	{
		private readonly XmlDocument _document;
		private readonly string _fileName = string.Empty;
		private readonly XmlElement _root;
		private CidDataTypeTemplates cidDataTypeTemplates;
		private CidHeader cidHeader;

		public CidStructure(string fileName = "")
		{
		    // A missing file, including the default empty name, leaves every field null or empty
		    // without throwing.
		    if (!File.Exists(fileName)) return;

		    _fileName = fileName;
		    _document = new XmlDocument();
			_document.Load(fileName);
			_root = _document.DocumentElement;
			if (_root == null) return;
			cidDataTypeTemplates = new CidDataTypeTemplates(_root["DataTypeTemplates"]);
			cidHeader = new CidHeader(_root["Header"]);
		}
	}
}
