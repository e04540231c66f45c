/*
 * Loads a ProgramSectionList from its section, adding one ProgramSection per element with Ru and
 * En names from parameters 0 and 1. The _4_1_0_9 override runs that load and then passes each
 * section's Name_Param to ReadElementNamedParameterFromResource.
 */
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgProgramSectionListLoadAlgorithm: ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            Load(lzgReader, (ProgramSectionList)component);  
        }
        
        protected virtual void Load(IETALReader lzgLoader, ProgramSectionList programSection)
        {
            var programSectionSection = programSection.ComponentName;
			var section = lzgLoader.Section( programSectionSection );
			// The nested initializer Name_Param = { ... } sets Ru and En on the Name_Param object
			// the ProgramSection already holds rather than assigning a new one.
			1.UpTo( section.GetElementsCount() ).Select( elementKey => section.Element( elementKey ) ).Each( elementReader => programSection.Add( new ProgramSection { Name_Param = { Ru = elementReader.ParameterAsString( 0 ), En = elementReader.ParameterAsString( 1 ) } } ) );
		}
	}

	class LzgProgramSectionListLoadAlgorithm_4_1_0_9 : LzgProgramSectionListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, ProgramSectionList programSection)
        {
            base.Load(lzgLoader, programSection);
            var programSectionSection = programSection.ComponentName;
            var section = lzgLoader.Section(programSectionSection);

            // programSection[id - 1] pairs element key id with the item the base load added for
            // it, which holds only if the list started empty.
            1.UpTo(section.GetElementsCount())
                .Each( id => lzgLoader.ReadElementNamedParameterFromResource(programSectionSection, id, 0,
                string.Empty, programSection[id-1].Name_Param) );
		}
	}

	class LzgProgramSectionListLoadAlgorithm_5_0_0_2 : LzgProgramSectionListLoadAlgorithm_4_1_0_9
    {
    }
}
