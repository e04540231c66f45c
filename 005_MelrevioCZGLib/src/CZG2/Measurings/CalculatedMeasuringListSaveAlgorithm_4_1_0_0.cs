/*
 * Writes each calculated measuring as an element of nine parameters: name, unit, formula,
 * smoothing coefficient, unit mode flag, output format, two fixed "r" values and description.
 * Parameters 0, 2 and 3 are also set to left alignment after the base alignment.
 */
using Melrevio.CZGLib.ETAL;
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    class CalculatedMeasuringListSaveAlgorithm_4_1_0_0 : CzgElementListComponentSaveAlgorithm<CalculatedMeasuringList, CalculatedMeasuring>
    {
        #region Protected

        /// <summary>
        /// Задаёт способ выравнивания параметров элемента в секции инко-файла.
        /// </summary>
        /// <param name="saver">Способ сохранения</param>
        /// <param name="componentName">Имя сохраняемого компонента</param>
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 2, ETALParameterAlignment.Left);
            saver.SetElementParameterAlignment(componentName, 3, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            IETALWriter dw = elementWriter.DocumentWriter;
            string sn = elementWriter.SectionName;
            string ek = elementWriter.ElementKey;

            dw.WriteElementParameter(sn, ek, 0, element.Name);
            // The unit is stored as its one-based Index, or 0 when there is none.
            dw.WriteElementParameter(sn, ek, 1, element.MeasuringUnit != null ? element.MeasuringUnit.Index + 1 : 0);
            dw.WriteElementParameter(sn, ek, 2, element.Formula);
            dw.WriteElementParameter(sn, ek, 3, element.SmoothCoeff);
            // Only Absolute mode writes 1; every other mode writes 0.
            dw.WriteElementParameter(sn, ek, 4, (int)(element.MeasuringUnitMode == LZG.Units.UnitMode.Absolute ? 1 : 0));
            dw.WriteElementParameter(sn, ek, 5, element.OutputFormat);
            // Parameters 6 and 7 are written as the literal r for every element.
            dw.WriteElementParameter(sn, ek, 6, "r");
            dw.WriteElementParameter(sn, ek, 7, "r");
            dw.WriteElementParameter(sn, ek, 8, element.MeasuringDescription);
        }

        #endregion
    }
}
