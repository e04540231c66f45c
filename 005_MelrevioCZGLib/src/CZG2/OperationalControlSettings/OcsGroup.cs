/*
 * A named group that operational-control items can belong to. Its name lives in a language-string
 * parameter created in the constructor and is read and written through GroupName.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class OcsGroup : CZGElement<OcsGroupList>
    {
        public override string ToString()
        {
            return GroupName;
        }

        public string GroupName
        {
            get { return GetCzgParameterValue(GroupName_Param); }
            set { SetCzgParameterValue(GroupName_Param, value); }
        }
        public OcsGroup(string groupName = "") : base()
        {
            GroupName_Param = CreateLangStringParameter(groupName);
        }

        public LangStringParameter GroupName_Param;
    }
}
