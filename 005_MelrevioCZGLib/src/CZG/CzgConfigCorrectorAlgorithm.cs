using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   Czg config corrector algorithm. </summary>
    internal class CzgConfigCorrectorAlgorithm : CzgConfigCorrectorAlgorithmBase
    {
        /// <summary>   Correct device list. </summary>
        /// <param name="czgConfig">    Configuration of the czg. </param>
        protected virtual void Correct(CZGConfig czgConfig)
        {
            CorrectProtects(czgConfig);
            CorrectInterfaces(czgConfig);
        }

        /// <summary>   Correct czg protects. </summary>
        /// <param name="czgConfig">    Configuration of the czg. </param>
        protected virtual void CorrectProtects(CZGConfig czgConfig)
        {
            //Корректировка для защит
            foreach (var prot in czgConfig.ProtectList)
            {
                //Не включенные измерения включаем для МОН
                foreach (var mes in prot.MeasuringList)
                {
                    // Every measurement is switched on for monitoring use, and each switch is
                    // logged.
                    if (!mes.MonUsing)
                    {
                        mes.MonUsing = true;
                        LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция__параметр__использование_в_АРМ__измерения__0__защиты__1__установлено_в_true, mes.Name, prot.Name));
                    }
                }

                //Correct cross-refer 
                if (prot.LibProtect == null)
                {
                    // Only protects with no library link are relinked, and a null result leaves
                    // the protect unlinked.
                    prot.LibProtect = czgConfig.ProtectList.GetFirstLibProtect(prot);
                    if (prot.LibProtect != null)
                    {
                        LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция__защите__0__назначена_протокольная_защита__1__, prot.Name, prot.LibProtect.Name));
                    }
                }

                //Correct input selector by library protect
                foreach (var input in prot.InputList)
                {
                    // OneOrThree on the library side allows either setting, so only a fixed
                    // library choice is forced onto the input.
                    if (input.LZGProtectInput != null && input.LZGProtectInput.PhaseUsing != ProtectInputPhaseUsingType.OneOrThree && input.PhaseUsing != input.LZGProtectInput.PhaseUsing)
                    {
                        input.PhaseUsing = input.LZGProtectInput.PhaseUsing;
                        // The log shows a 1-based input number.
                        LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigCorrectorAlgorithm_CorrectProtects_Коррекция_использования_фаз_выхода___0__защиты__1_, input.Index + 1, prot.Name));
                    }
                }
            }
        }

        /// <summary>   Correct czg interfaces. </summary>
        /// <param name="czgConfig">    Configuration of the czg. </param>
        protected virtual void CorrectInterfaces(CZGConfig czgConfig)
        {
            CZGInterfaceList interfaceList = czgConfig.InterfaceList;
            // Deferred query, so it is enumerated once by Count and again by First.
            IEnumerable<CZGInterface> syncEnabledInterfaces = interfaceList.Where(item => item.SyncEnable);
            if (syncEnabledInterfaces.Count() > 1)
            {
                CZGInterface firstSyncInterface = syncEnabledInterfaces.First();
                // ToArray snapshots the matches before SyncEnable is changed during the loop. Only
                // the first synchronized interface stays enabled.
                foreach (CZGInterface invalidSyncInterface in interfaceList.Where(item => item != firstSyncInterface && item.SyncEnable).ToArray())
                    invalidSyncInterface.SyncEnable = false;
            }
        }

        /// <summary>   Correct. </summary>
        /// <param name="czgConfig">    The CZG configuration. </param>
        public sealed override void Correct(ICzgConfig czgConfig)
        {
            // Throws InvalidCastException when given a config of another type.
            Correct((CZGConfig)czgConfig);
        }
    }
}
