using System.Linq;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.CZGLib.CZG2.Protects;

namespace Arm4.View
{
    /// <summary>
    /// Построение графиков защит с графиком сопротивления, ХТ и мощностными
    /// </summary>
    internal class ProtectGraphViewModel : BaseOwner<ProtectGroupPage>
    {
        private CzgProtect2 _protect;
        private ProtectDescr _protectDescr;

        /// <summary>
        /// Защита графика
        /// </summary>
        public CzgProtect2 Protect
        {
            get { return _protect; }
            set
            {
                // Setting the same protection again does not rebuild the graph.
                if (_protect == value) return; // Ничего не меняется

                _protect = value;
                // Throws if value is null, because _protect.Index is read here.
                _protectDescr = MainViewModel.T200Static.ConfigDescription.Protects[_protect.Index];

                UpdateGraph();
            }
        }

        /// <summary>
        /// Графическая часть
        /// </summary>
        private Graph _graph;

        /// <summary>
        /// Контрол на самой форме для отображения графиков
        /// </summary>
        private Control _panelControl;

        public ProtectGraphViewModel(ProtectGroupPage owner) : base(owner) { }

        /// <summary>
        /// The graph can only be drawn once the form supplies its panel, so the build is deferred
        /// until then.
        /// </summary>
        public void SetPanel(Control panelControl)
        {
            _panelControl = panelControl;
            UpdateGraph();
        }

        /// <summary>
        /// Перестроить график
        /// </summary>
        public void UpdateGraph()
        {
            if (_protect == null || _panelControl == null) return;

            // The old graph is released before it is replaced, so one panel never holds two
            // graphs.
            DisposeGraph();

            _graph = ProtectGraphFactory2.GetProtectGraph(_protect, _panelControl, MainViewModel.T200Static);
            _graph?.ReScale();
        }

        /// <summary>
        /// Обновление графика
        /// </summary>
        public void Update()
        {
            if (_panelControl == null) return;

            var protectGraphics = _graph as ProtectGraphic2;
            if (protectGraphics != null)
            {
                // Для защит с реагирующими органами допускающих в схему замедляющие реле
                if (ProtectGraphFactory2.IsReactingBody(protectGraphics.CzgProtect))
                {
                    // Сигналы (аналоговые входы)
                    var analogInList = Owner.Signals.OfType<AnalogInputViewModel>().Where(a => !a.IsProtectVector).ToList();
                    protectGraphics.HandleAnalogueInputs(analogInList);
                }
                else
                {
                    // Векторы защиты
                    var vectors = Owner.Signals.OfType<AnalogInputViewModel>().Where(a => a.IsProtectVector).ToList();
                    protectGraphics.HandleProtectMeasures(vectors);

                    // Вычисляемые значения
                    if (_protectDescr.CalcMeasures.Any())
                    {
                        protectGraphics.HandleCalcMeasures(Owner.Signals.OfType<ProtectCalculatedValueViewModel>().ToList());
                    }
                }

                // Forces the WinForms panel to repaint with the new values.
                _panelControl.Invalidate(); // Перерисовать
            }
        }

        /// <summary>
        /// Освободить ресурсы графика
        /// </summary>
        public void DisposeGraph()
        {
            _graph?.Dispose();
            _graph = null;
        }

        public void Dispose()
        {
            _panelControl = null;
            _protect = null;
            DisposeGraph();
        }
    }
}
