/*
 * Holds the hardware-synchronization settings of the device software: which receiving circuit
 * supplies the sync signal, which signal edge is fixed, a time delay, a calibration value and an
 * on/off switch. Each value lives in its own parameter object created in the constructor. The
 * plain properties only forward reads and writes to those objects, so every change goes through
 * the parameter helpers. The object belongs to the CZGSoft passed in as owner.
 */
using System;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Аппаратная синхронизация
    /// </summary>
    [Serializable]
    public class CZGHardwareSynchronization : CZGObject
    {
        /// <summary>
        /// Starting value of TimeDelay_Param; as a constant it affects only objects created after
        /// it changes.
        /// </summary>
        public const int DefaultTimeDelay = 10;

        public const int DefaultCalibration = 1;

        public ICzgParameter<CZGReceptCircuit> SyncSignalSourceReceptCircuit_Param
        {
            get;
            private set;
        }

        public ICzgParameter<HardwareSyncSignalEdge> FixSyncSignalEdge_Param
        {
            get;
            private set;
        }

        public ICzgParameter<int> TimeDelay_Param
        {
            get;
            private set;
        }

        public ICzgParameter<int> Calibration_Param
        {
            get;
            private set;
        }

        public ICzgParameter<bool> SyncEnable_Param
        {
            get;
            private set;
        }

        public CZGReceptCircuit SyncSignalSourceReceptCircuit
        {
            get { return this.GetCzgParameterValue(SyncSignalSourceReceptCircuit_Param); }
            set { this.SetCzgParameterValue(SyncSignalSourceReceptCircuit_Param, value); }
        }

        public HardwareSyncSignalEdge FixSyncSignalEdge
        {
            get { return this.GetCzgParameterValue(FixSyncSignalEdge_Param); }
            set { this.SetCzgParameterValue(FixSyncSignalEdge_Param, value); }
        }

        public int TimeDelay
        {
            get { return this.GetCzgParameterValue(TimeDelay_Param); }
            set { this.SetCzgParameterValue(TimeDelay_Param, value); }
        }

        public int Calibration
        {
            get { return this.GetCzgParameterValue(Calibration_Param); }
            set { this.SetCzgParameterValue(Calibration_Param, value); }
        }

        public bool SyncEnable
        {
            get { return this.GetCzgParameterValue(SyncEnable_Param); }
            set { this.SetCzgParameterValue(SyncEnable_Param, value); }
        }      

        /// <summary>
        /// Создает аппаратную синхронизацию
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CZGHardwareSynchronization(CZGSoft owner)
            : base(owner)
        {
            // The source circuit and the enable flag take their type defaults, so synchronization
            // starts switched off. The negative edge is fixed, and delay and calibration take the
            // constants above.
            SyncSignalSourceReceptCircuit_Param = CreateCzgParameter<CZGReceptCircuit>();
            FixSyncSignalEdge_Param = CreateCzgParameter(HardwareSyncSignalEdge.Negative);
            TimeDelay_Param = CreateCzgParameter(DefaultTimeDelay);
            Calibration_Param = CreateCzgParameter(DefaultCalibration);
            SyncEnable_Param = CreateCzgParameter<bool>();
        }
    }
}
