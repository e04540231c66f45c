namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;


    /// <summary>
    /// Алгоритм сохранения списка расчетных измерений версии 4.3.0.0
    /// </summary>
    class CalculatedMeasuringListSaveAlgorithm_4_3_0_0 : CalculatedMeasuringListSaveAlgorithm_4_1_0_0
    {
        #region Методы

        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            // Inherited alignments are applied first; these calls add left alignment for slots 6,
            // 8 and 9 of the component.
            base.AlignParameters(saver, componentName);
            // LangString name.        
            saver.SetElementParameterAlignment(componentName, 6, ETALParameterAlignment.Left);
            // LangString measuring_description.
            saver.SetElementParameterAlignment(componentName, 8, ETALParameterAlignment.Left);
            // LangString measuring_description.
            saver.SetElementParameterAlignment(componentName, 9, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            // LangString name.
            elementWriter.WriteParameter(0, element.Name_Param.Ru).WriteParameter(6, element.Name_Param.En)
                         // LangString measuring_description.
                         .WriteParameter(8, element.MeasuringDescription_Param.Ru)
                         // LangString measuring_description.
                         .WriteParameter(9, element.MeasuringDescription_Param.En);
        }

        #endregion

    }
}
