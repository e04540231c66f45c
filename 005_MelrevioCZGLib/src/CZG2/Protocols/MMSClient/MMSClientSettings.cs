/*
 * Holds the MMS client model as one component of the configuration and links the model's container
 * events to this component. Assigning MMSClient moves the handler subscriptions from the old
 * model's container to the new one. Most container events are passed on through this class's own
 * events. Path changes instead update the FCDA's internal address from the calculated measurings.
 * Accept, decline and snapshot calls are forwarded to the model after the base handling.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.IEC61850Model;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    [Serializable]
    public class MMSClientSettings : CzgComponent2
    {
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// These events re-raise the container's events with the original sender and arguments, so
        /// subscribers need not track model replacement.
        /// </summary>
        public event EventHandler FcdaExtRefAdded;
        public event EventHandler FcdaParameterChanged;
        public event EventHandler FcdaExtRefRemoved;
        public event EventHandler ElementRemoved;

        public const String _ComponentName = "MMSClient";

        public CZGParameter<Melrevio.CZGLib.IEC61850Model.MMSClient> MMSClientParam;

        public CzgChildObjectList<MmsClientVariableTableModal> MmsClientVariableTableModalList { get; private set;}

        public MMSClientSettings(CzgConfig2 owner)
            : base(owner)
        {
            if (owner.LZGConfig.LZGVersion < (CZG.Version.CZGVersion)"4.1.0.9") return;

            this.MMSClientParam = new MemMasterParameter<Melrevio.CZGLib.IEC61850Model.MMSClient>();
            this.RegisterChildEntity(this.MMSClientParam);

            this.RegisterChildEntity(this.MmsClientVariableTableModalList = new CzgChildObjectList<MmsClientVariableTableModal>(this));
        }


        protected internal override void DeclineChanges()
        {
            base.DeclineChanges();
            this.MMSClient?.DeclineChanges();
        }

        protected internal override void AcceptChanges()
        {
            base.AcceptChanges();
            this.MMSClient?.AcceptChanges();
        }

        /// <summary>
        /// Getter and setter both treat a missing parameter as "no client". Reading returns null
        /// and writing is ignored.
        /// </summary>
        public Melrevio.CZGLib.IEC61850Model.MMSClient MMSClient
        {
            get
            {
                return MMSClientParam?.Value;
            }
            set
            {
                // Returning early on the same value stops the handlers below from being subscribed
                // twice to one container.
                if (MMSClientParam == null || MMSClientParam.Value == value) return;

                // Handlers are removed from the old container before the value is replaced, so a
                // discarded model no longer raises events through this component.
                if (MMSClientParam.Value != null)
                {
                    MMSClientParam.Value.Container.FcdaExtRefAdded -= this.ContainerOnFcdaExtRefAdded;
                    MMSClientParam.Value.Container.FcdaParameterChanged -= this.ContainerOnFcdaParameterChanged;
                    MMSClientParam.Value.Container.FcdaExtRefRemoved -= this.ContainerOnFcdaExtRefRemoved;
                    MMSClientParam.Value.Container.FcdaPathChanged -= ContainerOnFcdaPathChanged;
                    MMSClientParam.Value.Container.ElementRemovedHandler -= this.ContainerOnElementRemovedHandler;
                }

                MMSClientParam.Value = value;

                if (MMSClientParam.Value != null)
                {
                    MMSClientParam.Value.Container.FcdaExtRefAdded += this.ContainerOnFcdaExtRefAdded;
                    MMSClientParam.Value.Container.FcdaParameterChanged += this.ContainerOnFcdaParameterChanged;
                    MMSClientParam.Value.Container.FcdaExtRefRemoved += this.ContainerOnFcdaExtRefRemoved;
                    MMSClientParam.Value.Container.FcdaPathChanged += this.ContainerOnFcdaPathChanged;
                    MMSClientParam.Value.Container.ElementRemovedHandler += this.ContainerOnElementRemovedHandler;
                }
            }
        }

        private void ContainerOnElementRemovedHandler(object sender, EventArgs e)
        {
            this.ElementRemoved?.Invoke(sender, e);
        }

        private void ContainerOnFcdaExtRefRemoved(object sender, EventArgs e)
        {
            FcdaExtRefRemoved?.Invoke(sender, e);
        }

        private void ContainerOnFcdaParameterChanged(object sender, EventArgs e)
        {
            FcdaParameterChanged?.Invoke(sender, e);
        }

        private void ContainerOnFcdaExtRefAdded(object sender, EventArgs e)
        {
            FcdaExtRefAdded?.Invoke(sender, e);
        }

        private void ContainerOnFcdaPathChanged(object sender, EventArgs e)
        {
            // Skipped while the configuration is loading, when there is no owner, or when the
            // sender is not an MMS_Fcda.
            if (this.Owner == null || this.Owner.ConfigState == CzgConfigState.Loading || !(sender is MMS_Fcda fcda)) return;
            // Spaces are removed from each formula before the search. The first calculated
            // measuring whose formula contains the resource pattern filled with this FCDA's path
            // is used.
            var measuring =
                this.Owner.CalculatedMeasuringList.FirstOrDefault(x =>
                    x.SmartFormula.Replace(" ", String.Empty).Contains(String.Format(CultureInfo.InvariantCulture, Resources.SyncMmsFcdaIntAddr_GetMmsClientVar___0___, fcda.Path)));
            // With no matching measuring, intAddr is cleared to an empty string rather than kept.
            fcda.intAddr = measuring?.ImosGroupNumber ?? String.Empty;
        }

        internal void Snapshot()
        {
            // Does nothing when there is no client model.
            this.MMSClient?.Snapshot(String.Empty);
        }
    }
}
