/*
 * Presents every protection in the configuration's protect list as a registrator event for
 * protection switch-in and switch-out. The protect list is fetched fresh from the owning
 * configuration on each access, and the enabled view is identical to the full view, so counts and
 * indexes agree between them.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Registrator
{
    [System.Serializable]
    public class CZGProtectOnOffRegistratorGroup : CZGRegistratorGroup
    {
        protected CZGProtectList ProtectList
        {
            // Looked up through the registrator's owner each time rather than cached.
            get { return Owner.Owner.GetComponent<CZGProtectList>(); }
        }

        public override string Title
        {
            get { return Resources.CZGProtectOnOffRegistratorGroup_Title_Ввод_вывод_ио; }
        }

        public override int EventCount
        {
            get { return ProtectList.Count; }
        }

        public override IEnumerable<ICZGRegistratorEvent> RegistratorEvents
        {
            // Cast is lazy, so enumeration reflects the list as it stands when iterated.
            get { return ProtectList.Cast<ICZGRegistratorEvent>(); }
        }

        public override int EnabledRegistratorEventsCount
        {
            // No protection is filtered out, so this equals EventCount.
            get { return ProtectList.Count; }
        }

        public override IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents
        {
            get { return ProtectList.Cast<ICZGRegistratorEvent>(); }
        }

        public CZGProtectOnOffRegistratorGroup(
            CZGRegistrator owner,
            LZGRegistratorGroup lzgRegGroup)
            : base(owner, lzgRegGroup)
        {
        }

        public override ICZGRegistratorEvent GetRegistratorEvent(int index)
        {
            return ProtectList[index];
        }

        public override ICZGRegistratorEvent GetEnabledRegistratorEvent(int index)
        {
            // Same item as GetRegistratorEvent because the enabled list and the full list are
            // identical.
            return GetRegistratorEvent(index);
        }
    }    
}
