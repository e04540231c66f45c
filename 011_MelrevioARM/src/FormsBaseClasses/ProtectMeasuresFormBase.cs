/*
 * Saves and restores the sizes of controls on a protection-measures form through an XML file,
 * where each control is found by its Name. Initialize must run first: it loads the file and keeps
 * its root, which every LoadSetting overload then searches for the element named after its
 * control, applying column widths, panel width or collapsed state. SaveSettings walks the form's
 * whole control tree, keeps the controls whose exact type is in the given list, and writes one
 * element per control under a fixed root. Column attributes are numbered from one (Column1,
 * Column2, ...), while column indexes in code start at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Melrevio.Common.AntiFlickerControls;
using Melrevio.CZGForms.Controls;
using DataGridView = System.Windows.Forms.DataGridView;
using MissingMemberException = System.MissingMemberException;
using CommonResources = Melrevio.Common.Properties.Resources;


namespace Melrevio.ARM.FormsBaseClasses
{
    public class ProtectMeasuresFormBase : Common.BaseForm
    {
        /// <summary>
        /// Корневой элемент конфигурационного файла с настройками формы
        /// </summary>
        private const string RootTagName = "ProtectMeasuresForm";
        protected const string Column = "Column";
        protected const string PanelLeft = "panelLeft";
        protected const string WidthConst = "width";
        protected const string Collapsed = "collapsed";
        private XmlElement m_xmlRoot;

        /// <summary>
        /// Must be called before any LoadSetting overload, since those read m_xmlRoot. Load throws
        /// if the file is missing or malformed.
        /// </summary>
        protected void Initialize(string fileName)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(fileName);
            m_xmlRoot = xmlDocument.DocumentElement;

            if (m_xmlRoot == null)
            {
                throw new ArgumentNullException("xmlRoot");
            }
        }

        protected void LoadSetting(ref DataGridView dataGridView)	// Загружает настройки формы из XML-документа
        {
            // The element name must equal the control's Name. Renaming a control means its saved
            // element is no longer found, and this overload then throws.
            XmlNode xmlElem = m_xmlRoot.GetElementsByTagName(dataGridView.Name).Item(0);

            // A missing element ends loading with an exception instead of keeping the designer's
            // sizes, so the caller has to catch it.
            if (xmlElem == null)
            {
                throw new ArgumentNullException("xmlElem");
            }

            if (xmlElem.Attributes == null)
            {
                throw new ArgumentNullException("Attributes");
            }

            // Loops over the grid's current column count. Saved attributes beyond that count are
            // ignored, and a column with no attribute keeps its present width. For i = 0 the
            // attribute read is Column1.
            for (int i = 0; i < dataGridView.ColumnCount; i++)
            {
                if (xmlElem.Attributes[GetName(Column, i)] != null)
                {
                    int width;
                    // Text that is not a number becomes width 0.
                    int temp = (int.TryParse(xmlElem.Attributes[GetName(Column, i)].Value, out width)) ? width : 0;
                    dataGridView.Columns[i].Width = temp;
                }
            }
        }

        protected void LoadSetting(ref ListViewNf listViewNf)	// Загружает настройки формы из XML-документа
        {
            XmlNode xmlElem = m_xmlRoot.GetElementsByTagName(listViewNf.Name).Item(0);

            if (xmlElem == null)
            {
                throw new ArgumentNullException("xmlElem");
            }

            if (xmlElem.Attributes == null)
            {
                throw new ArgumentNullException("Attributes");
            }

            // Does the same as the DataGridView overload, over the list view's column headers.
            for (int i = 0; i < listViewNf.Columns.Count; i++)
            {
                if (xmlElem.Attributes[GetName(Column, i)] != null)
                {
                    int width;
                    int temp = (int.TryParse(xmlElem.Attributes[GetName(Column, i)].Value, out width)) ? width : 0;
                    listViewNf.Columns[i].Width = temp;
                }
            }
        }

        protected void LoadSetting(ref System.Windows.Forms.Panel panel)	// Загружает настройки формы из XML-документа
        {
            XmlNode xmlElem = m_xmlRoot.GetElementsByTagName(panel.Name).Item(0);

            if (xmlElem == null)
            {
                throw new ArgumentNullException("xmlElem");
            }

            if (xmlElem.Attributes == null)
            {
                throw new ArgumentNullException("Attributes");
            }
            var width = 0;
            // Only the width is restored. A missing width attribute leaves the panel as it is.
            if (xmlElem.Attributes[WidthConst] != null)
            {
                int temp = (int.TryParse(xmlElem.Attributes[WidthConst].Value,
                                         out width))
                               ? width
                               : 0;
                panel.Width = temp;
            }
        }

        protected void LoadSetting(ref CollapsablePanel collapsablePanel)	// Загружает настройки формы из XML-документа
        {
            XmlNode xmlElem = m_xmlRoot.GetElementsByTagName(collapsablePanel.Name).Item(0);

            if (xmlElem == null)
            {
                throw new ArgumentNullException("xmlElem");
            }

            if (xmlElem.Attributes == null)
            {
                throw new ArgumentNullException("Attributes");
            }
            var width = 0;
            if (xmlElem.Attributes[WidthConst] != null)
            {
                int temp = (int.TryParse(xmlElem.Attributes[WidthConst].Value,
                                         out width))
                               ? width
                               : 0;
                collapsablePanel.Width = temp;
            }
            if (xmlElem.Attributes[Collapsed] != null)
            {
                bool temp = true;
                // The panel is collapsed when parsing fails or the value parses as true, so only
                // text that parses as "False" expands it. For example, "yes" gives collapsed.
                bool tempFlag = (!bool.TryParse(xmlElem.Attributes[Collapsed].Value, out temp) || temp);
                collapsablePanel.Collapsed = tempFlag;
            }
        }

        protected void SaveSettings(List<Type> types, string fileName)	// Сохраняет настройки формы в XML-документе
        {
            // When no control of a listed type is found, the method returns without writing, and
            // any existing file is left untouched.
            var controls = GetAllControls(this, types).ToList();
            if (!controls.Any())
            {
                return;
            }
            XmlDocument xmlDocument = new XmlDocument();

            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement xmlRoot = xmlDocument.CreateElement(RootTagName);

            try
            {
                controls.ForEach(a =>
                    {
                        // The first matching branch wins. CollapsablePanel is tested ahead of
                        // Panel so that, if it derives from Panel, it still gets its collapsed
                        // flag written.
                        if (a is DataGridView)
                        {
                            var grid = a as DataGridView;
                            var list = grid.Columns.OfType<DataGridViewColumn>().Select(c => c.Width).ToList();
                            var node = CreateNode(xmlDocument, list, a.Name);
                            xmlRoot.AppendChild(node);
                        }
                        else if (a is ListViewNf)
                        {
                            var grid = a as ListViewNf;
                            var list = grid.Columns.OfType<ColumnHeader>().Select(c => c.Width).ToList();
                            var node = CreateNode(xmlDocument, list, a.Name);
                            xmlRoot.AppendChild(node);
                        }
                        else if (a is CollapsablePanel)
                        {
                            var node = CreateNode(xmlDocument, a.Width, a.Height, a.Name, ((CollapsablePanel)a).Collapsed);
                            xmlRoot.AppendChild(node);
                        }
                        else if (a is System.Windows.Forms.Panel)
                        {
                            // Plain panels also get collapsed="False" from the default parameter,
                            // and the Panel loader does not read it.
                            var node = CreateNode(xmlDocument, a.Width, a.Height, a.Name);
                            xmlRoot.AppendChild(node);
                        }
                    });
                // The root is attached only after every child is built, and any exception is shown
                // to the user through ShowError instead of being thrown. If building fails
                // partway, nothing is written.
                xmlDocument.AppendChild(xmlRoot);
                xmlDocument.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(CommonResources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        /// <summary>
        /// Recursive: each control's descendants come before its direct children. Matching uses
        /// GetType, so only exact types count and subclasses of a listed type are left out. The
        /// starting control itself is never included.
        /// </summary>
        private static IEnumerable<Control> GetAllControls(Control control, List<Type> types)
        {
            var controls = control.Controls.Cast<Control>().ToArray();
            return
                controls.SelectMany(ctrl => GetAllControls(ctrl, types))
                        .Concat(controls)
                        .Where(c => types.Contains(c.GetType()));
        }

        private static string GetName(string name, int index)
        {
            // Turns a zero-based index into a one-based name: "Column" with 0 gives "Column1".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}{1}", name, index + 1);
        }

        /// <summary>
        /// Writes one attribute per width, in column order, numbered from Column1.
        /// </summary>
        private static XmlElement CreateNode(XmlDocument xmlDocument, List<int> list, string name)
        {
            var node = xmlDocument.CreateElement(name);
            for (int i = 0; i < list.Count; i++)
            {
                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(GetName(Column, i));
                xmlAttribute.Value = list[i].ToString();
                node.Attributes.Append(xmlAttribute);
            }
            return node;
        }

        /// <summary>
        /// Only width and collapsed are written as attributes.
        /// </summary>
        private static XmlElement CreateNode(XmlDocument xmlDocument, int width, int height, string name, bool collapsed = false)
        {
            var node = xmlDocument.CreateElement(name);
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(WidthConst);
            xmlAttribute.Value = width.ToString();
            node.Attributes.Append(xmlAttribute);
            xmlAttribute = xmlDocument.CreateAttribute(Collapsed);
            xmlAttribute.Value = collapsed.ToString();
            node.Attributes.Append(xmlAttribute);
            return node;
        }
    }
}
