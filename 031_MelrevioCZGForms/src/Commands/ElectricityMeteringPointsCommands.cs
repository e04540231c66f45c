/*
 * Turns edits to electricity metering points, their day categories, calendar days and tariff zones
 * into commands. Each factory method checks its arguments at once, then passes CreateCommand a
 * description text and a lambda that captures the arguments and holds the change. The factory
 * method itself never runs the change. Adding and removing points go through the CzgConfig given
 * to the constructor. The other edits act on the objects passed in, or on their own owners and
 * lists. Descriptions that embed a name read that name when the command is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Calendar;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Category;
using Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Commands
{
    public class ElectricityMeteringPointsCommands : CzgCommandSuiteBase
    {
        #region Ctor

        /// <summary>
        /// Stores the configuration whose ElectricityMeteringPointList the add and remove commands
        /// use. Those lambdas read CzgConfig when they run, not when they are created.
        /// </summary>
        public ElectricityMeteringPointsCommands(CzgConfig2 config)
            : base()
        {
            CzgConfig = config;
        }

        #endregion

		#region EmpList/Emp

        /// <summary>
        /// command for adding new emp
        /// </summary>
        public ICzgCommand AddNewElectricityMeteringPoint_CreateCommand()
        {
            // AddNew is called with the fixed argument 1, passed as is.
            return
                CreateCommand(
                    Resources.EM_AddNewEmp,
                    () => CzgConfig.ElectricityMeteringPointList.AddNew(1)
                    );
        }

        /// <summary>
        /// command for removing emp
        /// </summary>
        public ICzgCommand Remove_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint)
        {
            // The null check runs while the command is being built, so a missing point fails here
            // instead of inside the command's action.
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");

            return
                CreateCommand(
                    Resources.EM_RemoveEmp,
                    () => CzgConfig.ElectricityMeteringPointList.RemoveElectricityMeteringPoint(electricityMeteringPoint)
                    );
        }
		
        /// <summary>
        /// command for changing name point
        /// </summary>
        public ICzgCommand ChangePointName_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint, String newName)
        {
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");

            // newName is not checked, and whatever is given goes to the Name setter when the
            // command runs.
            return
                CreateCommand(
                    Resources.EM_Rename,
                    () => electricityMeteringPoint.Name = newName
                    );
        }

        /// <summary>
        /// command for changing integration time
        /// </summary>
        public ICzgCommand ChangeIntergrationTime_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint, int newValue)
        {
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");

            return
                CreateCommand(
                Resources.EM_IntegrationTimeChanged,
                () => electricityMeteringPoint.IntegrationTime = newValue
                );
        }

        /// <summary>
        /// command for changing counter
        /// </summary>
        public ICzgCommand ChangeCounter_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint, CzgProtect2 newValue)
        {
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");

            // Any CzgProtect2 reference given, null included, is assigned to Protect as is.
            return
                CreateCommand(
                Resources.EM_CounterChanged,
                () => electricityMeteringPoint.Protect = newValue
                );
        }

        /// <summary>
        /// command for changing tariff accounting
        /// </summary>
        public ICzgCommand ChangeTariffAccounting_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint, Boolean newValue)
        {
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");

            return
                CreateCommand(
                Resources.EM_TariffAccountingChanged,
                () => electricityMeteringPoint.TariffAccounting = newValue
                );
        }

        /// <summary>
        /// command for setting copy settings
        /// </summary>
        public ICzgCommand ElectricityMeteringPointCopySettings_CreateCommand(IEnumerable<ElectricityMeteringPoint> copyList, ElectricityMeteringPoint emp)
        {
            if (copyList == null) throw new ArgumentNullException("copyList");
            if (emp == null) throw new ArgumentNullException("emp");

            // The description takes emp.Name at creation time, so renaming the point later leaves
            // the text unchanged. The action calls CopySettingsOfEMP on emp.Owner, the source
            // point's own owner, rather than on CzgConfig.
            return 
                CreateCommand(
                String.Format(Resources.EM_SettingsCopyFrom, emp.Name),
                () => emp.Owner.CopySettingsOfEMP(copyList, emp)
                );
        }

        /// <summary>
        /// command for settings import
        /// </summary>
        public ICzgCommand ElectricityMeteringPointImportSettings_CreateCommand(List<ElectricityMeteringPoint> toChangeSettingsEmp, XmlDocument xmlDoc)
        {
            if (toChangeSettingsEmp == null) throw new ArgumentNullException("toChangeSettingsEmp");
            if (xmlDoc == null) throw new ArgumentNullException("xmlDoc");

            // Each from Syrotec.AltFXtension calls ImportSettings on every point in the list with
            // the same XmlDocument. The list and the document are captured by reference, so
            // changes made to them before the command runs are seen when it runs.
            return 
                CreateCommand(
                Resources.EM_ImportSettings,
                () => toChangeSettingsEmp.Each(emp => emp.ImportSettings(xmlDoc))
                );
        }

        #endregion

        #region DayCategories

        #region Category

        /// <summary>
        /// command for adding new category
        /// </summary>
        public ICzgCommand AddNewCategory_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint)
        {
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");

            // The point's name goes into the description at creation. AddCategory is called on
            // that point's own CategoryList, not on anything in CzgConfig.
            return
                CreateCommand(
                    String.Format(Resources.EM_AddNewCategoryFrom, electricityMeteringPoint.Name),
                    () => electricityMeteringPoint.CategoryList.AddCategory()
                    );
        }

        /// <summary>
        /// command for removing category
        /// </summary>
        public ICzgCommand RemoveCategory_CreateCommand(ElectricityMeteringPoint electricityMeteringPoint, DayCategory category)
        {
            if (electricityMeteringPoint == null) throw new ArgumentNullException("electricityMeteringPoint");
            if (category == null) throw new ArgumentNullException("category");

            // category.Name is read for the description now, so the text still names the category
            // after it has been removed.
            return
                CreateCommand(
                String.Format(Resources.EM_CategoryRemoved, category.Name),
                () => electricityMeteringPoint.CategoryList.RemoveCategory(category)
                );
        }

        /// <summary>
        /// command for changing category name
        /// </summary>
        public ICzgCommand CategoryChangeName_CreateCommand(DayCategory category, String newName)
        {
            if (category == null) throw new ArgumentNullException("category");

            return
                CreateCommand(
                    Resources.EM_CategoryRename,
                    () => category.Name = newName
                    );
        }

		#endregion

        #region Days

        /// <summary>
        /// command for appling category for days
        /// </summary>
        public ICzgCommand ApplyCategoryToDays_CreateCommand(ElectricityMeteringPoint emp, DateTime date, List<DayOfWeek> days, DayCategory category, Boolean fromMonth)
        {
            // One check covers both the point and its calendar, and either being null is reported
            // as the "emp" argument.
            if (emp == null || emp.EmpCalendar == null) throw new ArgumentNullException("emp");

            // The candidate days are fetched now, while the command is being built. If fromMonth
            // is true, GetMonthDays(date) is used; if it is false, GetYearDays(date) is used.
            var changedDays = fromMonth ? emp.EmpCalendar.GetMonthDays(date) : emp.EmpCalendar.GetYearDays(date);

            // When the command runs, only the fetched days whose weekday is in days get the
            // category. For example, with fromMonth true and days holding Saturday and Sunday,
            // every Saturday and Sunday among that month's days is set. ToList materializes the
            // filter before ForEach assigns.
            return 
                CreateCommand(
                Resources.EM_ApplyCategoryFromDays,
                () => changedDays.Where(de => days.Contains(de.Date.DayOfWeek)).ToList().ForEach(x => x.Category = category)
                );
        }

        /// <summary>
        /// command for changing categorys of selected days
        /// </summary>
        public ICzgCommand ChangeCategoryOfSelectedDays_CreateCommand(IEnumerable<DayExt> Days,DayCategory category)
        {
            // Only category is checked. Days is enumerated when the command runs, so a lazy
            // sequence is evaluated at that moment.
            if (category == null) throw new ArgumentNullException("category");

            return
                CreateCommand(
                    String.Format(Resources.EM_ApplyCategoryFromSelectedDays,category.Name),
                    () => Days.Each(day => day.Category = category)
                    );
        }
		#endregion

        #region TariffZones

        /// <summary>
        /// command for adding new tarif zone
        /// </summary>
        public ICzgCommand AddNewTariffZone_CreateCommand(DayCategory category, TariffZone tariffZone)
        {
            if (category == null) throw new ArgumentNullException("category");
            if (tariffZone == null) throw new ArgumentNullException("tariffZone");

            // The given zone object itself is handed to AddTariffZone on the category's
            // TariffZones.
            return
                CreateCommand(
                    String.Format(Properties.Resources.EM_AddTzFromCategory,category.Name),
                    () => category.TariffZones.AddTariffZone(tariffZone)
                    );
        }

        /// <summary>
        /// command for merging tariff zones
        /// </summary>
        public ICzgCommand CombineTariffZones_CreateCommand(DayCategory category, List<TariffZone> toMerge)
        {
            if (category == null) throw new ArgumentNullException("category");
            if (toMerge == null) throw new ArgumentNullException("toMerge");

            // The list is captured by reference and passed whole to MergeTariffZones when the
            // command runs.
            return
                CreateCommand(
                Resources.EM_MergeTZ,
                () => category.TariffZones.MergeTariffZones(toMerge)
                );
        }

        /// <summary>
        /// command for splitting tariff zone
        /// </summary>
        public ICzgCommand SplitTariffZones_CreateCommand(DayCategory category, TariffZone tariffZone)
        {
            if (category == null) throw new ArgumentNullException("category");
            if (tariffZone == null) throw new ArgumentNullException("tariffZone");

            return 
                CreateCommand(
                Resources.EM_SplitTZ,
                () => category.TariffZones.SplitTariffZone(tariffZone)
                );
        }

		/// <summary>
        /// command for changing tariff zone parameters
        /// </summary>
        public ICzgCommand ChangeTariffZoneParameter_CreateCommand(TariffZone tariffZone, DateTime time, TariffZone changedTariffZones, Boolean startTime)
        {
            // changedTariffZones is the second zone, and its opposite edge is moved together with
            // this zone's edge.
            if (tariffZone == null) throw new ArgumentNullException("tariffZone");

            // startTime picks the branch at creation. If it is true, tariffZone.TimeStart and
            // changedTariffZones.TimeEnd are set to time; if it is false, tariffZone.TimeEnd and
            // changedTariffZones.TimeStart are set. Example: with A at 08:00–12:00 and B at
            // 12:00–18:00, moving A's end to 13:00 with startTime false gives A 08:00–13:00 and B
            // 13:00–18:00, so the two zones still meet at one instant.
            return 
                startTime ? 
                CreateCommand(
                    Resources.EM_TzParamChanged,
                    () => { tariffZone.TimeStart = time; changedTariffZones.TimeEnd = time; }
                    ) :
                CreateCommand(
                    Resources.EM_TzParamChanged,
                    () => { tariffZone.TimeEnd = time; changedTariffZones.TimeStart = time; }
                    );
        }

        /// <summary>
        /// command for changing tariff zone tariff number
        /// </summary>
        public ICzgCommand ChangeTariffZoneTariffNumber_CreateCommand(TariffZone tariffZone, int newValue)
        {
            if (tariffZone == null) throw new ArgumentNullException("tariffZone");

            // newValue goes to TariffNumber as given, with no range check here.
            return 
                CreateCommand(
                Resources.EM_TariffChanged,
                () => tariffZone.TariffNumber =newValue
                );
        }

        #endregion

        #endregion
    }
}
