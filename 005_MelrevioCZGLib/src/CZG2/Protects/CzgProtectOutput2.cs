/*
 * Models a protect's outputs. The list wraps each LzgProtectOutput2 of the source protect in a
 * CzgProtectOutput2. Each output adds a stored Used flag on top of the read-only LZG data it
 * delegates to. Changes to Used or to the name are reported to the protect's owner through
 * OnProtectOutputUsingChanged and OnProtectOutputNameChanged. SrabBit numbers an output across the
 * whole protects list, and the FSAddress properties build address strings whose format depends on
 * the configuration's CzgVersion.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Melrevio.CZGLib.CZG2.Protects
{
    /// <summary>
    /// Список выходов защиты
    /// </summary>
    [System.Serializable]
    public class CzgProtectOutputsList2 : CzgProtectChildElementsContainer<CzgProtectOutput2>
    {
        private CzgProtect2 czgProtect2;
/// <summary>
/// Выхода, добавленные в конфигурацию
/// </summary>
        public IList<CzgProtectOutput2> UsedOutputs
        {
            // Filters on each call and returns a new list, so the result is a snapshot that does
            // not follow later changes to Used.
            get { return this.Where(item => item.Used).ToList(); }
        }

        public CzgProtectOutputsList2(CzgProtect2 owner, LzgProtect2 lzgProtect)
            : base(owner)
        {
            czgProtect2 = owner;
            // Outputs are added in the order of lzgProtect.Outputs.
            foreach (LzgProtectOutput2 lzgOutput in lzgProtect.Outputs)
                Add(new CzgProtectOutput2(lzgOutput));
        }
        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + czgProtect2.Name;
        }
    }

    /// <summary>
    /// Выход защиты
    /// </summary>
    [System.Serializable]
    public class CzgProtectOutput2 : CzgProtectChildElement<CzgProtectOutputsList2>, ICzgProtectOutput
    {
        public ICzgParameter<bool> Used_Param { get; private set; }

        public bool Used
        {
            get { return GetCzgParameterValue(Used_Param); }
            set
            {
                // Only a real change writes the parameter and raises OnUsingChanged, so assigning
                // the current value notifies no one.
                if (Used_Param.Value != value)
                {
                    SetCzgParameterValue(Used_Param, value);
                    OnUsingChanged();
                }
            }
        }

        public LzgProtectOutput2 LzgOutput { get; private set; }
        /// <summary>
        /// Вычисляемый номер бита срабатывания
        /// <remarks>расчет выполняется перебором всех бит последовательно</remarks>
        /// </summary>
        public int SrabBit
        {
            get
            {
                // Owner is the outputs list, Owner.Owner is the protect and Owner.Owner.Owner is
                // the protects list that holds it.
                CzgProtectsList2 protectsList = Owner.Owner.Owner;
                CzgProtect2 ownerProtect = Owner.Owner;

                // Sums OutputCount of every protect before the owning one in the list and adds
                // this output's Index. For example, preceding protects with 3 and 5 outputs and
                // Index 2 give bit 10. If the owning protect is not in the list, TakeWhile runs
                // over all of it.
                var result = protectsList
                    .TakeWhile(protectItem => protectItem != ownerProtect)
                    .Sum(protectItem => protectItem.OutputCount) + Index;
                return result;
            }
        }

        public string FSAddress
        {
            get
            {
                // The named format needs the whole chain up to the configuration to read
                // CzgVersion; any missing link falls back to the numbered format below.
                if (this.Owner != null && this.Owner.Owner != null)
                {
                    var protect = this.Protect;
                    if (protect != null && protect.Owner != null && protect.Owner.Owner != null
                        && protect.Owner.Owner.CzgVersion >= (CZGVersion)"4.1.1.0")
                    {
                        return string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}_{1}",
                            protect.FSLabel,
                            Regex.Replace(this.Name, @"(\s|\.)+", " ").Trim().Replace(' ', '_'));
                    }
                }
                
                // Older versions, or an incomplete owner chain, use the label and the one-based
                // position, e.g. "P1.3" for Index 2.
                return string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}.{1}", this.Protect.FSLabel, Index + 1);
            }
        }

        /// <summary>
        /// Same rule as FSAddress, built from FSLabelRu and NameRu.
        /// </summary>
        public string FSAddressRu
        {
            get
            {
                if (this.Owner != null && this.Owner.Owner != null)
                {
                    var protect = this.Protect;
                    if (protect != null && protect.Owner != null && protect.Owner.Owner != null
                        && protect.Owner.Owner.CzgVersion >= (CZGVersion)"4.1.1.0")
                    {
                        return string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}_{1}",
                            protect.FSLabelRu,
                            Regex.Replace(this.NameRu, @"(\s|\.)+", " ").Trim().Replace(' ', '_'));
                    }
                }
                
                return string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}.{1}", this.Protect.FSLabelRu, Index + 1);
            }
        }

        /// <summary>
        /// Same rule as FSAddress, built from FSLabelEn and NameEn.
        /// </summary>
        public string FSAddressEn
        {
            get
            {
                if (this.Owner != null && this.Owner.Owner != null)
                {
                    var protect = this.Protect;
                    if (protect != null && protect.Owner != null && protect.Owner.Owner != null
                        && protect.Owner.Owner.CzgVersion >= (CZGVersion)"4.1.1.0")
                    {
                        return string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}_{1}",
                            protect.FSLabelEn,
                            Regex.Replace(this.NameEn, @"(\s|\.)+", " ").Trim().Replace(' ', '_'));
                    }
                }
                
                return string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}.{1}", this.Protect.FSLabelEn, Index + 1);
            }
        }

        /// <summary>
        /// Same rule as FSAddress, built from FSLabelEs and NameEs.
        /// </summary>
        public string FSAddressEs
        {
            get
            {
                if (this.Owner != null && this.Owner.Owner != null)
                {
                    var protect = this.Protect;
                    if (protect != null && protect.Owner != null && protect.Owner.Owner != null
                        && protect.Owner.Owner.CzgVersion >= (CZGVersion)"4.1.1.0")
                    {
                        return string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}_{1}",
                            protect.FSLabelEs,
                            Regex.Replace(this.NameEs, @"(\s|\.)+", " ").Trim().Replace(' ', '_'));
                    }
                }
                
                return string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}.{1}", this.Protect.FSLabelEs, Index + 1);
            }
        }

        public bool RegistrationAndStartOscillographyEnabled
        {
            get { return LzgOutput.RegistrationAndStartOscillographyEnabled; }
        }

        public string Iec61850Name
        {
            get { return LzgOutput.Iec61850Name; }
        }

        public string Name
        {
            get { return LzgOutput.Name; }
        }

        /// <summary>
        /// The Ru, En and Es names read the variants of Name_Param directly, while Name reads
        /// LzgOutput.Name.
        /// </summary>
        public string NameRu
        {
            get { return LzgOutput.Name_Param.Ru; }
        }

        public string NameEn
        {
            get { return LzgOutput.Name_Param.En; }
        }

        public string NameEs
        {
            get { return LzgOutput.Name_Param.Es; }
        }

        
        /// <summary>
        /// Notification needs both the protect and its owner; an output not yet attached to a
        /// protect changes without notifying anyone.
        /// </summary>
        void OnUsingChanged()
        {
            if (Protect!=null && Protect.Owner != null)
            {
                Protect.Owner.OnProtectOutputUsingChanged(this);
            }
        }
        /// <summary>
        /// Вызов события
        /// </summary>
        protected override void OnNameChanged()
        {
            if (Protect != null && Protect.Owner != null)
            {
                Protect.Owner.OnProtectOutputNameChanged(this);
            }
        }

        public CzgProtectOutput2(LzgProtectOutput2 lzgOutput)
        {
            LzgOutput = lzgOutput;
            // Used starts as true, and AcceptChanges then takes that state as the unchanged
            // baseline.
            Used_Param = CreateCzgParameter(true);
            AcceptChanges();
        }
        public override string GetPath()
        {
            // The path is the list's path plus this output's Name.
            return Owner.GetPath() + Features.PathSeparationSymbol + Name;
        }
    }
}
