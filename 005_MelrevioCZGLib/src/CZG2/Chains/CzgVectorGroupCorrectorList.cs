/*
 * Keeps the vector group correctors of a CzgConfig2, and loads and saves them in the ETAL format.
 * The plain load and save algorithms handle no element data. The _4_5_0_8 pair reads and writes
 * corrector header parameters, then a separate section named by the corrector's ComponentName with
 * one element per side. The _4_5_0_9 pair adds the name stored as a resource. Side chains are
 * saved as 1-based positions in the configuration's chain list, so loading needs that list's
 * elements created first. A handler for chain transformation changes refreshes every side's
 * transformation and nominal.
 */
using System;
using System.Collections.Generic;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2.VectorGroupCorrection;

namespace Melrevio.CZGLib.CZG2.Chains
{
    public class CzgVectorGroupCorrectorList : CzgElementListComponent2<CzgVectorGroupCorrector>
    {
        public override string ComponentName
        {
            get { return "VectorGroupCorrector"; }
        }

        public CzgVectorGroupCorrectorList(CzgConfig2 owner) : base(owner)
        {
            
        }

        public void Add(CzgVectorGroupCorrector vectorGroupCorrector)
        {
            base.Add(vectorGroupCorrector);
        }

        public void Remove(CzgVectorGroupCorrector vectorGroupCorrector)
        {
            base.Remove(vectorGroupCorrector);
        }

        public void ChainListOnChainTransformationChanged(object sender, CzgObjectEventArgs<CzgChainGroup> e)
        {
            // A null group is ignored. Otherwise every side of every corrector is refreshed, not
            // only the sides that use the changed group.
            if (null == e.Element)
                return;

            foreach (var corrector in this)
            {
                foreach (var side in corrector.SidesCorrectors)
                {
                    side.UpdateTransformation();
                    side.UpdateNominal();
                }
            }
        }
    }

    class CzgVectorGroupCorrectorListLoadAlgorithm :
        CzgElementListComponentLoadAlgorithm2<CzgVectorGroupCorrectorList, CzgVectorGroupCorrector>
    {
        /// <summary>
        /// Creates and loads nothing; the derived algorithms supply the behaviour.
        /// </summary>
        protected override void CreateElements(IETALSectionReader componentReader,
            CzgVectorGroupCorrectorList component)
        {
            
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgVectorGroupCorrector element)
        {
            
        }
    }

    class CzgVectorGroupCorrectorListLoadAlgorithm_4_5_0_8 : CzgVectorGroupCorrectorListLoadAlgorithm
    {
        protected override void CreateElements(IETALSectionReader componentReader,
            CzgVectorGroupCorrectorList component)
        {
            // Existing correctors are cleared, so loading replaces the list, and one default
            // corrector is added per stored element.
            component.ClearAll();

            componentReader.GetElementsCount().Times(() => component.Add(new CzgVectorGroupCorrector()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgVectorGroupCorrector element)
        {
            // Header positions: 0 Russian name, 1 English name, 3 Snom (0.4 if absent), 4 side
            // count. Position 2, which the saver writes as the 1-based index, is not read.
            element.Name_Param.Ru = elementReader.ParameterAsString(0);
            element.Name_Param.En = elementReader.ParameterAsString(1);
            element.Snom_Param.Value = elementReader.ParameterAsDouble(3, 0.4);
            // NumberOfSides is set before the side section is read, and that section indexes
            // SidesCorrectors by position.
            element.NumberOfSides = elementReader.ParameterAsInt(4);

            // Side data is read from a separate document section named after the corrector's
            // ComponentName.
            LoadVectorGroupCorrector(elementReader.DocumentReader.Section(element.ComponentName), element);
        }

        private static void LoadVectorGroupCorrector(IETALSectionReader sectionReader, CzgVectorGroupCorrector element)
        {
            // The owning configuration resolves stored chain numbers to chains.
            var config = OwnerHelper.GetOwner<CzgConfig2>(element);

            // Section elements are 1-based, and element i fills side i-1.
            for (var i = 1; i <= sectionReader.GetElementsCount(); i++)
            {
                var elementReader = sectionReader.Element(i);

                var sideCorrector = element.SidesCorrectors[i - 1];
                // A stored 0 or negative number means no chain and leaves the parameter as it was.
                // Example: 5 selects ChainList[4].
                var outputChainIndex = elementReader.ParameterAsInt(0);
                if (outputChainIndex > 0)
                    sideCorrector.OutputChian_Param.Value = config.ChainList[outputChainIndex - 1];

                var inputChainIndex = elementReader.ParameterAsInt(1);
                if (inputChainIndex > 0)
                    sideCorrector.InputChain_Param.Value = config.ChainList[inputChainIndex - 1];

                var zeroCurrentChainIndex = elementReader.ParameterAsInt(2);
                if (zeroCurrentChainIndex > 0)
                    sideCorrector.ZeroSequenceCurrent_Param.Value = config.ChainList[zeroCurrentChainIndex - 1];

                sideCorrector.Unom_Param.Value = elementReader.ParameterAsDouble(3);
                sideCorrector.ConnectionGroup_Param.Value = elementReader.ParameterAsInt(4);
                sideCorrector.PhasTTPol_Param.Value = elementReader.ParameterAsInt(5);

                sideCorrector.Grounding_Param.Value = elementReader.ParameterAsBool(6);
                sideCorrector.GroundingTT_Param.Value = elementReader.ParameterAsBool(7);
                sideCorrector.GroundingTTPol_Param.Value = elementReader.ParameterAsInt(8);

                sideCorrector.SuppressCurrentNP_Param.Value = elementReader.ParameterAsBool(9);
            }
        }

        /// <summary>
        /// Chain numbers are resolved against ChainList, so its elements must exist before this
        /// component loads.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.ElementsCreated);
        }
    }

    class CzgVectorGroupCorrectorListLoadAlgorithm_4_5_0_9 : CzgVectorGroupCorrectorListLoadAlgorithm_4_5_0_8
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgVectorGroupCorrector element)
        {
            base.LoadElementData(elementReader, element);
            // After the plain Russian and English names are read, the name is also read through
            // the resource mechanism from position 0.
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
        }
    }

    class CzgVectorGroupCorrectorListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgVectorGroupCorrectorList, CzgVectorGroupCorrector>
    {
        /// <summary>
        /// Writes no element data; the derived algorithm writes it.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgVectorGroupCorrector element)
        {
            
        }
    }

    class CzgVectorGroupCorrectorListSaveAlgorithm_4_5_0_8 : CzgVectorGroupCorrectorListSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgVectorGroupCorrector element)
        {
            var czgWriter = elementWriter.DocumentWriter;

            elementWriter.WriteParameter(0, element.Name_Param.Ru);
            elementWriter.WriteParameter(1, element.Name_Param.En);
            // Position 2 holds the 1-based index, and Snom is written with precision 0.
            elementWriter.WriteParameter(2, element.Index + 1);
            elementWriter.WriteParameter(3, element.Snom, precision: 0);
            elementWriter.WriteParameter(4, element.SidesCorrectors.Count);

            SaveVectorGroupCorrector(czgWriter, element);
        }

        protected virtual void SaveVectorGroupCorrector(IETALWriter saver, CzgVectorGroupCorrector element)
        {
            // Declares the component type and writes the section. Each side then becomes an
            // element keyed by its 1-based position.
            saver.SetComponentType(element.ComponentName, "Corrector");
            saver.WriteSection(element.ComponentName);

            foreach (var sideCorr in element.SidesCorrectors)
            {
                // The null-conditional makes a missing chain save as 0 and any other chain as its
                // Index + 1, which matches the loader's 0-means-none rule.
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 0, sideCorr.OutputChain?.Index + 1 ?? 0); 
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 1, sideCorr.InputChain?.Index + 1 ?? 0);
                // The getter is gated, so the zero-sequence chain saves as 0 whenever TT grounding
                // is off, even if the parameter holds a chain.
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 2, sideCorr.ZeroSequenceCurrent?.Index + 1 ?? 0);

                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 3, sideCorr.Unom);
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 4, sideCorr.ConnectionGroup);
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 5, sideCorr.PhasTTPol);

                // Grounding, GroundingTT, GroundingTTPol and SuppressCurrentNP are saved as their
                // gated values. A save and reload therefore replaces the stored flags with those
                // values.
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 6, sideCorr.Grounding);
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 7, sideCorr.GroundingTT);
                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 8, sideCorr.GroundingTTPol);

                saver.WriteElementParameter(element.ComponentName, element.SidesCorrectors.IndexOf(sideCorr) + 1, 9, sideCorr.SuppressCurrentNP);
            }
        }
    }

    class CzgVectorGroupCorrectorListSaveAlgorithm_4_5_0_9 : CzgVectorGroupCorrectorListSaveAlgorithm_4_5_0_8
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgVectorGroupCorrector element)
        {
            base.SaveElementData(elementWriter, element);
            // The name is also written through the resource mechanism, mirroring the _4_5_0_9
            // loader.
            elementWriter.WriteNamedParameterToResource(0, element.Name_Param);
        }
    }
}
