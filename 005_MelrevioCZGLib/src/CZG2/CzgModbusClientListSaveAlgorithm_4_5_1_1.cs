using System.Linq;
using System.Collections.Generic;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.LogicOutputs;


namespace Melrevio.CZGLib.CZG2
{
  class CzgModbusClientListSaveAlgorithm_4_5_1_1 :
    CzgModbusClientListSaveAlgorithm_4_5_0_9
  {
    protected override void
    SaveClientDatas( IETALWriter  czgSaver
                   , string       componentName
                   , List<ModbusClientData>        dataList
                   , List<ModbusClientDataSource>  dataSourcesList
                   , List<ModbusClientDataRecivier> dataReciviersList )
    {
      base.SaveClientDatas(  czgSaver
                           , componentName
                           , dataList
                           , dataSourcesList
                           , dataReciviersList );

      // Keys are 1-based (DA1, DA2, ...) while the list is read at i-1.
      1.UpTo( dataList.Count )
       .Each( i => {

        var currentData = dataList[i-1];

        const string SectionKeyFormat = "DA{0}";
        var key = string.Format( SectionKeyFormat, i );

        var owner = OwnerHelper.GetOwner<CzgConfig2>( currentData );
        // Data with no owning config is skipped, so none of slots 10 to 12 are written for it.
        if ( owner == null )
          return;

        var imos = owner                  .Matrix
                    ?.ImosList           ?.FirstOrDefault( x => (x.DiscreteSignal as CzgBaseModbusSignal)?.Data == currentData );
        const int FromElementParamIndex = 10;
        var elementParamIndex = FromElementParamIndex;
        if ( imos == null )
        {
          czgSaver.WriteElementParameter( componentName, key, elementParamIndex++, 0 );
          czgSaver.WriteElementParameter( componentName, key, elementParamIndex++, 0 );
          czgSaver.WriteElementParameter( componentName, key, elementParamIndex++, 0 );
        }
        else
        {
          CzgSlowLogicInputItem slInput = owner.SlowLogicInputs
                                               .FirstOrDefault( x => x.Imos == imos );

          // Element types above 2 are saved as 2, all others as 0.
          if( currentData.ElementType > 2 )
          {
            czgSaver.WriteElementParameter( componentName, key, elementParamIndex++, 2 );
          }
          else
            czgSaver.WriteElementParameter( componentName, key, elementParamIndex++, 0 );

          // The position counts only slow logic inputs of slInput's signal type and is 1-based; 0
          // means no input refers to this item. Example: if slInput is the second of three inputs
          // with its signal type, 2 is written.
          var imosFindIndex = null == slInput
                              ? 0
                              : owner.SlowLogicInputs
                                     .Where( x => ( x.SignalType == slInput.SignalType ) )
                                     .ToList()
                                     .IndexOf( slInput ) + 1;
          czgSaver.WriteElementParameter( componentName
                                        , key
                                        , elementParamIndex++
                                        , imosFindIndex );

          czgSaver.WriteElementParameter( componentName
                                        , key
                                        , elementParamIndex++
                                        , imos.Oscillography );
        }

      }); // i
    }
  }
}
