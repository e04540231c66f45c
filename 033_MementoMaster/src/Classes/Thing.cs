using System;
using System.Collections.Generic;
using System.Linq;

using MementoMaster.Interfaces;

namespace MementoMaster.Classes
{
    /// <summary>
    /// Represents a thing that can be stored and restored from memento.
    /// Stores the subordinate particles.
    /// </summary>
    public abstract class Thing: Particle
    {
        /// <summary>
        /// Order of registration is the key that matches sub particles to their mementos on
        /// restore.
        /// </summary>
        protected readonly List<Particle> m_SubParticles = new List<Particle>();

        public EventHandler BeforeSnapshotHandler;

        /// <summary>
        /// Create new parameter instance.
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="defVal">Default value.</param>
        /// <param name="verifyer">Verification algorithm.</param>
        /// <returns>New parameter instance.</returns>
        protected Parameter<T> CreateParameter<T>(T defVal, IValueVerifyer verifyer = null)
        {
            // The default is assigned through Value, so a read only parameter would throw here; it
            // is not yet read only.
            var p = CreateParameter<T>();
            p.Value = defVal;
            p.ValueVerifyer = verifyer;
            return p;
        }

        /// <summary>
        /// Create new parameter instance.
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="defVal">Default value.</param>
        /// <param name="verifyDelegate">Verification algorithm.</param>
        /// <returns>New parameter instance.</returns>
        protected Parameter<T> CreateParameter<T>(T defVal, VerifyDelegate verifyDelegate)
        {
            var p = CreateParameter<T>();
            p.Value = defVal;
            p.VerifyDelegate = verifyDelegate;
            return p;
        }

        /// <summary>
        /// Create new writable parameter instance.
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="defVal">Default value.</param>
        /// <param name="allowedValues">Semi-readonly set of values.</param>
        /// <returns>New parameter instance.</returns>
        protected Parameter<T> CreateParameter<T>(T defVal, IEnumerable<T> allowedValues)
        {
            var p = CreateParameter<T>();
            p.Value = defVal;
            // Allowed values are stored only and not enforced by Value's setter.
            p.AllowedValues.AddRange(allowedValues);
            return p;
        }

        /// <summary>
        /// Create new parameter instance.
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="verifyer">Verification algorithm.</param>
        /// <returns>New parameter instance.</returns>
        protected Parameter<T> CreateParameter<T>(IValueVerifyer verifyer = null)
        {
            var p = new Parameter<T>(verifyer);
            // Each parameter created here is captured in snapshots automatically.
            RegisterSubParticle(p);
            return p;
        }

        protected void RegisterSubParticles(params Particle[] subParticles)
        {
            RegisterSubParticlesCollection(subParticles);
        }

        protected void RegisterSubParticlesCollection(IEnumerable<Particle> subParticles)
        {
            // Each item is registered through RegisterSubParticle.
            foreach (var p in subParticles)
                RegisterSubParticle(p);
        }

        protected void RegisterSubParticle(Particle subParticle)
        {
            m_SubParticles.Add(subParticle);
        }

        protected void UnregisterSubParticle(Particle subParticle)
        {
            m_SubParticles.Remove(subParticle);
        }

        protected internal override Memento GetMemento()
        {
            var mol = new ThingMemento(this);
            // Sub particle mementos follow m_SubParticles order; restore pairs them by position.
            mol.SubParticleMementoList.AddRange(m_SubParticles.Select(item => item.GetMemento()));
            return mol;
        }

        protected internal override void OnBeforeSnapshot()
        {
            m_SubParticles.ForEach(sp => sp.OnBeforeSnapshot());
            // Runs after sub particles so the handler sees their updated state.
            BeforeSnapshotHandler?.Invoke(this, null);
        }

        protected internal override void RestoreFromMemento(Memento memento)
        {
            var mol = (ThingMemento)memento;
            // A memento of another thing is rejected; a null Thing is accepted.
            if (mol.Thing != null && mol.Thing != this) throw new ArgumentException("Restore from memento");
            for (int i = 0; i < m_SubParticles.Count; i++)
            {
                // Extra sub particles registered after the snapshot keep their current state.
                if (i < mol.SubParticleMementoList.Count) m_SubParticles[i].RestoreFromMemento(mol.SubParticleMementoList[i]);
            }
        }

        protected internal virtual Memento GetMementoOneLayer()
        {
            return new Memento();
        }

        protected internal virtual void RestoreFromMementoOneLayer(Memento memento)
        {
        }
    }

    /// <summary>
    /// Memento of a Thing: sub particle states by position plus the owner and a display label.
    /// </summary>
    public class ThingMemento: Memento
    {
        public List<Memento> SubParticleMementoList { get; private set; }
        public List<Memento> OneLayerSubParticleMementoList { get; private set; }
        public Thing Thing { get; private set; }
        public string TimeMessagePoint { get; private set; }

        public ThingMemento(Thing mol)
        {
            SubParticleMementoList = new List<Memento>();
            OneLayerSubParticleMementoList = new List<Memento>();
            Thing = mol;
            TimeMessagePoint = string.Empty;
        }

        public override void InitTimePoint(string cmd)
        {
            // Uses local time from DateTime.Now, so the text depends on machine culture and time
            // zone.
            TimeMessagePoint = $"{DateTime.Now.ToString()} - {cmd}";
        }
    }
}
