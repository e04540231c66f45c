/*
 * A WinForms user control that shows the settings of one CZGProtect in a grid, one row per
 * setting, where a row's index equals the setting's index in UstavkaList. Assigning Protect hooks
 * the owning protect list's events and calls UpdateView, which sizes the grid, fills every row
 * through UpdateSettingView and then hides or locks rows through
 * UpdateProtectSettingsEditPermisionView. A user edit passes through CellParsing (rounding to the
 * step) and CellValidating (range check), then CellEndEdit or CellValueChanged wraps the model
 * change in a CzgCommand, run through CzgCommandsLog when one is set, and the view is refreshed
 * after it executes. A nesting counter makes the grid handlers ignore the values the control
 * writes itself during a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common.Dialogs;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
	/// <summary>
	/// Rows are never added or removed by the user; UpdateView sets RowCount from
	/// Protect.UstavkaList, so any code that maps a grid row to a setting can index UstavkaList
	/// with the row index directly.
	/// </summary>
	public class ProtectUstavkaListControl : UserControl
	{
        /// <summary>
        /// Номер колонки имени уставки.
        /// </summary>
		private const int ProtectUstavkaName_ColumnIndex = 0;

        /// <summary>
        /// Номер колонки значения уставки. 
        /// </summary>
		private const int ProtectUstavkaValue_ColumnIndex = 1;

        /// <summary>
        /// Номер колонки измеряемой величины (для уставок "срабатывание" реагирующих органов с выбором типа единицы измерения).
        /// </summary>
		private const int ProtectUstavkaMeasurand_ColumnIndex = 2;

        /// <summary>
        /// Номер колонки указания диапазона значений параметра вида "мин ... макс".
        /// </summary>
		private const int ProtectUstavkaDiapason_ColumnIndex = 3;

        /// <summary>
        /// Номер колонки минимального значения.
        /// </summary>
		private const int ProtectUstavkaMin_ColumnIndex = 4;

        /// <summary>
        /// Номер колонки максимального значения.
        /// </summary>
		private const int ProtectUstavkaMax_ColumnIndex = 5;
		
        /// <summary>
        /// Номер колонки признака указания уникального диапазона значения времени срабатывания.
        /// </summary>
		private const int ProtectUstavkaUniqDiapason_ColumnIndex = 6;

        /// <summary>
        /// Номер строки параметров уставки срабатывания защиты.
        /// </summary>
	    private const int ROUSrabRowIndex = 0;

        /// <summary>
        /// Название уставки токовой отсечки.
        /// </summary>
        private const string Ip_Dtr_SettingName = "Dtr";

        /// <summary>
        /// Название уставки минимального напряжения отсечки.
        /// </summary>
        private const string Ip_Ulin_SettingName = "Ulin";
        /// <summary>
        /// Название уставки типа коэффициента кива.
        /// </summary>
        private const string Ip_KIKZ_SettingName = "KIKZ";

        private const int Ip_NpointsSettingIndex = 6;
        private const int Ip_AllPointsCount = 9;
        /// <summary>
        /// Fallback positions for the Ulin and KIKZ settings, used only when looking them up by
        /// name in UstavkaList returns null; the rows from Ulin through KIKZ are shown or hidden
        /// together according to Dtr.
        /// </summary>
        private const int Ip_Ulin_SettingIndex = 25;
        private const int Ip_KIKZ_SettingIndex = 30;

        /// <summary>
        /// Positions of the IDMT settings. RecomputeIDMTProtectUstavkaByFormula reads the same
        /// positions through the literal indexes 0, 2, 3, 4 and 5, and CellParsing uses the formula
        /// index to force that row to 0 or 1.
        /// </summary>
        private const int IDMTx_IpuskUstavka_Index = 0;
        private const int IDMTx_NformulUstavka_Index = 1;
        private const int IDMTx_MbeginUstavka_Index = 2;
        private const int IDMTx_MendUstavka_Index = 3;
        private const int IDMTx_MstepUstavka_Index = 4;
        private const int IDMTx_NpointsUstavka_Index = 5;
        private const int IDMTx_TohlUstavka_Index = 7;
        private const int IDMTx_I1Ustavka_Index = 8;
        private const int IDMTx_T1Ustavka_Index = 9;

        /// <summary>
        /// Position of the point-count setting for the "I1" protect;
        /// RecomputeIDMTProtectUstavkaByFormula writes the computed point pairs starting two rows
        /// after it, at rows 8 and 9 for the first point.
        /// </summary>
        private const int I1_NpointsUstavkaIndex = 6;
        /// <summary>
        /// Number of measurings, 0 through 8, that the Dtr handler binds or unbinds in its loops;
        /// measuring 9 is handled separately after each loop.
        /// </summary>
        private const int I1_AllPointsCount = 9;

        #region Fields

        /// <summary>
        /// Kept in a field because UpdateSettingView forces the column hidden for non-reacting-body
        /// protects and has to restore the chosen visibility when a reacting body is shown again.
        /// </summary>
        private bool m_UniqDiapasonColumnVisible = true;
        /// <summary>
        /// Visible row count after the last UpdateView, starting at 0; VisibleUstavkaCountChanged
        /// fires only when a refresh produces a different count.
        /// </summary>
        private int m_VisibleUstavkaCount;

		private CZGProtect m_Protect;
        /// <summary>
        /// The protect list whose events this control is subscribed to. It is kept apart from
        /// Protect.Owner so the handlers can be detached from the old list when the protect moves
        /// to another list, and again in Dispose.
        /// </summary>
        private CZGProtectList m_ProtectList;

        /// <summary>
        /// Признак необходимости применения правил доступа к редактированию уставок.
        /// </summary>
        private bool m_ApplyUstavkaAccessRules;
        /// <summary>
        /// Счётчик транзакций обновления вида таблицы уставок.
        /// Нужен для корректного вложенного обновления вида таблицы уставок.
        /// </summary>
        private int m_UpdatingCounter_dtGrdVwProtectUstavka;

        private IContainer components = null;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridView dtGrdVwProtectUstavka;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewComboBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewTextBoxColumn Column12;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column11;

        #endregion

        #region Properties

		/// <summary>
		/// Setting this always runs OnProtectChanged, even when the same protect is assigned again,
		/// so assigning it is also a way to force a full refresh.
		/// </summary>
		public CZGProtect Protect
		{
			get
			{
				return m_Protect;
			}
			set
			{
				m_Protect = value;
                OnProtectChanged();
			}
		}

        /// <summary>
        /// Признак необходимости применения правил доступа к редактированию уставок.
        /// </summary>
        public bool ApplyUstavkaAccessRules
        {
            get
            {
                return m_ApplyUstavkaAccessRules;
            }
            // Changing the flag rebuilds the grid at once; with no Protect, UpdateView only clears
            // the rows.
            set
            {
                m_ApplyUstavkaAccessRules = value;
                UpdateView();
            }
        }

        #region Properties designer-visible

        /// <summary>
        /// Passes straight through to the inner grid so the designer can set the scroll bars of the
        /// hosted DataGridView.
        /// </summary>
        [Category("Layout")]
        public ScrollBars ScrollBars
        {
            get
            {
                return dtGrdVwProtectUstavka.ScrollBars;
            }
            set
            {
                dtGrdVwProtectUstavka.ScrollBars = value;
            }
        }

        [DefaultValue(true)]
		public bool UniqDiapasonColumnVisible
		{
			get
			{
				return m_UniqDiapasonColumnVisible;
			}
			// Applied to the column immediately; the next UpdateSettingView reapplies it for a
			// reacting body or hides the column for other protect types.
			set
			{
				m_UniqDiapasonColumnVisible = value;
                dtGrdVwProtectUstavka.Columns[ProtectUstavkaUniqDiapason_ColumnIndex].Visible = m_UniqDiapasonColumnVisible;
			}
		}

	    #endregion

		#endregion
        #region Constructors
		public ProtectUstavkaListControl()
		{
			InitializeComponent();
		}
        #endregion

        #region Event handlers
        /// <summary>
        /// Subscriptions are rewired only when the owning list changes by reference, so switching
        /// between protects of the same list keeps the existing handlers and never adds them twice.
        /// A null Protect detaches from the old list and leaves the grid empty.
        /// </summary>
        protected virtual void OnProtectChanged()
		{
		    var protectList = Protect != null ? Protect.Owner : null;
		    if (!ReferenceEquals(m_ProtectList, protectList))
		    {
		        if (m_ProtectList != null)
		        {
		            m_ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;
                    m_ProtectList.ProtectInputBindingChanged -= m_ProtectList_ProtectInputBindingChanged;
		        }
                m_ProtectList = protectList;
		        if (m_ProtectList != null)
		        {
                    m_ProtectList.ProtectUstavkaParametersChanged += ProtectList_ProtectUstavkaParametersChanged;
		            m_ProtectList.ProtectInputBindingChanged += m_ProtectList_ProtectInputBindingChanged;
		        }
		    }
			UpdateView();
		}

        /// <summary>
        /// Row 0 of a reacting body lists the units of input 0's binding in its combo box, so a
        /// rebind of that input needs a full refresh. The check looks at the protect that owns the
        /// changed input, whichever protect of the list it is.
        /// </summary>
        private void m_ProtectList_ProtectInputBindingChanged(object sender, CzgProtectInputEventArgs e)
        {
            var ownerProtect = e.ProtectInput.Owner.Owner;
            if (ownerProtect.ProtectType == CZGProtectType.ReactingBody &&
                e.ProtectInput.Index == 0)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Refreshes only the affected row, and only when the setting belongs to the shown protect
        /// and its row already exists, so changes to other protects of the same list are ignored.
        /// </summary>
        private void ProtectList_ProtectUstavkaParametersChanged(object sender, CzgProtectUstavkaEventArgs e)
        {
            var ustavka = e.Ustavka;
            if (ustavka.Owner != null && ustavka.Owner.Owner == Protect && ustavka.Index < dtGrdVwProtectUstavka.RowCount)
            {
                UpdateSettingView(ustavka.Index);
            }
        }
        #endregion

        #region View-related members
        #region Update 
        /// <summary>
        /// Calls nest: every Begin is paired with an End in a finally block, and IsUpdating stays
        /// true until the outermost End brings the counter back to zero.
        /// </summary>
        private void BeginUpdate_dtGrdVwProtectUstavka()
        {
            m_UpdatingCounter_dtGrdVwProtectUstavka++;
        }

        private void EndUpdate_dtGrdVwProtectUstavka()
        {
            m_UpdatingCounter_dtGrdVwProtectUstavka--;
        }

        /// <summary>
        /// CellValueChanged and CellValidating return early while this is true, so values written
        /// by the refresh code are not treated as user edits and do not create commands.
        /// </summary>
        private bool IsUpdating_dtGrdVwProtectUstavka
        {
            get 
            { 
                return m_UpdatingCounter_dtGrdVwProtectUstavka > 0;
            }
        }
        #endregion

        /// <summary>
        /// Writes one row from the model: name, value with a step-based format, the unit column,
        /// the range text, and for reacting bodies the min, max and custom-range cells. It also
        /// sets column visibility, which is shared by all rows, so the last row refreshed decides
        /// it; all rows belong to the same protect, so they agree.
        /// </summary>
        private void UpdateSettingView(int settingIndex)
		{
            if (Protect == null) return;
            // The message carries the protect's 1-based number and name; a null Protect returns
            // before this check, so no exception is thrown when nothing is shown.
            if (settingIndex < 0 || settingIndex >= Protect.UstavkaList.Count)
                throw new ArgumentOutOfRangeException("settingIndex", settingIndex,
                    string.Format(CultureInfo.CurrentCulture, Resources.ProtectUstavkaListControl_UpdateSettingView_Неверный_индекс_уставки_защиты__0___1_, Protect.Index + 1, Protect.Name));
            // Every cell write below raises CellValueChanged; holding the counter until the
            // finally block makes those events no-ops even if a write throws.
            BeginUpdate_dtGrdVwProtectUstavka();
            try
            {
                var ustavka = Protect.UstavkaList[settingIndex];
                dtGrdVwProtectUstavka[ProtectUstavkaName_ColumnIndex, settingIndex].Value = ustavka.Name;
                var format = Features.DoubleParameterFormatN4;
                if (ustavka.LZGUstavka != null && ustavka.Step != 0)
                {
                    // The number of decimals shown is taken from the step: a step of 0.01 gives
                    // Floor(Log10) = -2, so the format is "N2". Steps of 1 or more give "N0". A
                    // step of zero keeps "N4".
                    var n = (int) Math.Floor(Math.Log10(ustavka.Step));
                    if (n > 0) n = 0;
                    if (n < 0) n = -n;
                    format = "N" + n;
                }
                // The format is set on the cell style before the value, so the same format drives
                // the value cell and the range text built further down.
                var valueCell = dtGrdVwProtectUstavka[ProtectUstavkaValue_ColumnIndex, settingIndex];
                valueCell.Style.Format = format;
                valueCell.Value = ustavka.Value;
                // For measuring protects the unit column is a read-only grey text cell showing the
                // setting's own unit, its primary name when UnitType is Primary and its nominal
                // name otherwise.
                if (Protect.ProtectType == CZGProtectType.Measuring)
                {
                    // The cell is replaced only when it is not already a text cell, for example
                    // after a reacting body left a combo cell in this position; the old cell is
                    // disposed before the new one takes its place.
                    if (!(dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex] is DataGridViewTextBoxCell))
                    {
                        dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Dispose();
                        dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex] = new DataGridViewTextBoxCell();
                    }
                    dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].ReadOnly = true;
                    dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Style.BackColor = SystemColors.Control;
                    
                    if (ustavka.LZGUstavka != null)
                    {
                        if (ustavka.LZGUstavka.UnitType == ProtectUstavkaUnitType.Primary)
                        {
                            dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Value = ustavka.LZGUstavka.Unit.Name;
                        }
                        else
                        {
                            dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Value = ustavka.LZGUstavka.Unit.NominalName;
                        }
                    }
                }
                else
                {
                    if (settingIndex == ROUSrabRowIndex)
                    {
                        var srabUstavka = ((CZGReactingBody) Protect).USrabUstavka;
                        DataGridViewComboBoxCell cboxCell = dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex] as DataGridViewComboBoxCell;
                        if (cboxCell == null)
                        {
                            dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Dispose();
                            cboxCell = new DataGridViewComboBoxCell();
                            dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex] = cboxCell;
                            cboxCell.ReadOnly = false;
                            cboxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                        }
                        // The value is cleared before the items so the combo cell never holds a
                        // value missing from its item list while the list is rebuilt.
                        cboxCell.Value = null;
                        cboxCell.Items.Clear();
                        var srabUstavkaBinding = Protect.InputList[0].Binding;
                        if (srabUstavkaBinding != null)
                        {
                            cboxCell.Items.AddRange(new object[]
                            {
                                srabUstavkaBinding.MeasurandUnit.NominalName,
                                srabUstavkaBinding.MeasurandUnit.Name
                            });
                            // Item 0 is the nominal unit name and item 1 the primary one.
                            // CellValueChanged turns the chosen item back into a unit type by
                            // casting its position to ProtectUstavkaUnitType, so this order has to
                            // match that enum's numeric values.
                            cboxCell.Value = ustavka.UnitType == ProtectUstavkaUnitType.Nominal
                                ? cboxCell.Items[0]
                                : cboxCell.Items[1];
                        }
                        // The unit choice stays locked when input 0 has no binding, which also
                        // leaves the combo empty, or when the bound measurand's unit cannot be
                        // nominal.
                        cboxCell.ReadOnly = srabUstavkaBinding == null || !srabUstavkaBinding.MeasurandUnit.CanBeNominal;
                    }
                    else if(settingIndex == 1)//НЕ!!!!!!!!!!!!! ROUSrabRowIndex-ая 
                    {
                        dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Dispose();
                        dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex] = new DataGridViewTextBoxCell();
                        dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].ReadOnly = true;
                        dtGrdVwProtectUstavka[ProtectUstavkaMeasurand_ColumnIndex, settingIndex].Value = string.Empty;
                        dtGrdVwProtectUstavka[ProtectUstavkaDiapason_ColumnIndex, settingIndex].Value = string.Empty;
                    }
                }

                // Example: Min 0, Max 10 and format "N2" give "0.00 ... 10.00", with separators
                // taken from the current culture.
                if( ustavka.ValueDiapasonUsing)
                    dtGrdVwProtectUstavka[ProtectUstavkaDiapason_ColumnIndex, settingIndex].Value =
                        ustavka.Min.ToString(format, CultureInfo.CurrentCulture) + " ... " +
                        ustavka.Max.ToString(format, CultureInfo.CurrentCulture);
                else
                    dtGrdVwProtectUstavka[ProtectUstavkaDiapason_ColumnIndex, settingIndex].Value = string.Empty;
                
				// Reacting bodies show Min and Max as separate numeric columns plus the
				// custom-range flag and hide the range text; every other protect type shows only
				// the range text.
				if (Protect.ProtectType == CZGProtectType.ReactingBody)
				{
				    dtGrdVwProtectUstavka.Columns[ProtectUstavkaUniqDiapason_ColumnIndex].Visible = m_UniqDiapasonColumnVisible;
                    dtGrdVwProtectUstavka.Columns[ProtectUstavkaMin_ColumnIndex].Visible = true;
                    dtGrdVwProtectUstavka.Columns[ProtectUstavkaMax_ColumnIndex].Visible = true;
				    dtGrdVwProtectUstavka.Columns[ProtectUstavkaDiapason_ColumnIndex].Visible = false;
				    // Only row 0, the trigger setting, gets a checkbox cell; it is created once
				    // and then reused on later refreshes.
				    if (settingIndex == 0)
				    {
				        if (!(dtGrdVwProtectUstavka[ProtectUstavkaUniqDiapason_ColumnIndex, settingIndex] is DataGridViewCheckBoxCellNoCache))
                        {
                            dtGrdVwProtectUstavka[ProtectUstavkaUniqDiapason_ColumnIndex, settingIndex].Dispose();
                            dtGrdVwProtectUstavka[ProtectUstavkaUniqDiapason_ColumnIndex, settingIndex] = new DataGridViewCheckBoxCellNoCache();
                            dtGrdVwProtectUstavka[ProtectUstavkaUniqDiapason_ColumnIndex, settingIndex].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dtGrdVwProtectUstavka[ProtectUstavkaUniqDiapason_ColumnIndex, settingIndex].ReadOnly = false;
                        }
                        var srabUstavka = ((CZGReactingBody) Protect).USrabUstavka;
                        dtGrdVwProtectUstavka[ProtectUstavkaUniqDiapason_ColumnIndex, settingIndex].Value = srabUstavka.CustomRange;
                        // Literal columns 4 and 5 are the Min and Max columns. They become
                        // editable, with a white background, only while the custom-range flag is
                        // set, and return to read-only grey otherwise.
                        dtGrdVwProtectUstavka[4, settingIndex].ReadOnly = !srabUstavka.CustomRange;
                        dtGrdVwProtectUstavka[4, settingIndex].Style.BackColor = srabUstavka.CustomRange ? Color.White : SystemColors.Control;
                        dtGrdVwProtectUstavka[5, settingIndex].ReadOnly = !srabUstavka.CustomRange;
                        dtGrdVwProtectUstavka[5, settingIndex].Style.BackColor = srabUstavka.CustomRange ? Color.White : SystemColors.Control;
				    }
                    dtGrdVwProtectUstavka[ProtectUstavkaMin_ColumnIndex, settingIndex].Value = ustavka.Min;
                    dtGrdVwProtectUstavka[ProtectUstavkaMax_ColumnIndex, settingIndex].Value = ustavka.Max;
				}
				else
				{
				    dtGrdVwProtectUstavka.Columns[ProtectUstavkaUniqDiapason_ColumnIndex].Visible = false;
                    dtGrdVwProtectUstavka.Columns[ProtectUstavkaMin_ColumnIndex].Visible = false;
                    dtGrdVwProtectUstavka.Columns[ProtectUstavkaMax_ColumnIndex].Visible = false;
                    dtGrdVwProtectUstavka.Columns[ProtectUstavkaDiapason_ColumnIndex].Visible = true;
				}
            }
            finally
            {
                EndUpdate_dtGrdVwProtectUstavka();
            }
        }

        /// <summary>
        /// Пересчитывает значения уставок точек кривой для защиты с IDMT-характеристикой с учётом уставки формулы и количества точек вычислений.
        /// Защита IDMT должна иметь 2 * nPoints + 8 уставок (nPoints - количество точек вычислений).
        /// </summary>
        /// <param name="protect">Параметры защиты.</param>
        private static void RecomputeIDMTProtectUstavkaByFormula(CZGProtect protect)
        {
            // Inputs are read by position: 0 is Ipusk, 2 to 4 are Mmin, Mmax and Mstep, and 5 is
            // the point count, whose double value is truncated toward zero by the cast.
            var ustavkaList = protect.UstavkaList;
            var n = (int) ustavkaList[5].Value; 
            var Mmin = ustavkaList[2].Value;
            var Mmax = ustavkaList[3].Value;
            var Mstep = ustavkaList[4].Value;
            var Ipusk = ustavkaList[0].Value;
            // Spacing of the curve points: the gaps grow geometrically by Mstep, and difM is
            // chosen so the n-1 gaps together span Mmin to Mmax. Example: Mmin=1, Mmax=4, Mstep=2,
            // n=3 gives difM=(3*1)/3=1, so M runs 1, 2, 4.
            var difM = (Mmax - Mmin)*(Mstep - 1)/(Math.Pow(Mstep, n - 1) - 1);
            var M = Mmin;
            // M is advanced only after the current point has been written, so point 0 always uses
            // Mmin and each later point adds difM multiplied by Mstep raised to the point's
            // position.
            for (var i = 0; i < n; i++)
            {
                var M1 = M;
                var I1 = M1*Ipusk;
                // The time for multiple M is 0.14 divided by (M raised to 0.02, minus 1); for M =
                // 2 that is 0.14 / 0.01396, about 10.03.
                var kh = 0.14/(Math.Pow(M1, 0.02) - 1);
                M += difM*Math.Pow(Mstep, i);
                var temp = i*2;
                // Point i goes into two rows: the current M*Ipusk at row 8 + 2i and the time at
                // row 9 + 2i. With n = 3 the rows 8 to 13 are overwritten, which matches the 2 * n
                // + 8 settings the IDMT protect holds.
                ustavkaList[I1_NpointsUstavkaIndex + 2 + temp].Value = I1;
                ustavkaList[I1_NpointsUstavkaIndex + 3 + temp].Value = kh;
            }
        }

		/// <summary>
		/// Builds a visibility map and a read-only map with one entry per setting and then applies
		/// both to the grid. The defaults are visible and editable; the access rules and the
		/// protect-specific rules that follow change entries in order, so a later rule can
		/// overwrite an earlier one.
		/// </summary>
		private void UpdateProtectSettingsEditPermisionView()
        {
            var visibleMap = Enumerable.Repeat(true, Protect.UstavkaList.Count).ToArray();
            var readOnlyMap = Enumerable.Repeat(false, Protect.UstavkaList.Count).ToArray();

            // With access rules on, Hidden settings get hidden rows and Bind settings get a
            // read-only value cell; any other permission leaves the defaults.
            if (ApplyUstavkaAccessRules)
            {
                for (var i = 0; i < Protect.UstavkaList.Count; i++)
                {
                    var ustavka = Protect.UstavkaList[i];
                    visibleMap[i] = ustavka.EditPermission != ProtectUstavkaEditPermission.Hidden;
                    readOnlyMap[i] = ustavka.EditPermission == ProtectUstavkaEditPermission.Bind;
                }
            }

            if (Protect.ProtectType == CZGProtectType.Measuring)
            {
                if (Protect.LZGProtect.IsIDMT)
                {
                    // Визуальное отображение уставок зависит от значения уставки NPoints.
                    var npoints = (int) Protect.UstavkaList[5].Value;
                    // Example: 3 points give 8 + 6 = 14 visible rows, 0 to 13, and every row from
                    // 14 on is hidden whatever the access rules said.
                    var alllvisibleCount = 8 + npoints * 2;

                    for (var i = 0; i < Protect.UstavkaList.Count; ++i)
                        visibleMap[i] = visibleMap[i] && i < alllvisibleCount;

                    // When the formula setting at row 1 is non-zero, the point rows are computed
                    // by RecomputeIDMTProtectUstavkaByFormula, so their value cells are locked
                    // against direct edits.
                    if ((int) Protect.UstavkaList[1].Value != 0)
                    {
                        for (var i = 8; i < 8 + npoints*2; i++)
                            readOnlyMap[i] = true;
                    }
                }
                else if (Protect.LZGProtect.IsIp)
                {
                    // Names are tried first and the fixed indexes only when a name is not found;
                    // for Dtr there is no fallback, so the setting has to exist under that name.
                    var ulinIndex = (Protect.UstavkaList[Ip_Ulin_SettingName] ?? Protect.UstavkaList[Ip_Ulin_SettingIndex]).Index;
                    var kikzIndex = (Protect.UstavkaList[Ip_KIKZ_SettingName] ?? Protect.UstavkaList[Ip_KIKZ_SettingIndex]).Index;
                    var dtr = Protect.UstavkaList[Ip_Dtr_SettingName].Value;

                    // Rows from Ulin through KIKZ are shown only while Dtr is non-zero. This
                    // assignment replaces the earlier value for those rows instead of combining
                    // with it.
                    for (var i = ulinIndex; i <= kikzIndex; ++i)
                    {
                        visibleMap[i] = dtr != 0;
                    }
                }

                var protectListUstavka = Protect.Owner != null ? Protect.Owner.Owner : null;
                if (protectListUstavka != null && protectListUstavka.Versions[CZGVersionType.CZG] >= "3.8.1.0")
                {
                    if (string.CompareOrdinal(Protect.LZGProtect.Name, "I1") == 0)
                    {
                        var nPoints = (int)Protect.UstavkaList[I1_NpointsUstavkaIndex].Value;
                        // Hides rows from 6 + 2n + 1 up to 24. Example: n = 3 hides rows 13 to 24,
                        // leaving rows 7 to 12, three pairs, visible.
                        for (var lastIndex = I1_NpointsUstavkaIndex + nPoints*2 + 1; lastIndex <= 24; lastIndex++)
                        {
                            visibleMap[lastIndex] = false;
                        }
                    }

                    else if (Protect.LZGProtect.IsIp)
                    {
                        var nPoints = (int)Protect.UstavkaList[Ip_NpointsSettingIndex].Value;
                        for (var lastIndex = Ip_NpointsSettingIndex + nPoints * 2 + 1; lastIndex <= 24; lastIndex++)
                        {
                            visibleMap[lastIndex] = false;
                        }
                    }
                }
            }

            // Only the value column's read-only flag comes from the map; the other columns keep
            // the flags set by UpdateSettingView.
            for (int i = 0; i < Protect.UstavkaList.Count; i++)
            {
                dtGrdVwProtectUstavka.Rows[i].Visible = visibleMap[i];
                dtGrdVwProtectUstavka[ProtectUstavkaValue_ColumnIndex, i].ReadOnly = readOnlyMap[i];
            }
        }

        /// <summary>
        /// The permission pass runs after every row has been refreshed, because it needs all rows
        /// to exist. When Protect is null the rows are cleared but the stored visible count is left
        /// as it was and no event is raised.
        /// </summary>
        public void UpdateView()
        {
            if (Protect != null)
            {
                // Setting RowCount adds or removes rows so the grid always has exactly one row per
                // setting before the rows are filled.
                dtGrdVwProtectUstavka.RowCount = Protect.UstavkaList.Count;

                for (int i = 0; i < Protect.UstavkaList.Count; i++)
                    UpdateSettingView(i);

                UpdateProtectSettingsEditPermisionView();
                // Counts rows by their Visible flag after the permission pass, so hidden point
                // rows and hidden settings are not included.
                var visibleCount = dtGrdVwProtectUstavka.Rows.Cast<DataGridViewRow>().Count(row => row.Visible);
                if (visibleCount != m_VisibleUstavkaCount)
                {
                    m_VisibleUstavkaCount = visibleCount;
                    OnVisibleUstavkaCountChanged();
                }
            }
            else
            {
                dtGrdVwProtectUstavka.RowCount = 0;
            }
        }

        /// <summary>
        /// Reports the grid's own preferred size plus the control's border, so a host sizing this
        /// control follows the number of visible rows and the column widths.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return SizeFromClientSize(dtGrdVwProtectUstavka.PreferredSize);
        }

        #endregion

        #region EventHandling

        /// <summary>
        /// Raised after a Dtr change has rebound inputs, measurings or vectors, which are changes
        /// outside this grid that other views may need to show.
        /// </summary>
        public event EventHandler OtherProtectParamtersChanged;

        protected virtual void OnOtherProtectParamtersChanged()
        {
            if (OtherProtectParamtersChanged != null)
            {
                OtherProtectParamtersChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised by UpdateView only when the number of visible rows differs from the previous
        /// refresh.
        /// </summary>
        public event EventHandler VisibleUstavkaCountChanged;

        protected virtual void OnVisibleUstavkaCountChanged()
        {
            if (VisibleUstavkaCountChanged != null)
            {
                VisibleUstavkaCountChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Side effects of a value change apply only to measuring protects: Dtr of a protect with
        /// IsIp set rebinds its vectors, and any setting of an IDMT protect may recompute its curve
        /// points.
        /// </summary>
        private void OnProtectSettingValueChanged(CZGProtectUstavka setting)
        {
            var protect = setting.Owner.Owner;
            if (protect.ProtectType == CZGProtectType.Measuring)
            {
                var lzgProtect = protect.LZGProtect;
                if (lzgProtect.IsIp && string.CompareOrdinal(setting.Name, Ip_Dtr_SettingName) == 0)
                {
                    OnIpDtrSettingValueChanged(setting);
                }
                else if (lzgProtect.IsIDMT)
                {
                    OnIdmtSettingValueChanged(setting);
                }
            }
        }

        private void OnIpDtrSettingValueChanged(CZGProtectUstavka setting)
        {
            var protect = setting.Owner.Owner;
            var config = protect.Owner.Owner;
            var protectList = protect.Owner;
            if (setting.Value == 0)
            {
                protect.InputList[1].Binding = null;
                for (int i = 0; i < I1_AllPointsCount; i++)
                {
                    if (protect.MeasuringList[i].Binding != null)
                    {
                        var binding = protect.MeasuringList[i].Binding;
                        protect.MeasuringList[i].Binding = null;
                        // Only vectors of type Protect bound through the Auto binding type are
                        // deleted from the configuration, and only when the integrity manager does
                        // not report them as restricted; other vectors are just unbound.
                        if (protect.MeasuringList[i].BindingType == ProtectMeasuringBindingType.Auto &&
                            binding.VectorType == CZGVectorType.Protect)
                        {
                            if(!((CzgConfigIntegrityManager)config.IntegrityManager).IsVectorRestricted(binding))
                                config.VectorList.Remove(binding);                            
                        }
                    }
                }
                // Measuring 9 loses its vector only when that vector is a protect vector; the
                // check below then gives it the first vector in the configuration's list, if there
                // is one.
                if (protect.MeasuringList[9].Binding != null && protect.MeasuringList[9].Binding.VectorType == CZGVectorType.Protect)
                {
                    var binding = protect.MeasuringList[9].Binding;
                    protect.MeasuringList[9].Binding = null;
                    if(!((CzgConfigIntegrityManager)config.IntegrityManager).IsVectorRestricted(binding))
                        config.VectorList.Remove(binding);                        
                }

                if (protect.MeasuringList[9].Binding == null && config.VectorList.Count > 0)
                {
                    protect.MeasuringList[9].Binding = config.VectorList[0];
                }
            }
            else
            {
                // Input 1 is bound only when it is empty and required; it takes the first
                // configuration vector of the needed measurand type, or stays null when there is
                // none.
                if (protect.InputList[1].Binding == null && protect.InputList[1].SignalBindingNecessity == ProtectInputSignalBindingNecessity.Necessery)
                {
                    var binding= 
                        protect.ProtectType == CZGProtectType.Measuring
                        ? protect.InputList[1].LZGProtectInput.MeasurandType
                        : ProtectInputMeasurandType.Current;
                    var vectors = config.VectorList.GetVectorsOfType(binding);
                    protect.InputList[1].Binding = vectors.Count > 0 ? vectors[0] : null;
                }
                for (int i = 0; i < I1_AllPointsCount; i++)
                {
                    var measuring = protect.MeasuringList[i];
                    // Measurings that already have a binding or that take their value from a
                    // parent protect are left alone. Forbidden keeps a null binding, Auto gets a
                    // new protect vector, and any other type also ends up with null.
                    if (measuring.Binding == null && measuring.BindingType != ProtectMeasuringBindingType.ParentProtectMeasuringValue)
                    {
                        CZGVector vct = null;
                                    
                        if (measuring.BindingType == ProtectMeasuringBindingType.Forbidden)
                        {
                            vct = null;
                        }
                        else if (measuring.BindingType == ProtectMeasuringBindingType.Auto)
                        {
                            // The new vector is named from the protect and measuring names joined
                            // by a space; its sensor type is voltage when the measuring's unit has
                            // index 1 and current otherwise.
                            vct = config.VectorList.CreateProtectVector(protect.Name + @" " + measuring.Name);
                            ((CZGProtectVector)vct).SensorType = ((LzgObject)measuring.Unit).Index == 1
                                                    ? SensorInputType.Voltage
                                                    : SensorInputType.Current;
                            config.VectorList.Add(vct);
                        }
                        measuring.Binding = vct;
                        var protectVector = vct as CZGProtectVector;
                        if (protectVector != null)
                        {
                            if (config.Versions[CZGVersionType.CZG] >= "4.0.3.0") protectList.RecomputeParametersOfProtectVector(protectVector);
                        }
                    }
                }

                // Measuring 9 gets its own protect vector when it has none, or has a vector of
                // another type, and its binding type is Auto.
                if (protect.MeasuringList[9].Binding == null ||
                    protect.MeasuringList[9].Binding.VectorType != CZGVectorType.Protect)
                {
                    if (protect.MeasuringList[9].BindingType == ProtectMeasuringBindingType.Auto)
                    {
                        CZGVector vct = null;
                        vct = config.VectorList.CreateProtectVector(protect.Name + @" " + protect.MeasuringList[9].Name);
                        ((CZGProtectVector)vct).SensorType = ((LzgObject)protect.MeasuringList[9].Unit).Index == 1
                                                ? SensorInputType.Voltage
                                                : SensorInputType.Current;
                        config.VectorList.Add(vct);
                        protect.MeasuringList[9].Binding = vct;
                        if (config.Versions[CZGVersionType.CZG] >= "4.0.3.0") protectList.RecomputeParametersOfProtectVector((CZGProtectVector)vct);
                    }
                }
                config.ProtectList.ReoderProtectVectors();
            }

            if (config.Versions[CZGVersionType.CZG] >= "4.0.2.0") config.VectorList.UpdateVectorsSamples();
            OnOtherProtectParamtersChanged();
        }

        /// <summary>
        /// Only changes to settings 0 to 5, the inputs of the curve formula, can trigger a
        /// recompute, and only while setting 1 is non-zero.
        /// </summary>
        private void OnIdmtSettingValueChanged(CZGProtectUstavka setting)
        {
            var protect = setting.Owner.Owner;
            var settingIndex = setting.Index;
            if (settingIndex >= 0 && settingIndex <= 5)
            {
                var kikz = protect.UstavkaList[1].Value;
                if (kikz != 0)
                {
                    // The row-refresh handler is detached while the points are rewritten so each
                    // written point does not refresh its row; it is reattached in a finally block.
                    // The full refresh comes from the command's AfterExecute handler.
                    m_ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;
                    try
                    {
                        RecomputeIDMTProtectUstavkaByFormula(protect);
                    }
                    finally
                    {
                        m_ProtectList.ProtectUstavkaParametersChanged += ProtectList_ProtectUstavkaParametersChanged;
                    }
                }
            }

        }
        #endregion
        #region Undo-related members

        /// <summary>
        /// Optional. When it is null, ExecuteCommand runs the command directly and the change is
        /// not logged.
        /// </summary>
        public CzgCommandManager CzgCommandsLog { get;  set; }

        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            if(CzgCommandsLog!=null)
                CzgCommandsLog.Execute(czgCommand);
            else
                czgCommand.Execute();
        }
        #region ChangeProtectConstValueCommand

        /// <summary>
        /// Creates a command only when the value actually changes. Because CellParsing has already
        /// rounded the entry to the step, retyping the same number produces no command.
        /// </summary>
        private void ChangeProtectSettingValue(int ustavkaIndex, double newValue)
        {
            var protect = Protect;
            if (protect == null) return;
            var ustavka = protect.UstavkaList[ustavkaIndex];
            if (newValue == ustavka.Value) return;
            var message =
                string.Format(CultureInfo.CurrentCulture,
                              Resources.ProtectUstavkaListControl_ChangeProtectSettingValue_Изменение_значения_уставки__0__защиты,
                              ustavka.Name, protect.Name, ustavka.Value, newValue);

            // The message records setting name, protect name, old value and new value. The action
            // sets the value and then runs the protect-specific side effects, so a Dtr or IDMT
            // change is part of the same command.
            var command = new CzgCommand(message);
            command.Action = delegate
                                 {
                                     ustavka.Value = newValue;
                                     OnProtectSettingValueChanged(ustavka);
                                 };
            command.AfterExecute += delegate { UpdateView(); };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Casting a null Protect yields null, so the guard below also covers an empty control. The
        /// old unit type is read inside the action, at execution time, and passed on for the
        /// conversion.
        /// </summary>
        private void ChangeReactingBodySrabUstavkaUnitType(ProtectUstavkaUnitType newValue)
        {
            var protect = (CZGReactingBody) Protect;
            if (protect == null) return;
            var srabUstavka = protect.USrabUstavka;
            if (newValue == srabUstavka.UnitType) return;
            var message =
                string.Format(CultureInfo.CurrentCulture,
                    Resources.ProtectUstavkaListControl_ChangeReactingBodySrabUstavkaUnitType_Изменение_единицы_измерения_уставки_срабатывания_реагирующего_органа__0_,
                    protect.Name);

            var command = new CzgCommand(message);
            command.Action = delegate
            {
                var oldValue = srabUstavka.UnitType;
                srabUstavka.UnitType = newValue;
                OnReactingBodySrabUstavkaUnitTypeChanged(srabUstavka, oldValue);
            };
            command.AfterExecute += delegate { UpdateView(); };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Keeps the physical meaning of the trigger setting when its unit changes. Example: with a
        /// bound nominal of 5, switching from nominal to primary turns value 1.2 into 6 and a range
        /// of 0.5 to 2 into 2.5 to 10; switching back divides by 5.
        /// </summary>
        private static void OnReactingBodySrabUstavkaUnitTypeChanged(CZGROUSrabUstavka srabUstavka, ProtectUstavkaUnitType oldUnitType)
        {
            var protect = (CZGReactingBody)srabUstavka.Owner.Owner;
            if (protect.InputList.Count > 0)
            {
                var srabInput = protect.InputList[0];
                var srabVct = srabInput.Binding;
                if (srabVct != null)
                {
                    var nominal = srabVct.Nominal;
                    // With no input, no bound vector or a zero nominal the value and range are
                    // left unchanged, which also keeps the division from running with zero.
                    if (nominal != 0)
                    {
                        if (srabUstavka.UnitType == ProtectUstavkaUnitType.Primary && oldUnitType == ProtectUstavkaUnitType.Nominal)
                        {
                            srabUstavka.Value *= nominal;
                            srabUstavka.SetMin(srabUstavka.Min * nominal);
                            srabUstavka.SetMax(srabUstavka.Max * nominal);
                        }
                        else if (srabUstavka.UnitType == ProtectUstavkaUnitType.Nominal && oldUnitType == ProtectUstavkaUnitType.Primary)
                        {
                            srabUstavka.Value /= nominal;
                            srabUstavka.SetMin(srabUstavka.Min / nominal);
                            srabUstavka.SetMax(srabUstavka.Max / nominal);
                        }
                    }
                }
            }
        }

        #endregion

        #region ChangeReactingBodySrabUstavkaRangeCommand

        /// <summary>
        /// Nothing happens when min, max and the custom-range flag all equal the current state, so
        /// refreshes or repeated edits do not add empty commands.
        /// </summary>
        private void ChangeReactingBodySrabUstavkaRange(double min, double max, bool customRange)
        {
            var currentProtect = (CZGReactingBody) Protect;
            if (currentProtect == null) return;
            var srabUstavka = currentProtect.USrabUstavka;

            if (min == srabUstavka.Min &&
                max == srabUstavka.Max &&
                customRange == srabUstavka.CustomRange)
            {
                return;
            }

            var message =
                string.Format(CultureInfo.CurrentCulture, 
                Resources.ProtectUstavkaListControl_ChangeReactingBodySrabUstavkaRange_Изменение_диапазона_уставки_срабатывания_реагирующего_органа__0_,
                currentProtect.Name);

            var command = new CzgCommand(message);
            command.Action = delegate
                                 {
                                     // Only the parts that differ are applied. Min and max are set
                                     // before the flag changes, so the range recomputed by the
                                     // protect and the value clamping below see the new bounds.
                                     if (min != srabUstavka.Min)
                                         srabUstavka.SetMin(min);
                                     if (max != srabUstavka.Max)
                                         srabUstavka.SetMax(max);

                                     if (customRange != srabUstavka.CustomRange)
                                     {
                                         srabUstavka.CustomRange = customRange;
                                         // After the flag changes the protect recomputes the
                                         // range, and a value left outside it is forced back into
                                         // range inside the same command.
                                         currentProtect.UpdateSrabUstavkaRange();
                                         if (!srabUstavka.ValueInRange)
                                             srabUstavka.ForceValueToRange();
                                     }
                                 };
            command.AfterExecute += delegate { UpdateView(); };
            // This command also refreshes the grid after an undo, so the restored range and flag
            // appear at once.
            command.AfterUndo += delegate { UpdateView(); };
            ExecuteCommand(command);
        }
        #endregion

        #endregion
        #region UI event handlers (DataGridView)

        /// <summary>
        /// Handles only row 0 of a reacting body: the unit combo changes the unit type, and Min,
        /// Max or the flag change the range. Value-column edits are handled in CellEndEdit instead.
        /// </summary>
        private void dtGrdVwProtectUstavka_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Protect == null) return;
            if (IsUpdating_dtGrdVwProtectUstavka) return; //При обновлении не выполнять никаких действий
            // Header cells report negative indexes and carry no setting, so they are skipped.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return; //Нет настоящего изменения ячейки
            var grid = (DataGridView)sender;

            if (Protect.ProtectType == CZGProtectType.ReactingBody)
            {
                if (e.RowIndex == ROUSrabRowIndex) // ROUSrabIndex - Уставка срабатывания
                {
                    switch (e.ColumnIndex)
                    {
                        case ProtectUstavkaMeasurand_ColumnIndex:
                            var cbCell = (DataGridViewComboBoxCell) grid[e.ColumnIndex, e.RowIndex];
                            var newValue = (ProtectUstavkaUnitType) cbCell.Items.IndexOf(cbCell.Value);
                            ChangeReactingBodySrabUstavkaUnitType(newValue);
                            break;

                        case ProtectUstavkaMin_ColumnIndex:
                        case ProtectUstavkaMax_ColumnIndex:
                        case ProtectUstavkaUniqDiapason_ColumnIndex:
                            var min = (double) grid[ProtectUstavkaMin_ColumnIndex, e.RowIndex].Value;
                            var max = (double) grid[ProtectUstavkaMax_ColumnIndex, e.RowIndex].Value;
                            // All three cells are read on every change, so editing one of them
                            // sends the complete current min, max and flag to the range command.
                            var customrange = (bool) grid[ProtectUstavkaUniqDiapason_ColumnIndex, e.RowIndex].FormattedValue;
                            ChangeReactingBodySrabUstavkaRange(min, max, customrange);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Value edits become an undoable command. The cast expects the double produced by
        /// CellParsing; an unchanged value creates no command.
        /// </summary>
        private void dtGrdVwProtectUstavka_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (Protect == null) return;
            var grid = (DataGridView)sender;
            var rowIndex = e.RowIndex;
            if (e.ColumnIndex == ProtectUstavkaValue_ColumnIndex)
            {
                //Изменение значения уставки (Undoable)
                ChangeProtectSettingValue(rowIndex, (double)grid[ProtectUstavkaValue_ColumnIndex, e.RowIndex].Value);       
            }
        }

        /// <summary>
        /// For the unit cell of row 0 of a reacting body, hooks the combo's selection change so a
        /// pick is written into the cell right away, which raises CellValueChanged.
        /// </summary>
        private void dtGrdVwProtectUstavka_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {           
            var dgv = sender as DataGridView;

           // Получаем доступ к базовому DataGridViewComboBoxEditingControl       
            if (Protect.ProtectType == CZGProtectType.ReactingBody &&
                dgv.CurrentCellAddress.X == ProtectUstavkaMeasurand_ColumnIndex &&
                dgv.CurrentCellAddress.Y == ROUSrabRowIndex)
            {
                var cb = (DataGridViewComboBoxEditingControl)e.Control;

                // Добавляем обработчик события для определения активации элемента списка         
                cb.SelectedIndexChanged += cmbBxMeasurand_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// The handler stays attached to the editing control, so the current cell is checked again
        /// before the selected item is copied into it.
        /// </summary>
        void cmbBxMeasurand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Protect.ProtectType == CZGProtectType.ReactingBody &&
            dtGrdVwProtectUstavka.CurrentCellAddress.X == ProtectUstavkaMeasurand_ColumnIndex &&
            dtGrdVwProtectUstavka.CurrentCellAddress.Y == ROUSrabRowIndex)
            {
                var cb = (DataGridViewComboBoxEditingControl)sender;
                var cell = dtGrdVwProtectUstavka.CurrentCell as DataGridViewComboBoxCell;
                if (cell != null)
                    cell.Value = cell.Items[cb.SelectedIndex];
            }
        }

        /// <summary>
        /// Checks an edit before it is committed. On error the edit is cancelled, which puts back
        /// the previous cell value, and a message naming the setting and protect is shown.
        /// </summary>
        private void dtGrdVwProtectUstavka_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (IsUpdating_dtGrdVwProtectUstavka) return; //При обновлении не выполнять никаких действий
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return; //Нет настоящего изменения ячейки

            if (Protect == null) return;

            var rowIndex = e.RowIndex;
            if (rowIndex >= Protect.UstavkaList.Count) return;
            var ustavka = Protect.UstavkaList[rowIndex];

            if (e.ColumnIndex == ProtectUstavkaValue_ColumnIndex)//контроль значений уставок
            {
                string errMessage = string.Empty;
                double overallvalue;
                // The entry is rounded to the step before the range check, the same way
                // CellParsing rounds it. Example: step 0.5 turns 2.3 into 2.5, which fails against
                // a range of 0 to 2; a zero step skips rounding.
                if (DataParser.TryParseDouble(e.FormattedValue.ToString(), out overallvalue))
                {
                    var min = ustavka.Min;
                    var max = ustavka.Max;
                    //38755B Если шаг равен 0, значит этого контроля не нужно т.к. всегда ложное
                    if (ustavka.LZGUstavka != null)
                    {
                        var step = ustavka.LZGUstavka.Step;
                        if (step != 0)
                            overallvalue = Math.Round(overallvalue / step, MidpointRounding.AwayFromZero) * step; //по возможности округлить до кратности шагу
                    }
                    if (ustavka.ValueDiapasonUsing && !(overallvalue >= min && overallvalue <= max))
                    {
                        errMessage = Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_Введённое_значение_не_входит_в_указанный_диапазон__Введите_правильное_значение_;
                    }
                }
                else
                {
                    errMessage = Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_Введённое_значение_не_является_числом__Введите_правильное_значение_;
                }

                //Вывод сообщения об ошибке
                if (!string.IsNullOrEmpty(errMessage))
                {
                    dtGrdVwProtectUstavka.CancelEdit();
                    ArmMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_,
                                                     ustavka.Name,
                                                     Protect.Name,
                                                     errMessage),
                                       Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_CZG_генератор__Редактирование_уставки_, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (e.ColumnIndex == ProtectUstavkaMin_ColumnIndex || e.ColumnIndex == ProtectUstavkaMax_ColumnIndex)
            {
                var errMessage = string.Empty;
                // Only the reacting body's trigger row has editable bounds. Each bound is checked
                // against the other bound as currently stored in the setting, not against the
                // other cell's text.
                if (Protect.ProtectType == CZGProtectType.ReactingBody && e.RowIndex == ROUSrabRowIndex)
                {
                    double minOrMax;
                    if (DataParser.TryParseDouble(e.FormattedValue.ToString(), out minOrMax))
                    {
                        if (e.ColumnIndex == ProtectUstavkaMin_ColumnIndex && minOrMax > ustavka.Max)
                        {
                            errMessage = Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_Минимум_д_б__небольше_максимума__Введите_правильное_значение_;
                        }
                        else if (e.ColumnIndex == ProtectUstavkaMax_ColumnIndex && minOrMax < ustavka.Min)
                        {
                            errMessage = Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_Максимум_д_б__неменьше_минимума__Введите_правильное_значение_;
                        }
                    }
                    else
                    {
                        errMessage = Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_Введённое_значение_не_является_числом__Введите_правильное_значение_;
                    }
                    if (!string.IsNullOrEmpty(errMessage))
                    {
                        dtGrdVwProtectUstavka.CancelEdit();
                        ArmMessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating__,
                                                         ustavka.Name,
                                                         Protect.Name,
                                                         errMessage),
                                           Resources.ProtectUstavkaListControl_dtGrdVwProtectUstavka_CellValidating_CZG_генератор__Редактирование_уставки_, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Turns text into a double rounded to a step, with midpoint values rounded away from zero.
        /// The value column uses the setting's own step when it has one, Min and Max always use
        /// 0.0001, and a zero step keeps the parsed number as it is.
        /// </summary>
        private void dtGrdVwProtectUstavka_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return; //Нет настоящего изменения ячейки

            if (Protect == null) return;
            var rowIndex = e.RowIndex;
            var ustavka = Protect.UstavkaList[rowIndex];

            switch (e.ColumnIndex)
            {
                case ProtectUstavkaValue_ColumnIndex:
                case ProtectUstavkaMin_ColumnIndex:
                case ProtectUstavkaMax_ColumnIndex:
                    // Example with step 0.0001: 1.23456 becomes 1.2346. Setting ParsingApplied
                    // tells the grid to store e.Value as it is.
                    var dbl = DataParser.ParseDouble(e.Value.ToString());
                    //38755B Если шаг равен 0, значит этого контроля не нужно т.к. всегда ложное
                    //проверка на округление, т.е точность отображения параметра.
                    var step = 0.0001;
                    if (e.ColumnIndex == ProtectUstavkaValue_ColumnIndex 
                        && ustavka.LZGUstavka != null)
                    {
                        step = ustavka.LZGUstavka.Step;
                    }
                    if(step != 0)
                        dbl = Math.Round(dbl/step, MidpointRounding.AwayFromZero)*step;
                    e.Value = dbl;
                    e.ParsingApplied = true;
                    break;
            }

            if (e.ColumnIndex == ProtectUstavkaValue_ColumnIndex)
            {
                // Settings whose unit has index 12, and the IDMT formula row, behave as on/off
                // flags: any non-zero entry is stored as 1, so 3.7 becomes 1 and 0 stays 0.
                if ((ustavka.Unit != null && ustavka.Unit.Index == 12) ||
                    (Protect.LZGProtect != null && Protect.LZGProtect.IsIDMT && rowIndex == IDMTx_NformulUstavka_Index)) //проверка чекбоксная
                {
                    var value = (double)e.Value;
                    if (value != 0)
                        value = 1;
                    e.Value = value;
                    e.ParsingApplied = true;
                }
            }
        }

        /// <summary>
        /// Only the value column is drawn in bold, in every row.
        /// </summary>
        private void dtGrdVwProtectUstavka_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == ProtectUstavkaValue_ColumnIndex)
            {
                e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold); //жирный
            }
        }
        #endregion
        #region IDisposable Support

        /// <summary>
        /// Detaching from the protect list keeps it from calling into this control after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && m_ProtectList != null)
            {
                m_ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;
                m_ProtectList.ProtectInputBindingChanged -= m_ProtectList_ProtectInputBindingChanged;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Column order in AddRange fixes the index constants: name, value, unit combo, range text,
        /// min, max, and the column whose row 0 cell UpdateSettingView replaces with a checkbox.
        /// Min and max start read-only; row 0 of a reacting body unlocks them while a custom range
        /// is set.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectUstavkaListControl));
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var Column8Style = new DataGridViewCellStyle();
            var Column12Style = new DataGridViewCellStyle();
            var Column13Style = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new DataGridViewCellStyle();
            var dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.dtGrdVwProtectUstavka = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewComboBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.Column12 = new DataGridViewTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.Column11 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dtGrdVwProtectUstavka)).BeginInit();
            this.SuspendLayout();
            // 
            // dtGrdVwProtectUstavka
            // 
            resources.ApplyResources(this.dtGrdVwProtectUstavka, "dtGrdVwProtectUstavka");
            this.dtGrdVwProtectUstavka.AllowUserToAddRows = false;
            this.dtGrdVwProtectUstavka.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectUstavka.AllowUserToResizeRows = false;
            this.dtGrdVwProtectUstavka.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dtGrdVwProtectUstavka.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dtGrdVwProtectUstavka.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectUstavka.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column12,
            this.Column13,
            this.Column11});
            this.dtGrdVwProtectUstavka.MultiSelect = false;
            this.dtGrdVwProtectUstavka.Name = "dtGrdVwProtectUstavka";
            this.dtGrdVwProtectUstavka.RowHeadersVisible = false;
            this.dtGrdVwProtectUstavka.RowTemplate.Height = 18;
            this.dtGrdVwProtectUstavka.CellEndEdit += this.dtGrdVwProtectUstavka_CellEndEdit;
            this.dtGrdVwProtectUstavka.CellFormatting += this.dtGrdVwProtectUstavka_CellFormatting;
            this.dtGrdVwProtectUstavka.CellParsing += this.dtGrdVwProtectUstavka_CellParsing;
            this.dtGrdVwProtectUstavka.CellValidating += this.dtGrdVwProtectUstavka_CellValidating;
            this.dtGrdVwProtectUstavka.CellValueChanged += this.dtGrdVwProtectUstavka_CellValueChanged;
            this.dtGrdVwProtectUstavka.EditingControlShowing += this.dtGrdVwProtectUstavka_EditingControlShowing;

            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            Column8Style.Format = "N4";
            Column8Style.NullValue = null;
            this.Column8.DefaultCellStyle = Column8Style;
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            this.Column8.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column9
            // 
            this.Column9.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            // 
            // Column10
            // 
            this.Column10.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.Column10, "Column10");
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column12
            // 
            Column12Style.Format = "N4";
            this.Column12.DefaultCellStyle = Column12Style;
            resources.ApplyResources(this.Column12, "Column12");
            this.Column12.Name = "Column12";
            this.Column12.ReadOnly = true;
            this.Column12.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column13
            // 
            Column13Style.Format = "N4";
            this.Column13.DefaultCellStyle = Column13Style;
            resources.ApplyResources(this.Column13, "Column13");
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            this.Column13.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column11
            // 
            resources.ApplyResources(this.Column11, "Column11");
            this.Column11.Name = "Column11";
            this.Column11.ReadOnly = true;
            this.Column11.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.Format = "N4";
            dataGridViewCellStyle3.NullValue = null;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle4.Format = "N4";
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewCellStyle5.Format = "N4";
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ProtectUstavkaListControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dtGrdVwProtectUstavka);
            this.Name = "ProtectUstavkaListControl";
            ((ISupportInitialize)(this.dtGrdVwProtectUstavka)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
