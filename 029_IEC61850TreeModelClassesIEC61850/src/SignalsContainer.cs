/*
 * A fixed-name "Signals" container for Signal nodes. It is not serialized, because PackToCid
 * returns null. When a value-attribute signal it holds is being removed, it also removes that
 * signal's q and t companions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project {
    public class SignalsContainer : BaseElement61850 {

        public override string Name {
            get { return "Signals"; }
            set { ; }
        }
        
        public SignalsContainer() : base(Node61850Type.SignalsContainer) {

        }
                #region overrides
        public override CidBase PackToCid() {
            return null;
        }
        public override void ElementRemoving(BaseElement61850 node) {
            base.ElementRemoving(node);
            var signal = node as Signal;
            // The Contains check limits the cascade to this container's own children, and the
            // null-conditionals skip signals without an Attribute.
            if (signal?.Attribute?.IsValueAttribute == true && SubElements.Contains(signal)) {
                signal.SignalQ?.Remove();
                signal.SignalT?.Remove();
            }
        }

        #endregion



    }
}
