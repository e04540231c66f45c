/*
 * A virtual key is a named item with a list of named outputs, two at first, and a default output
 * chosen from that list. In the bit buffer each key takes one bit per output, placed after all
 * matrix bits and after the keys of lower index, and at most one of a key's bits is set.
 * VirtualKeyState holds a current and a terminal active output, both limited to the key's outputs,
 * and reports a change while they differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.Common;


namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    public class VirtualKeyOcsItemList : CzgElementListComponent2<VirtualKeyOcsItem>
    {
        public override string ComponentName => "OperationalControlVirtualKeys";

        public VirtualKeyOcsItemList(CzgConfig2 config)
            : base(config)
        {
        }

        public VirtualKeyOcsItem Add()
        {
            var item = new VirtualKeyOcsItem(this);
            Add(item);
            return item;
        }

        public void OnParametersChanged()
        {
            Owner?.OperationalControlSettings.OnParametersChanged();
        }

        public int OccupiedSpaceInBuffer => this.Sum(x => x.OccupiedSpaceInBuffer);
        public List<bool> GetDefaultStateBufferBits()
        {
            var res = new List<bool>();
            foreach (var virtualKeyOcsItem in this)
                for (var i = 0; i < virtualKeyOcsItem.OutputsCnt; i++)
                    res.Add(virtualKeyOcsItem.DefaultActiveOutput.Index == i);
            return res;
        }
        public List<bool> GetStateBufferBits()
        {
            var res = new List<bool>();
            foreach (var virtualKeyOcsItem in this)
                for (var i = 0; i < virtualKeyOcsItem.OutputsCnt; i++)
                    res.Add((virtualKeyOcsItem.State.ActiveOutput?.Index ?? -1) == i);
            return res;
        }
        public void InitStates()
        {
            this.AsParallel().ForAll(x => x.InitState());
        }
    }
    public class VirtualKeyOcsItem : OcsItemBase<VirtualKeyOcsItemList>
    {
        public CzgStringList Outputs { get; private set; }
        public int OutputsCnt
        {
            get { return Outputs.Count; }
            set
            {
                // Values below 1 and unchanged counts are ignored, so this setter never empties
                // the list.
                if (OutputsCnt == value || value < 1)
                    return;
                UpdateOutputs(value);
            }
        }
        public CZGParameter<CzgStringItem> DefaultActiveOutput_Param;
        public CzgStringItem DefaultActiveOutput
        {
            get { return GetCzgParameterValue(DefaultActiveOutput_Param); }
            set
            {
                // Only an item already in Outputs is accepted, and null or foreign items are
                // ignored.
                if (! Outputs.Contains(value))
                    return;
                SetCzgParameterValue(DefaultActiveOutput_Param, value);
            }
        }

        public VirtualKeyOcsItem(VirtualKeyOcsItemList owner) : base(owner)
        {
            DefaultActiveOutput_Param = CreateCzgParameter<CzgStringItem>();
            // Outputs has to exist before OutputsCnt is set, because the setter adds items to it.
            // The default parameter is then created again so that it points at the first output.
            RegisterChildEntities(new CzgEntity[] { Outputs = new CzgStringList(Owner.Owner) });
            OutputsCnt = 2;
            DefaultActiveOutput_Param = CreateCzgParameter<CzgStringItem>(Outputs.FirstOrDefault());
        }
        private void UpdateOutputs(int count)
        {
            while(Outputs.Count < count)
                AddOutput();
            while (Outputs.Count > count)
                RemoveOutput(Outputs.Count - 1);
        }
        public CzgStringItem AddOutput()
        {
            // Picks a numbered name, based on a resource text, that no other output uses yet, and
            // then raises the settings change event.
            var curItemNameList = Outputs.Select(x => x.Name);
            var name = Melrevio.Common.Common.FindVacantNumeredName(Properties.Resources.VirtualKeyOcsItem_OutputName, curItemNameList);
            var newItem = new CzgStringItem() { Name = name };
            Outputs.Add(newItem);
            Owner?.Owner?.OperationalControlSettings.OnParametersChanged();
            return newItem;
        }
        public void RemoveOutput(int index)
        {
            if (index < 0 || index >= Outputs.Count)
                return;
            RemoveOutput(Outputs[index]);
            Owner?.Owner?.OperationalControlSettings.OnParametersChanged();
        }
        /// <summary>
        /// The last remaining output cannot be removed. If the removed item was the default, the
        /// first remaining output becomes the default. Unlike the index overload, this overload
        /// raises no change event.
        /// </summary>
        public void RemoveOutput(CzgStringItem item)
        {
            if (Outputs.Count == 1)
                return;
            Outputs.Remove(item);
            if(! Outputs.Contains(DefaultActiveOutput))
                DefaultActiveOutput = Outputs.FirstOrDefault();
        }
        public override int OccupiedSpaceInBuffer => OutputsCnt;
        /// <summary>
        /// The start bit is the total matrix space plus the outputs of all keys with a lower Index.
        /// After 8 matrix bits and keys with 2 and 3 outputs, the third key starts at bit 13.
        /// </summary>
        public override int StartAddressInBuffer
            =>
                (Owner?.Owner?.OperationalControlSettings.MatrixList.OccupiedSpaceInBuffer ?? 0) +
                (Owner?.Where(x => x.Index < Index).Sum(x => x.OccupiedSpaceInBuffer) ?? 0);

        public VirtualKeyState State { get; private set; }
        public override bool StateIsChanged => State?.IsChanged ?? false;
        public void InitState()
        {
            // The state is created once and holds the key's own Outputs list, so later output
            // changes alter which items the state accepts.
            State = State ?? new VirtualKeyState(Outputs);
        }
    }
    public static class VirtualKeyExtension
    {
        /// <summary>
        /// Keys match on name, group and output names in order, and the default output is not
        /// compared.
        /// </summary>
        public static bool StructEquals(this VirtualKeyOcsItem item1, VirtualKeyOcsItem item2)
        {
            if (item1 == null || item2 == null)
                return false;
            if (!item1.StructBaseEquals(item2))
                return false;
            if (item1.OutputsCnt != item2.OutputsCnt)
                return false;
            for(var i = 0; i < item1.OutputsCnt; i++)
                if (!item1.Outputs[i].StructEquals(item2.Outputs[i]))
                    return false;
            return true;
        }

        
    }
    public class VirtualKeyState
    {
        private CzgStringItem _activeOutput;
        private CzgStringItem _termActiveOutput;

        public CzgStringList Outputs { get; private set; }

        public CzgStringItem ActiveOutput
        {
            get { return _activeOutput; }
            set
            {
                if (!Outputs.Contains(value))
                    return;
                _activeOutput = value;
            }
        }
        public CzgStringItem TermActiveOutput
        {
            get { return _termActiveOutput; }
            set
            {
                if (!Outputs.Contains(value))
                    return;
                _termActiveOutput = value;
            }
        }
        /// <summary>
        /// Copies the current output into the terminal output, which clears IsChanged.
        /// </summary>
        public void Sync()
        {
            _termActiveOutput = _activeOutput;
        }

        public VirtualKeyState(CzgStringList outputs)
        {
            Outputs = outputs;
        }
        /// <summary>
        /// The outputs are compared by reference, so two different output objects count as a change
        /// even when their names are equal.
        /// </summary>
        public bool IsChanged => _activeOutput != _termActiveOutput;
    }
}
