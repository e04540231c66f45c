/*
 * Wraps one LZG cabinet element, taking its available states from it, and adds an editable
 * multi-language name. It is built without an owner. Circuits and cabinet outputs hold it by
 * registering it as a child entity.
 */
using System;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Blocks
{
    [Serializable]
    public class CzgCabinetElement : CZGObject
    {
        public LzgCabinetElement LzgCabinetElement { get; private set; }

        public ReadOnlyCollection<LzgCabinetElementState> AvailableStates
        {
            get { return LzgCabinetElement.AvailableStates; }
        }

        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        public CzgCabinetElement(LzgCabinetElement lzgCabinetElement)
            : base()
        {
            if (lzgCabinetElement == null)
                throw new ArgumentNullException("lzgCabinetElement");

            LzgCabinetElement = lzgCabinetElement;

            Name_Param = CreateLangStringParameter("", "", "", OnNameChanged);
        }
    }
}
