namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.LogicOutputs;
    using Melrevio.CZGLib.CZG2.Matrix;
    using System;
    using System.Linq;

    internal class IecDataSetListLoadAlgorithm_4_5_1_1 : IecDataSetListLoadAlgorithm_4_5_0_9
    {
        protected override IecSignal CreateIecSignal(CzgConfig2 cfg, IecSignalType signalType, int dataIndex)
        {
            if (cfg == null)
            {
                throw new ArgumentNullException("cfg");
            }
            var MODImosList = cfg.Matrix.ImosList;//ImoS как выход МОД
            switch (signalType)
            {
                case IecSignalType.SL_Out_Bool:
                {
                        // The dataIndex counts only outputs of the matching logic type. With
                        // outputs [bool, float, bool], dataIndex 1 picks the second bool, which is
                        // the third item overall.
                        var slOutputsBool = cfg.SlowLogicOutputs.Where(x => x.SignalType == LogicSignalType.@bool).ToList();
                        // ImoS entries whose discrete signal is not a CzgSlowLogicOutputSignal
                        // yield null through the ?. and never match.
                        var logicOutputSignal = MODImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgSlowLogicOutputSignal)?.Signal == slOutputsBool[dataIndex]);
                        return new IecSignal(logicOutputSignal);
                    }
                case IecSignalType.SL_Out_Dp:
                    {
                        var slOutputsDP = cfg.SlowLogicOutputs.Where(x => x.SignalType == LogicSignalType.dp).ToList();
                        var logicOutputSignal = MODImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgSlowLogicOutputSignal)?.Signal == slOutputsDP[dataIndex]);
                        return new IecSignal(logicOutputSignal);
                    }
                case IecSignalType.SL_Out_Float:
                    {
                        var slOutputsFloat = cfg.SlowLogicOutputs.Where(x => x.SignalType == LogicSignalType.@float).ToList();
                        var logicOutputSignal = MODImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgSlowLogicOutputSignal)?.Signal == slOutputsFloat[dataIndex]);
                        return new IecSignal(logicOutputSignal);
                    }
                default: return base.CreateIecSignal(cfg, signalType, dataIndex);
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            // A null configuration returns before anything is registered, including the base's
            // requirements.
            if (czgConfig == null)
            {
                return;
            }
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // This raises the base's ElementsCreated requirement for Matrix to Loaded. The
            // slow-logic lookup reads each ImoS entry's DiscreteSignal.
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
        }
    }
}
