/*
 * A list of variable items that sizes and fills the float buffer with four bytes per variable in
 * list order, taken from the defaults or from the runtime states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class VariableOcsItemList : CzgElementListComponent2<VariableOcsItem>
    {
        public override string ComponentName => "OperationalControlVariables";

        public VariableOcsItemList(CzgConfig2 config)
            : base(config)
        {
        }

        public VariableOcsItem Add()
        {
            var item = new VariableOcsItem(this);
            Add(item);
            return item;
        }

        public void OnParametersChanged()
        {
            // Forwards the notification to the change event of the owning config's
            // operational-control settings.
            Owner?.OperationalControlSettings.OnParametersChanged();
        }

        public int OccupiedSpaceInBuffer => this.Sum(x => x.OccupiedSpaceInBuffer);
        public List<byte> GetDefaultStateBuffer()
        {
            var res = new List<byte>();
            foreach (var variableOcsItem in this)
                res.AddRange(BitConverter.GetBytes(variableOcsItem.DefaultValue));
            return res;
        }
        public List<byte> GetStateBuffer()
        {
            var res = new List<byte>();
            // Every item's State has to exist first, which means InitStates must have run.
            foreach (var variableOcsItem in this)
                res.AddRange(BitConverter.GetBytes(variableOcsItem.State.Value));
            return res;
        }
        public void InitStates()
        {
            // Items are initialised in parallel, and each one creates only its own state.
            this.AsParallel().ForAll(x => x.InitState());
        }
    }
}
