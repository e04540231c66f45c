using System.Drawing;
using System.Linq;
using IEC61850TreeModel.Classes;
using IEC61850TreeModel.Classes.IEC61850Project;
using static IEC61850.CidEnums;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Строка таблицы сигналов редактора SCLPrivateSignalsEditor: атрибут модели IEC 61850 и его привязка
    /// (LinkPrivate из SignalsList редактора) к сигналу конфигурации.
    /// </summary>
    public class SignalViewModel
    {
        /// <summary>
        /// Вид строки; номер вида - номер картинки строки в списке картинок редактора.
        /// </summary>
        public enum SignalType
        {
            Unlinked,
            Linked,
            Configuring,
            Disabled
        }

        private readonly SCLPrivateSignalsEditor _editor;

        public SignalViewModel(Attribute61850 attribute, SCLPrivateSignalsEditor editor)
        {
            Attribute = attribute;
            _editor = editor;
        }

        public Attribute61850 Attribute { get; }

        public int Num { get; set; }

        public LinkPrivate LinkPrivate => _editor.SignalsList.FirstOrDefault(x => x.Attribute == Attribute);

        public SignalType Type =>
            Attribute.IsConfiguring ? SignalType.Configuring
            : !Attribute.CanLink ? SignalType.Disabled
            : LinkPrivate != null ? SignalType.Linked
            : SignalType.Unlinked;

        /// <summary>
        /// К атрибуту можно привязать сигнал (или снять привязку).
        /// </summary>
        public bool CanLinkSignal => Type == SignalType.Linked || Type == SignalType.Unlinked;

        /// <summary>
        /// Атрибут не состояния (не ST, например измерение MX): медленная логика и входы GOOSE к нему не привязываются.
        /// </summary>
        public bool NotSupportedSlowLogicOrGooseIn => Attribute.Fc != FCEnum.ST;

        public string SignalPath => Attribute.Path;

        public string BtnLinkCaption => CanLinkSignal ? "..." : string.Empty;

        public string BtnUnLinkCaption => Type == SignalType.Linked ? "X" : string.Empty;

        public Image Img
        {
            get
            {
                var images = _editor.Images;
                return (int)Type < images.Count ? images[(int)Type] : null;
            }
        }

        /// <summary>
        /// Тип данных привязанного сигнала; у непривязанного атрибута - первый допустимый тип.
        /// </summary>
        public AttrType AttrType
        {
            get
            {
                if (LinkPrivate is Signal signal) return signal.AttrType;
                return SignalsTypes.GetAttrTypes(Attribute).FirstOrDefault();
            }
            set
            {
                if (!(LinkPrivate is Signal signal) || signal.AttrType == value) return;
                signal.AttrType = value;
                signal.RecalcParams();
                _editor.OnSnapshot?.Invoke();
            }
        }

        /// <summary>
        /// Привязанный сигнал (для настраиваемого атрибута - его значение); пустая строка, если сигнала нет.
        /// </summary>
        public object SelectedSignal
        {
            get
            {
                if (Type == SignalType.Configuring)
                    return Attribute.PropValueParam?.GetValue?.Invoke() ?? string.Empty;
                return LinkPrivate?.ObjectValue ?? string.Empty;
            }
            set
            {
                if (Type != SignalType.Configuring || Attribute.PropValueParam?.SetValue == null) return;
                if (Equals(Attribute.PropValueParam.GetValue?.Invoke(), value)) return;
                if (Attribute.PropValueParam.SetValue(value))
                    _editor.OnSnapshot?.Invoke();
            }
        }
    }
}
