/*
 * Keeps a configuration's control-source mode together with its list of bays and the IMOS used for
 * local control. Changing ControlMode renames the first electronic key, recomputes
 * ShouldAuthorizationRequired, and sets or unsets each bay's electronic lockey. The constructor
 * subscribes to the owner's block list, so removing or reconnecting blocks clears a
 * LocalControlImos that loses its receiving circuit and also clears LED lockeys. AddBay names each
 * new bay CTRLn, picking an LdName and LdInst that no other bay uses.
 */
namespace Melrevio.CZGLib.CZG2
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.ElectronicKeys;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.Properties;

    using static IEC61850.CidEnums;

    [Serializable]
    public class ControlModeSource : CzgComponent2
    {
        #region Constants

        public const string _ComponentName = "ControlModeSource";

        private const string Ctrl = "CTRL";

        /// <summary>
        /// When ECK1 is chosen, this is compared as the string "5" with the decrypted functionality
        /// code; a match turns authorization off.
        /// </summary>
        private const int FunctionalityCode_RPA_6_35KV = 5;

        #endregion

        #region Constructors and Finalizer

        public ControlModeSource(CzgConfig2 owner)
            : base(owner)
        {
            // Starting at Undefined lets the first real mode pass the setter's equality check and
            // run its side effects.
            ControlMode_Param = CreateCzgParameter(CzgControlSourceMode.Undefined);
            ShouldAuthorizationRequired_Param = CreateCzgParameter<bool>();
            RelayControlModeLikeIEC_Param = CreateCzgParameter<bool>();
            LocalControlImos_Param = CreateCzgParameter<CzgImos2>();
            // UnsubscribeComponentHandlers detaches the first two of these handlers.
            owner.BlockList.ElementRemovedTrigger +=
                this.BlockListOnElementRemovedTrigger;
            owner.BlockList.BlockLzgChanged += this.BlockListOnBlockLzgChanged;
            owner.BlockList.BlockRemoved += this.BlockListOnBlockRemoved;

            // The list must exist before AddBay runs, because AddBay reads its Count and names;
            // with automatic 61850 data model support, the component starts with one bay.
            RegisterChildEntity(CzgBays = new CzgBaysList(this));
            if (owner.IsAuto61850DatamodelSupported())
            {
                AddBay();
            }
        }

        #endregion

        #region Public Properties

        public override string ComponentName => _ComponentName;

        public ICzgParameter<CzgControlSourceMode> ControlMode_Param { get; private set; }

        public CzgControlSourceMode ControlMode
        {
            get => GetCzgParameterValue(ControlMode_Param);

            set
            {
                // The side effects below run only on a real change; assigning the current mode
                // does nothing.
                if (ControlMode_Param.Value == value)
                    return;

                SetCzgParameterValue(ControlMode_Param, value);
                if (!(CzgConfig is CzgConfig2 config))
                    return;

                // The key is null when there are no electronic key settings or the list is empty;
                // only this first key is renamed.
                ElectronicKey key =
                    config.ElectronicKeysSettings?.ElectronicKeyList.FirstOrDefault();
                if (value == CzgControlSourceMode.ECK1)
                {
                    if (key != null)
                    {
                        key.Name = Resources.ControlModeSource_ECU1ReservedName;
                        key.DescActive = Resources.ControlModeSource_ECU1ReservedDescActive;
                        key.DescPassive = Resources.ControlModeSource_ECU1ReservedDescPassive;
                    }

                    // Authorization is required unless the code is "5" or the owner supports an
                    // ECK password; for example, code "3" without password support gives true.
                    ShouldAuthorizationRequired
                        = config.Client.FunctionalityCodeDecrypted != FunctionalityCode_RPA_6_35KV.ToString()
                          && !Owner.ECKPasswordSupported();
                }
                else if (key != null && config.CzgVersion >= "4.5.1.1")
                    key.Name = key.EKeyName_param.OldValue ?? string.Empty;

                // Only bays whose lockey is an electronic key are touched:
                // LogicSignalsByConnections sets the key on the bay, and every other mode unsets
                // it.
                foreach (CzgBay bay in CzgBays)
                {
                    if (!(bay.Lockey is ElectronicKey bayKey))
                        continue;

                    if (value == CzgControlSourceMode.LogicSignalsByConnections)
                        bay.OnSetKeyLockey(bayKey);
                    else bay.OnUnsetKeyLockey(bayKey);
                }
            }
        }

        public ICzgParameter<bool> ShouldAuthorizationRequired_Param { get; private set; }

        public bool ShouldAuthorizationRequired
        {
            get => GetCzgParameterValue(ShouldAuthorizationRequired_Param);
            set => SetCzgParameterValue(ShouldAuthorizationRequired_Param, value);
        }

        private ICzgParameter<bool> RelayControlModeLikeIEC_Param { get; set; }

        public bool RelayControlModeLikeIEC
        {
            get => GetCzgParameterValue(RelayControlModeLikeIEC_Param);
            set => SetCzgParameterValue(RelayControlModeLikeIEC_Param, value);
        }

        public ICzgParameter<CzgImos2> LocalControlImos_Param { get; private set; }

        public CzgImos2 LocalControlImos
        {
            get => GetCzgParameterValue(LocalControlImos_Param);
            set
            {
                if (!ReferenceEquals(value, LocalControlImos_Param.Value))
                    SetCzgParameterValue(LocalControlImos_Param, value);
            }
        }

        public CzgBaysList CzgBays { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// With two bays the candidate is "CTRL3" and the description ends in 3; if CTRL3 is taken,
        /// the lowest free CTRLn is used, searched separately for LdName and LdInst.
        /// </summary>
        public CzgBay AddBay()
        {
            var czgBay = new CzgBay(this);
            int num = CzgBays.Count + 1;
            var val = string.Format(CultureInfo.CurrentCulture, "{0}{1}", Ctrl, num);
            czgBay.LdName = GetFreeLdName(val);
            czgBay.LdInst = GetFreeLdInst(val);
            czgBay.Description = string.Format(
                                               CultureInfo.CurrentCulture,
                                               "{0} {1}",
                                               Resources.ControlModeSource_AddBay_Bay,
                                               num);
            CzgBays.Add(czgBay);

            return czgBay;
        }

        /// <summary>
        /// Throws for a bay that is not in the list; before the bay is dropped, an electronic
        /// lockey gets the same unset call a mode change would give.
        /// </summary>
        public void RemoveBay(CzgBay bay)
        {
            if (!CzgBays.Contains(bay))
                throw new ArgumentException(nameof(bay));

            if (bay.Lockey is ElectronicKey electronicKey)
                bay.OnUnsetKeyLockey(electronicKey);

            CzgBays.Remove(bay);
        }

        public int IndexOf(CzgBay bay)
        {
            return CzgBays.IndexOf(bay);
        }

        /// <summary>
        /// Index is read before removal, so the bay is reinserted one place earlier: in [A,B,C],
        /// moving C gives [A,C,B].
        /// </summary>
        public void UpBay(CzgBay bay)
        {
            if (!CzgBays.Contains(bay))
                throw new ArgumentException(nameof(bay));

            int index = bay.Index;
            CzgBays.Remove(bay);
            CzgBays.Insert(index - 1, bay);
        }

        /// <summary>
        /// Mirror of UpBay: in [A,B,C], moving B removes it and reinserts it at its old index plus
        /// one, giving [A,C,B].
        /// </summary>
        public void DownBay(CzgBay bay)
        {
            if (!CzgBays.Contains(bay))
                throw new ArgumentException(nameof(bay));

            int index = bay.Index;
            CzgBays.Remove(bay);
            CzgBays.Insert(index + 1, bay);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any removed indication block clears the lockey of every bay whose lockey type is Led;
        /// other block types are ignored.
        /// </summary>
        private void BlockListOnBlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            if (!(e.Element is CzgIndicationBlock)) return;
            foreach (CzgBay czgBay in CzgBays)
            {
                if (czgBay.LockeyType != ObjectTypesEnum.Led)
                    continue;
                czgBay.LockeyType = ObjectTypesEnum.None;
                czgBay.Lockey = null;
            }
        }

        private void BlockListOnBlockLzgChanged(object sender, CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock> e)
        {
            if (!(e.Element is CzgDigitalBlock newBlockLzg))
                return;
            // Only an IMOS fed by a receiving circuit can be affected; a null IMOS or any other
            // signal kind returns early.
            if (!(LocalControlImos?.DiscreteSignal is CzgReceptCircuitDiscreteSignal
                                                      localControlImosSignal))
                return;

            CzgReceptBlockCircuit2 receptCircuit = localControlImosSignal.ReceptCircuit;
            bool newContainsConnection = newBlockLzg.Circuits.Contains(receptCircuit)
                                         || newBlockLzg.ExtendedBlocks.Any(
                                             b => b.Circuits.Contains(receptCircuit));
            bool oldContainsConnection
                = e.Arguments.Any(b => b.Circuits.Contains(receptCircuit));
            // The IMOS is cleared only when the circuit was reachable through e.Arguments but not
            // through the new block or its extended blocks; if the circuit is present in both or
            // in neither, the IMOS stays set.
            if (!newContainsConnection && oldContainsConnection)
                LocalControlImos = null;
        }

        /// <summary>
        /// Clears the local control IMOS when the removed digital block has digital input circuits
        /// and its own circuits, or its extended blocks' circuits, include the IMOS receiving
        /// circuit.
        /// </summary>
        private void BlockListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            if (!(Owner.ControlModeSource.LocalControlImos?.DiscreteSignal
                  is CzgReceptCircuitDiscreteSignal localControlImosSignal))
                return;

            if (!(e.Element is CzgDigitalBlock block) || !block.ContainsDigitalInputCircuits || 
                !block.Circuits.Concat(block.ExtendedBlocks.SelectMany(b => b.Circuits))
                      .Contains(localControlImosSignal.ReceptCircuit))
                return;

            Owner.ControlModeSource.LocalControlImos = null;
        }

        public void UnsubscribeComponentHandlers()
        {
            Owner.BlockList.ElementRemovedTrigger -=
                this.BlockListOnElementRemovedTrigger;
            Owner.BlockList.BlockLzgChanged -= this.BlockListOnBlockLzgChanged;
        }

        /// <summary>
        /// Returns name if no bay uses it as LdName; otherwise scans CTRL1, CTRL2, and so on for
        /// the first free one. For example, bays CTRL1 and CTRL3 with candidate CTRL3 give CTRL2.
        /// </summary>
        private string GetFreeLdName(string name)
        {
            if (CzgBays.All(x => x.LdName != name))
                return name;
            foreach (int index in Enumerable.Range(1, int.MaxValue))
            {
                string nameIndexed = string.Format(CultureInfo.CurrentCulture, "{0}{1}", Ctrl, index);
                if (CzgBays.All(x => x.LdName != nameIndexed))
                    return nameIndexed;
            }

            throw new ArgumentOutOfRangeException(nameof(name));
        }

        /// <summary>
        /// Runs the same search over LdInst, so a bay's LdName and LdInst may differ.
        /// </summary>
        private string GetFreeLdInst(string name)
        {
            if (CzgBays.All(x => x.LdInst != name))
                return name;
            foreach (int index in Enumerable.Range(1, int.MaxValue))
            {
                string instIndexed = string.Format(CultureInfo.CurrentCulture, "{0}{1}", Ctrl, index);
                if (CzgBays.All(x => x.LdInst != instIndexed))
                    return instIndexed;
            }

            throw new ArgumentOutOfRangeException(nameof(name));
        }

        #endregion
    }
}
