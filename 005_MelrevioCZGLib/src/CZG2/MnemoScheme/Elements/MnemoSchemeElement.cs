/*
 * Provides the abstract base for every mnemo scheme element. Position, rotation, page, tag and
 * element type are stored as CZG parameters created in the constructor, and the public properties
 * read and write them through GetCzgParameterValue and SetCzgParameterValue. Size comes from a
 * virtual Bounds, which subclasses either compute or replace with their own Width and Height.
 * Painting is handed to an IMnemoSchemeElementPainter together with a state index. Clone creates a
 * new instance of the runtime type and runs the virtual LoadPropertiesFrom chain, where each
 * subclass copies its own data after calling the base.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Элемент мнемосхемы
    /// </summary>
    [Serializable]
    public abstract class MnemoSchemeElement : CZGElement<MnemoSchemeElementList>
    {
        public const int MinWidth = 5;
        public const int MinHeight = 5;
        public const int Border = 2; //Контура с рамкой
        public const int LabelFontSize = 14;

        /// <summary>
        /// Объект визуального отображения элемента.
        /// Для видимых элементов - Рисунок
        /// Для лекальных меток - ... что-нибудь.
        /// </summary>
        public object ElementVisualScheme { get; set; }

        /// <summary>
        /// X and Y are stored as floats and the int properties cast on read, so a PreciseX of 10.7
        /// reads as X 10 (truncation toward zero), while writing X stores the exact integer.
        /// </summary>
        private CZGParameter<float> PreciseX_Param { get; set; }
        public int X
        {
            get { return (int)this.GetCzgParameterValue(PreciseX_Param); }
            set { this.SetCzgParameterValue(PreciseX_Param, (float)value); }
        }

        public float PreciseX
        {
            get { return this.GetCzgParameterValue(PreciseX_Param); }
            set { this.SetCzgParameterValue(PreciseX_Param, value); }
        }

        private ICzgParameter<float> PreciseY_Param { get; set; }

        public int Y
        {
            get { return (int)this.GetCzgParameterValue(PreciseY_Param); }
            set { this.SetCzgParameterValue(PreciseY_Param, (float)value); }
        }

        public float PreciseY
        {
            get { return this.GetCzgParameterValue(PreciseY_Param); }
            set { this.SetCzgParameterValue(PreciseY_Param, value); }
        }

        public ICzgParameter<int> RotationAngle_Param { get; private set; }
        public int RotationAngle
        {
            get { return this.GetCzgParameterValue(RotationAngle_Param); }
            set { this.SetCzgParameterValue(RotationAngle_Param, value); }
        }

        /// <summary>
        /// The base returns null, so callers must allow for elements without an image.
        /// </summary>
        public virtual SchemeElementImage Image
        {
            get { return null; }
        }
        /// <summary>
        /// Ширина
        /// </summary>
        public virtual int Width
        {
            // Width and Height default to the Bounds size and discard assignments; subclasses that
            // need a settable size override them, as LabelElement and MeasureElement do.
            get { return Bounds.Width; }
            set { }
        }
        /// <summary>
        /// Высота
        /// </summary>
        public virtual int Height
        {
            get { return Bounds.Height; }
            set { }
        }
        public virtual Size Bounds
        {
            // Size.Empty is 0 by 0, so an element that overrides neither Bounds nor Width and
            // Height reports a zero size.
            get { return Size.Empty; }
        }

        /// <summary>
        /// Описание элемента.
        /// Для редактирования скорее всего.
        /// </summary>
        public virtual string Description
        {
            get { return String.Empty; }
        }
        /// <summary>
        /// Если элемент должен занимать больше места чем обычно(для SchemeElementWithImage), темрь другое значение поставить 
        /// </summary>
        public virtual bool SizeDifferFromOrdinary
        {
            get { return false; }
        }
        /// <summary>
        /// Ссылка на страницу мнемосхемы
        /// </summary>
        public ICzgParameter<MnemoSchemePage> Page_Param { get; private set; }
        public MnemoSchemePage Page
        {
            get { return this.GetCzgParameterValue(Page_Param); }
            set { this.SetCzgParameterValue(Page_Param, value); }
        }
        /// <summary>
        /// Индекс страницы мнемосхемы
        /// </summary>
        public int PageIndex
        {
            // Falls back to 0 when no page is assigned, the same value as a page whose Index is 0.
            get { return Page != null ? Page.Index : 0; }
        }

        public ICzgParameter<string> Tag_param;
        
        /// <summary>
        /// Тег, использующийся для живой мнемосхемы
        /// </summary>
        public string Tag
        {
            get { return this.GetCzgParameterValue(Tag_param); }
            set { this.SetCzgParameterValue(Tag_param, value); }
        }

        public ICzgParameter<ElementType> ElementType_param;

        /// <summary>
        /// тип элемента непосредственного состояния или общего,выставлен только для динамических и пользовательских
        /// элементов для элементов не для общей библиотеки
        /// </summary>
        public ElementType ElementType
        {
            get { return this.GetCzgParameterValue(ElementType_param); }
            set { this.SetCzgParameterValue(ElementType_param, value); }
        }

        public bool IsDynamic
        {
            // Decided by runtime type alone: switch elements and user dynamic elements count as
            // dynamic, whatever their ElementType value is.
            get { return this is SwitchElementBase || this is UserDynamicElement; }
        }

        protected MnemoSchemeElement()
        {
            // Every parameter is created here, before any subclass constructor body runs, so
            // derived constructors and property setters can rely on them.
            PreciseX_Param = this.CreateCzgParameter<float>();
            PreciseY_Param = this.CreateCzgParameter<float>();
            RotationAngle_Param = this.CreateCzgParameter(0);
            Page_Param = this.CreateCzgParameter<MnemoSchemePage>();
            Tag_param = this.CreateCzgParameter(string.Empty);
            ElementType_param = this.CreateCzgParameter(Elements.ElementType.Common);
        }
        /// <summary>
        /// Рисовать без состояния
        /// </summary>
        /// <param name="mnemoSchemeElementPainter"></param>
        public void Paint(IMnemoSchemeElementPainter mnemoSchemeElementPainter)
        {
            // State 0 serves as the stateless default.
            Paint(mnemoSchemeElementPainter, 0);
        }

        public virtual void Paint(IMnemoSchemeElementPainter mnemoSchemeElementPainter, int stateIndex)
        {
            mnemoSchemeElementPainter.Paint(this, stateIndex);
        }

        protected static string GetImagePath()
        {
            // Resolves Library\BMP next to the executing assembly's file, so image lookup depends
            // on where the library is deployed rather than on the current working directory.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Library\BMP");
        }

        public MnemoSchemeElement Clone()
        {
            // Activator.CreateInstance needs a public parameterless constructor on the concrete
            // type; for a type without one, Clone throws.
            var newelement = (MnemoSchemeElement)Activator.CreateInstance(GetType());

            // The new instance already has fresh parameters from its own constructor, so
            // LoadPropertiesFrom assigns values into them through the property setters.
            newelement.LoadPropertiesFrom(this);

            return newelement;
        }

        protected virtual void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            // Page and ElementType are not copied, so a clone keeps their defaults: no page and
            // Common.
            X = element.X;
            Y = element.Y;
            RotationAngle = element.RotationAngle;
            // These assignments take effect only where a subclass overrides the setters; the base
            // setters discard the value.
            Width = element.Width;
            Height = element.Height;
            Tag = element.Tag;
        }
    }
}
