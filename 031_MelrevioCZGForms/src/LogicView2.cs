/*
 * LogicView2 is the logic-scheme editor form for a CzgConfig2 configuration. It keeps the scheme's
 * elements in step with that configuration. OnRestoringCzgLogicIntegrity runs a fixed sequence of
 * sync steps, both after loading and on import. In one of those steps, frames for protection
 * groups are created, attached, renamed or removed, and each element inside a frame takes its
 * protect's group. The flexible-logic step adds or removes a single container and the flex
 * elements, depending on the configuration's UseFlexLogic flag. The property-editor event handlers
 * open LogicElementsEditor2 either embedded in a supplied window or as a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.Common;
using LogicEditor;
using LogicEditor.Graph;
using Melrevio.CzgServices;
using System.Windows.Forms.VisualStyles;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms
{
    public partial class LogicView2 : LogicViewForm
    {
        /// <summary>
        /// Hides the base property with the narrower CzgConfig2 type. Reading it yields null when
        /// the base configuration is of another type, so every sync method that reads it depends on
        /// a CzgConfig2 having been assigned.
        /// </summary>
        public new CzgConfig2 CZGConfig
        {
            // The 'as' cast gives null instead of throwing when the types do not match.
            get { return base.CZGConfig as CzgConfig2; }
            protected set { base.CZGConfig = value; }
        }

        /// <summary>
        /// Форма библиотеки гибкой логики хост-приложения документа (счётчики зарезервированных триггеров).
        /// </summary>
        private FlexLogicLibraryForm _flexLogicLibraryForm => CzgDocument?.HostApplication?.FlexLogicLibraryForm;

        /// <summary>
        /// Выходы элемента матрицы плавающих выходных реле уже связаны с объектами конфигурации (привязка выполняется один раз).
        /// </summary>
        private bool IsFlexMatrixOutputsConnectedWithCzg { get; set; }

        /// <summary>
        /// Read on each access, so changes to the logging parameter take effect without a restart.
        /// </summary>
        private static bool IsLogging
        {
            get
            {
                bool isLogging;
                // Any parameter text that Boolean.TryParse rejects, for example "yes", counts as
                // false rather than raising an error.
                if (!Boolean.TryParse(ResourceHelper.GetParameter(CommonParamType.IsLogging).ToString(), out isLogging))
                    isLogging = false;
                return isLogging;
            }
        }
        #region Именованные ссылки на часто используемые функ. блоки
        /// <summary>
        /// Passes straight through to the current configuration, so it reflects whichever
        /// CzgConfig2 is assigned at the time of the call.
        /// </summary>
        public virtual CzgFunctionalBlockList FunctionalBlocks { get { return CZGConfig.FunctionalBlocks; } }
        #endregion

        #region Fields (1)
        /// <summary>
        /// Diagonal slot counter for new protection-group frames; slot n sits at (n*10, n*10). It
        /// is kept between calls, so later frames continue from the last slot used rather than from
        /// zero.
        /// </summary>
        private int protectLogicBlockIndex = 0;

        /// <summary>
        /// Ресурсы формы.
        /// </summary>
        private ComponentResourceManager _resources = new ComponentResourceManager(typeof(Properties.Resources));
        //Состоит из битовых масок
        private Dictionary<Unit, byte> logicUnitBits = new Dictionary<Unit, byte>
            {
                {Unit.LogicUnit, 0x01},
                {Unit.MathUnit1, 0x02},
                {Unit.MathUnit2, 0x04},
                {Unit.LogFunctionalUnit, 0x08}
            };

        private IContainer components = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Both constructors run this one, so the designer components and both editor event
        /// subscriptions exist before any configuration is assigned.
        /// </summary>
        public LogicView2()
            : base()
        {
            this.InitializeComponent();
            this.EditUserElementSettingsHandler += LogicView2_EditUserElementSettingsHandler;
            this.OpenFuncBlockPropsWindowsHandler += OnOpenFuncBlockPropsWindowsHandler;
        }

        /// <summary>
        /// The configuration is set only after the parameterless constructor has finished its
        /// initialisation.
        /// </summary>
        public LogicView2(CzgConfig2 cfg)
            : this()
        {
            CZGConfig = cfg;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Embeds a property editor for the single element carried by the event into the window the
        /// event supplies. The editor is initialised with the configuration rather than the
        /// document.
        /// </summary>
        private void OnOpenFuncBlockPropsWindowsHandler(Object sender,
            OpenFuncBlockPropsWindowsEventArgs openFuncBlockPropsWindowsEventArgs)
        {
            var funcBlockElementEditor = new LogicElementsEditor2();
            funcBlockElementEditor.DynamicElements = new[] { openFuncBlockPropsWindowsEventArgs.Element };
            funcBlockElementEditor.Initialize(CZGConfig);
            // WinForms refuses to add a top-level form to another control's Controls collection,
            // so TopLevel has to be cleared before the Add that follows.
            funcBlockElementEditor.TopLevel = false;
            openFuncBlockPropsWindowsEventArgs.ContentWindow.Controls.Add(funcBlockElementEditor);
            funcBlockElementEditor.FormBorderStyle = FormBorderStyle.None;
            funcBlockElementEditor.Dock = DockStyle.Fill;
            funcBlockElementEditor.Show();
        }

        /// <summary>
        /// Opens a modal editor for the user element's dynamic elements. Title and tab text both
        /// use CurrentElement's name, and the editor is initialised with the document rather than
        /// the configuration.
        /// </summary>
        private void LogicView2_EditUserElementSettingsHandler(object sender, EditUserElementSettingsEventArgs e)
        {
            var elementEditor = new LogicElementsEditor2
            {
                DynamicElements = e.Elements
            };
            elementEditor.Initialize(this.CzgDocument);
            elementEditor.Text = String.Format(Properties.Resources.LogicView2_LogicView2_EditUserElementSettingsHandler_Уставки_пользовательского_элемента__0_,
                                               CurrentElement.Name);
            elementEditor.TabText = String.Format(Properties.Resources.LogicView2_LogicView2_EditUserElementSettingsHandler_Уставки_пользовательского_элемента__0_
                                                  , CurrentElement.Name);
            elementEditor.ShowDialog();
        }

        /// <summary>
        /// Синхронизирует значение переменных LogicView2 c CZGConfig
        /// </summary>
        protected override void OnRestoringCzgLogicIntegrity(bool afterLoading = false)
        {
            ////////Functional Blocks
            SyncProtects();
            //Синхронизация с PrcList обязана идти после синхронизации защит, потому что
            //и защиты, и Prc создают свои элементы в одной последовательности
            SyncPrcList(false);
            // Matrix outputs are synced before measuring-organ outputs, which according to the
            // comment further down rely on them.
            SyncMatrixOutputs();
            SyncProtectsInputOutput();
            // Passes the afterLoading flag through so that the IMO step can act differently for a
            // freshly loaded document.
            SyncImos(afterLoading, true);
            DisableConnectionWithServiceSignalMatrixInputs();
            //Обязательно после IMO
            SyncLogicElements();
            //после синхронизиации матричных выходов
            SyncMeasuringOrgansOutputs();
            SyncKeyboardEvents();
            SyncServiceSignals();
            SyncMnemoSwitchesControlElement();
            SyncResourceOfSwitchesElement();
            SyncVirtualBufferReadyBits();
            SyncAccessMatrixOutputs();
            SyncCalculationResultBuffer(afterLoading);
            SyncSmvInputPropertiesBuffer(afterLoading);
            SyncCpuSvInputPropertiesBuffer();
            SyncDspStatesBuffer();
            SyncSsfStatesBuffer();
            // Runs with false, so the flex step skips its own bounds recomputation inside this
            // sequence.
            SyncFlexLogic(false);
            SyncFlexLogicElements();
            SyncProtectGroupFrames();
            SyncSettingGroupsBuffer();
            SyncUpaskBuffer(true);
            SyncFirstLineInterfaceBuffer(false, false, false);
            SyncSecondLineInterfaceBuffer(false, false, true);
            // A freshly loaded document initialises its switching-device buffer from scratch; any
            // other restore syncs the existing buffer.
            if (afterLoading)
                InitSwitchDevicesBuffer();
            else
                SyncSwitchingDevicesBuffer();
            SyncEckBufferReadyBits();
            SyncLcdEckBufferReadyBits();
            SyncSignalsRasOmp();
            SyncSettlementCycleBuffer(afterLoading);
            SyncValidityDetectorStateBuffer(afterLoading);
            SyncBlockStateDiagBuffer();
            SyncBlockExtStateBuffer(true);
        }

        /// <summary>
        /// Opens a subscheme as another LogicView2 that shares this view's configuration, document
        /// and command manager, so edits go through the same command history. The tab title uses
        /// the current element's name, or an empty name when there is no current element.
        /// </summary>
        protected override LogicSchemeEditor CreateElementSubschemeEditor()
        {
            return new LogicView2(CZGConfig)
                       {
                           CzgDocument = this.CzgDocument,
                           CommandManager = CommandManager,
                           TabText = String.Format(Properties.Resources.LogicSchemeEditor_Схема, CurrentElement?.Name)
                       };
        }

        /// <summary>
        /// Добавляет или удаляет лог. элементы для защит, привязанных к группам защит до версии 4.3.0.0
        /// Не влияет на привязанные к защите элементы
        /// </summary>
        private void SyncProtectGroupFrames()
        {
            if (CZGConfig == null || CZGConfig.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.3.0.0") return;
            // The Esp, Feeder and Photos host types have no protection-group frames, so the method
            // returns for them.
            if (this.HostApplicationType == HostApplicationType.Esp || this.HostApplicationType == HostApplicationType.Feeder || this.HostApplicationType == HostApplicationType.Photos) return;
            // A snapshot taken before frames are added or removed. Frames created further down are
            // not in this list.
            var protectLogicBlocks = this.Elements.OfType<ProtectLogicBlock>().ToList();
            var allLogicElements = GetAllElementsOfType<LogicalElement>().Where(x => x.CzgLogicalElement != null || x is UserLogicalElement).ToList();
            // Frames that store only a group index and have no group object yet; they are resolved
            // by that index.
            var logicElementsWithOldProtectGroups = protectLogicBlocks.Where(x => x.LinkedProtectGroupIdx >= 0 && x.LinkedProtectGroup == null);

            logicElementsWithOldProtectGroups.Each(x =>
                                                        {
                                                            // An index past the end of the group list leaves the
                                                            // frame unlinked, so the bounds-based matching below
                                                            // handles it.
                                                            if (CZGConfig.ProtectGroupList.Count > x.LinkedProtectGroupIdx)
                                                                x.LinkedProtectGroup = this.CZGConfig.ProtectGroupList[x.LinkedProtectGroupIdx];
                                                        });
            var unAttachedParotecFrames = protectLogicBlocks.Where(x => x.LinkedProtectGroup == null).ToList();

            foreach (var unAttachedProtectFrame in unAttachedParotecFrames)
            {
                // Only elements whose whole rectangle lies inside the frame count. An element that
                // sticks out of the frame by any amount is ignored.
                var attachedElements = allLogicElements.Where(x => (x.CzgLogicalElement != null || x is FunctionalBlockElement) && unAttachedProtectFrame.Bounds.Contains(x.Bounds)).ToList();
                if (attachedElements.Count > 0)
                {
                    var protGroup = attachedElements.Select(x => x.LinkedProtectGroup).FirstOrDefault();
                    // The frame is attached only if all enclosed elements share the first
                    // element's non-null group. A mix of groups, or a first element with no group,
                    // leaves the frame unattached.
                    if (protGroup != null && attachedElements.All(x => x.LinkedProtectGroup == protGroup))
                    {
                        unAttachedProtectFrame.LinkedProtectGroup = protGroup;
                        unAttachedProtectFrame.Pen = (Pen)Pens.DarkBlue.Clone();
                        unAttachedProtectFrame.Name = protGroup.Name;
                        LogInfo(string.Format(Resources.ChangeProtectGroupMessage, protGroup.Name));
                    }
                }
            }
            var protectsGroupsWithCreatedFrames = protectLogicBlocks.Where(x => x.LinkedProtectGroup != null).Select(x => x.LinkedProtectGroup);
            // Groups that no attached frame points to yet. A new frame is built for each one.
            var unAddedProtectsGroups = CZGConfig.ProtectGroupList.Where(x => x.NotIn(protectsGroupsWithCreatedFrames));
            var createdProtectGroupFrames = unAddedProtectsGroups.Select(x =>
                                                                         {
                                                                             // Skips over occupied diagonal slots. For example,
                                                                             // if the counter is 0 and a frame already sits at
                                                                             // (0,0), the counter moves to 1 and the new frame
                                                                             // goes to (10,10); afterwards the counter is 2.
                                                                             while (protectLogicBlocks.Any(element =>
                                                                                element.Location.X == this.protectLogicBlockIndex * 10 &&
                                                                                element.Location.Y == this.protectLogicBlockIndex * 10))
                                                                                 this.protectLogicBlockIndex++;
                                                                             var newBlock = new ProtectLogicBlock
                                                                                {
                                                                                    Name = x.Name,
                                                                                    Location = new Point(this.protectLogicBlockIndex * 10, this.protectLogicBlockIndex * 10),
                                                                                    EmulationLocation = new Point(this.protectLogicBlockIndex * 10, this.protectLogicBlockIndex * 10),
                                                                                    Size = new Size(70, 50),
                                                                                    EmulationSize = new Size(70, 50),
                                                                                    LinkedProtectGroup = x,
                                                                                    Pen = (Pen)Pens.DarkBlue.Clone()
                                                                                };
                                                                             // The counter advances after every frame it places,
                                                                             // so frames created in one pass never share a
                                                                             // position.
                                                                             this.protectLogicBlockIndex++;
                                                                             return newBlock;
                                                                         });
            // The Select above is lazy. The slot search and the counter changes happen only here,
            // during enumeration, one group at a time.
            createdProtectGroupFrames.Each(x =>
                                                {
                                                    this.Elements.Add(x);
                                                    LogInfo(string.Format(Resources.AddedNewProterctGroupFrameMessage, x.Name));
                                                });
            var attachedParotecFrames = protectLogicBlocks.Where(x => x.LinkedProtectGroup != null);
            // Frames still linked to a group that has been removed from the configuration are
            // deleted.
            var unAttachedProtectGroupFrames = attachedParotecFrames.Where(x => x.LinkedProtectGroup.NotIn(this.CZGConfig.ProtectGroupList)).ToList();
            if (unAttachedProtectGroupFrames.Any())
            {
                this.DeleteElementsRange(unAttachedProtectGroupFrames, true);
                unAttachedProtectGroupFrames.Each(x => LogInfo(string.Format(Resources.DeletedProtectGroupFrameMessage, x.Name)));
            }
            foreach (var attachedPrtGroup in attachedParotecFrames)
            {
                // Frame captions follow any renaming of their groups.
                attachedPrtGroup.Name = attachedPrtGroup.LinkedProtectGroup.Name;
            }
            SyncElementsProtectGroup(allLogicElements);
        }

        /// <summary>
        /// Runs under the same version and host-type conditions as the frame sync. Each element
        /// takes the group of the protect that GetProtectByElement returns for it. When there is no
        /// protect, or the protect has no group, any group the element had is cleared.
        /// </summary>
        private void SyncElementsProtectGroup(IEnumerable<LogicalElement> logicElements)
        {
            if (CZGConfig == null || CZGConfig.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.3.0.0") return;
            if (this.HostApplicationType == HostApplicationType.Esp || this.HostApplicationType == HostApplicationType.Feeder || this.HostApplicationType == HostApplicationType.Photos) return;
            foreach (var logicElement in logicElements)
            {
                var protectByElement = GetProtectByElement(logicElement);
                var linkedProtectGroup = protectByElement.Maybe(x => x.LinkedProtectGroup, null);
                // A user element passes the group down to its dynamic elements; any other element
                // is updated itself.
                IList<LogicSchemeElement> targetElements = (logicElement as UserLogicalElement)?.GetDynamicElements()
                                                           ?? new List<LogicSchemeElement> { logicElement };
                foreach (var targetElement in targetElements.Cast<LogicalElement>())
                {
                    if (targetElement == null)
                        continue;
                    if (linkedProtectGroup == null && targetElement.LinkedProtectGroup != null)
                    {
                        LogInfo(string.Format(Resources.DeletedElementProtectGroupMessage, targetElement.LinkedProtectGroup.Name, targetElement.Name));
                        targetElement.LinkedProtectGroup = null;
                    }
                    else if (linkedProtectGroup != null && targetElement.LinkedProtectGroup != linkedProtectGroup)
                    {
                        // The log entry records the previous group, or the resource string for no
                        // group when there was none.
                        var oldProtGroup = targetElement.LinkedProtectGroup == null ? Resources.ProtectionGroupNoneString : targetElement.LinkedProtectGroup.Name;
                        targetElement.LinkedProtectGroup = linkedProtectGroup;
                        LogInfo(string.Format(Resources.UpdatedElementProtectGroupMessage, targetElement.Name, oldProtGroup, targetElement.LinkedProtectGroup.Name));
                    }
                }
            }
        }
        /// <summary>
        /// Полная семнхронизация с Czg Документом
        /// </summary>
        protected override void OnImportingElementsFromCzg()
        {
            // An import runs the same full restore as loading, except that afterLoading is false.
            OnRestoringCzgLogicIntegrity(false);
        }

        /// <summary>
        /// Keeps exactly one flexible-logic container while the configuration's UseFlexLogic flag
        /// is on, and removes the container and every flex element when it is off. The call
        /// sequence during a restore passes false to postpone bounds recomputation.
        /// </summary>
        public void SyncFlexLogic(bool updateBounds = true)
        {
            // Only the first container is considered; any others are left untouched.
            var container = Elements.OfType<FlexLogicContainer>().FirstOrDefault();
            if (container == null && CZGConfig.UseFlexLogic)
            {
                container = new FlexLogicContainer();
                //находим область, занятую элементами логики
                var logicRect = this.LogicScheme.GetBoundsUsedByElements();
                // Places the container 20 units from the left and 20 below the area the elements
                // already use. For example, if that area ends at Bottom 400, Top becomes 420, and
                // the width is the form's width minus 20.
                container.Left = 20;
                container.Top = logicRect.Bottom + 20;
                container.Width = this.Width - 20;
                this.AddElement(container, true);
            }
            if (container != null)
            {
                // Runs for a container that already existed as well, so its default name follows
                // the current locale.
                container.SetDefaultNameForLocale();
                if (!CZGConfig.UseFlexLogic)
                    this.DeleteElement(container);
            }
            SyncFlexImos(updateBounds);
            SyncFlexMatrixOutputs();

            // When the flag is off, every element marked IsFlex is removed, not just the
            // container.
            if (!CZGConfig.UseFlexLogic)
                DeleteElementsRange(Elements.Where(elem => elem.IsFlex), updateBounds);
            // The library form is reached through the document and its host with null checks, so
            // the trigger counts are updated only when that form exists.
            if (_flexLogicLibraryForm != null)
                _flexLogicLibraryForm.UpdateView(GetFlexRTriggersCount(), GetFlexFTriggersCount());

            if (updateBounds)
                this.RecomputeBoundsUsedByLogicSchemeElements();
        }

        #endregion Methods
    }
}
