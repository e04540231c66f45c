/*
 * Represents a logic scheme element that persists itself as an "Element" XML node and manages its
 * on-screen outline during drag and resize. Load reads the version, the names in three languages,
 * the flex flags and the scheme usage from attributes, then passes the nested "ElementSettings"
 * child to the base class. Save writes the same attributes back. Resize only changes EmulationSize
 * while the user drags. EndResize then commits that size to Size and reports both the old and the
 * new bounds as changed. PointInHeader and SelectionInElement split the element into a caption
 * strip and a body for hit testing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class RealLogicSchemeElement : LogicSchemeElement
    {
        private const string XmlAttributeName = "Name";
        private const string XmlAttributeNameEn = "NameEn";
        private const string XmlAttributeNameEs = "NameEs";
        private const string XmlTagNameElement = "Element";
        protected const string XmlAttributeElementType = "ElementType";
        private const string XmlAttributeCanUseInFlex = "CanUseInFlex";
        private const string XmlAttributeIsFlex = "IsFlex";
        private const string XmlAttributeUsageInScheme = "UsageInScheme";
        private const string XmlAttributeCzgVersion = "CZGVersion";

        public override void DrawXorShape(double scaleFactor)
        {
            DrawBorderRectangle(PenStyles.PS_DOT, scaleFactor);
        }

        // цвет взят заведомо неправильный - поэтому при перерисовке XOR-рамочки вернется старый цвет пикселей
        private void DrawBorderRectangle(PenStyles style, double scaleFactor)
        {
            // The rectangle uses the emulation location and size rather than Bounds, so the
            // outline follows a drag or resize that has not been committed yet.
            GDIMethods.DrawXORRectangle(Canvas, (int)Pen.Width, System.Drawing.Color.White, new Rectangle(GetAbsoluteEmulationLocation(), EmulationSize), style, scaleFactor);
        }

        /// <summary>
        /// Обработка изменения размеров загрузчика.
        /// </summary>
        /// <param name="dsize">изменение размеров в пикселах</param>
        public override void Resize(Size dsize)
        {
            // Example: an emulation size of 100x50 and a dsize of (10,-5) gives 110x45.
            // CorrectSize may adjust that before it is stored, and Size itself is not touched
            // until EndResize.
            Size size = Size.Add(EmulationSize, dsize);

            CorrectSize(ref size);

            EmulationSize = size;
        }

        internal override void EndResize()
        {
            // The old bounds are captured before Size changes, so the previously covered area is
            // reported through OnRegionChanged as well as the new one and both get repainted.
            List<Rectangle> oldBounds = GetAllBounds();

            Size size = EmulationSize;
            CorrectSize(ref size);
            EmulationSize = size;
            Size = EmulationSize;

            oldBounds.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        public bool CanUseInFlex { get; set; }

        public override void Load(XmlNode xmlNode)
        {
            var czgVersionStr = xmlNode.ReadAttribute(XmlAttributeCzgVersion).AsString();
            if (ConfigVersion == "0.0.0.0")
            {
                //При загрузке старого файла, ручное присваивание сработает 1 раз
                CZGVersion CZGVers;
                CZGVersion.TryParse(String.IsNullOrEmpty(czgVersionStr) ? "1.1.1.1" : czgVersionStr, out CZGVers);
                ConfigVersion = CZGVers;
            }

            Name_Param.Ru = (string)xmlNode.ReadAttribute(XmlAttributeName);
            Name_Param.En = (string)xmlNode.ReadAttribute(XmlAttributeNameEn);
            Name_Param.Es = (string)xmlNode.ReadAttribute(XmlAttributeNameEs);
            // For every element except a Frame, a missing name is filled from another language.
            // The order matters: with Ru="A" and En, Es empty, En becomes "A" first and then Es
            // copies that value from En.
            if (!(this is Frame))
            {
                if (Name_Param.En.Equals(String.Empty) && !Name_Param.Ru.Equals(String.Empty)) Name_Param.En = Name_Param.Ru;
                if (Name_Param.Ru.Equals(String.Empty) && !Name_Param.En.Equals(String.Empty)) Name_Param.Ru = Name_Param.En;
                if (Name_Param.Es.Equals(String.Empty) && !Name_Param.En.Equals(String.Empty)) Name_Param.Es = Name_Param.En;
            }

            // These optional attributes only overwrite the current values when they are present,
            // so files without them keep the defaults.
            if (xmlNode.ReadAttribute(XmlAttributeCanUseInFlex).NotNull()) CanUseInFlex = xmlNode.ReadAttribute(XmlAttributeCanUseInFlex).AsBoolean();
            if (xmlNode.ReadAttribute(XmlAttributeIsFlex).NotNull()) IsFlex = xmlNode.ReadAttribute(XmlAttributeIsFlex).AsBoolean();
            if (xmlNode.ReadAttribute(XmlAttributeUsageInScheme).NotNull()) Belonging = xmlNode.ReadAttribute(XmlAttributeUsageInScheme).AsString().ParseUsageInScheme('|');

            // The base settings live in a nested child node. When that node is absent, base.Load
            // is skipped and EmulationLocation keeps its previous value.
            XmlElement node = (XmlElement)xmlNode["ElementSettings"];
            if (node != null)
            {
                base.Load(node);
                EmulationLocation = Location;
            }
        }

        public override XElement Save(XElement parentElement)
        {
            // The node is attached to the parent before base.Save writes into it.
            var node = new XElement(XmlTagNameElement);
            parentElement.Add(node);
            base.Save(node);
            // Unlike Load, a missing En or Ru here also overwrites Es. With Ru="A" and En empty,
            // both En and Es become "A" even if Es already had a value.
            if (!(this is Frame))
            {
                if (Name_Param.En.Equals(String.Empty) && !Name_Param.Ru.Equals(String.Empty)) Name_Param.Es = Name_Param.En = Name_Param.Ru;
                if (Name_Param.Ru.Equals(String.Empty) && !Name_Param.En.Equals(String.Empty)) Name_Param.Es = Name_Param.Ru = Name_Param.En;
            }

            node.SetAttributeValue(XmlAttributeCzgVersion, ConfigVersion.ToString());
            node.SetAttributeValue(XmlAttributeName, Name_Param.Ru);
            node.SetAttributeValue(XmlAttributeNameEn, Name_Param.En);
            node.SetAttributeValue(XmlAttributeNameEs, Name_Param.Es);
            node.SetAttributeValue(XmlAttributeElementType, GetElementTypeForPersisting());
            node.SetAttributeValue(XmlAttributeCanUseInFlex, LogicPersistingHelper.Convert.ToString(CanUseInFlex));
            node.SetAttributeValue(XmlAttributeIsFlex, LogicPersistingHelper.Convert.ToString(IsFlex));
            // The usage is written as a '|'-separated string, the same separator that
            // ParseUsageInScheme splits on in Load.
            node.SetAttributeValue(XmlAttributeUsageInScheme, Belonging.ShapeUsageInScheme('|'));

            return node;
        }

        /// <summary>
        /// This value is written to the ElementType attribute. A subclass can override it to
        /// persist a different type name.
        /// </summary>
        protected virtual string GetElementTypeForPersisting()
        {
            return GetType().Name;
        }

        public override string GetXmlTagNameRoot()
        {
            return "ElementSettings";
        }

        /// <summary>
        /// The header is a strip as wide as Bounds, starting at its top, and as tall as the caption
        /// text measured with CaptionFont. An empty measurement is replaced by 16x16.
        /// </summary>
        public virtual bool PointInHeader(int x, int y)
        {
            if (Canvas == null) return false;

            SizeF sz = Canvas.MeasureString(Name, CaptionFont);
            if (sz.IsEmpty) sz = new SizeF(16, 16);
            Rectangle hdrRgn = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, (int)sz.Height);
            return hdrRgn.Contains(x, y);
        }

        public virtual bool SelectionInElement(int x1, int y1, int x2, int y2)
        {
            if (Canvas == null) return false;

            SizeF sz = Canvas.MeasureString(Name, CaptionFont);
            // The body is Bounds minus the caption strip. Both points must lie inside that
            // rectangle and inside SimpleRegion.
            Rectangle hdrRgn = new Rectangle(Bounds.Left, Bounds.Top + (int)sz.Height, Bounds.Width, Bounds.Height - (int)sz.Height);
            return (hdrRgn.Contains(x1, y1) && hdrRgn.Contains(x2, y2) && SimpleRegion.IsVisible(x1, y1) && SimpleRegion.IsVisible(x2, y2));
        }
    }
}
