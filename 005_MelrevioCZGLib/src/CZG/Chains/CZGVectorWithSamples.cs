using System;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Chains
{
	/// <summary>Векторы с выборками</summary>
	[Serializable]
	public abstract class CZGVectorWithSamples : CZGVector
	{
		#region Fields
		private CZGVectorSampleList m_Samples;
		#endregion
		#region Public properties
		/// <summary>Параметр, определяющий поведение для установки выборок  для данного сигнала</summary>
		public CZGVectorSamplesSettingRule SamplesSettingRule
		{
			get { return GetCzgParameterValue(SamplesSettingRule_Param); }
			set { SetCzgParameterValue(SamplesSettingRule_Param, value); }
		}

		/// <summary>Выборки повреждения</summary>
		public CZGVectorSampleList Samples { get { return m_Samples; } }
        private ICzgParameter<CZGVectorSamplesSettingRule> SamplesSettingRule_Param;
		#endregion
		#region Constructors
		/// <summary>Конструктор</summary>
		/// <param name="owner">Владелец  данного вектора</param>
		/// <param name="name">Имя для установки</param>
		/// <param name="vectorType">Тип вектора</param>
		protected CZGVectorWithSamples(CZGVectorList owner, string name, CZGVectorType vectorType)
			: base(owner, name, vectorType)
		{
            // A new vector starts with the Auto rule for setting samples.
            SamplesSettingRule_Param = CreateCzgParameter(CZGVectorSamplesSettingRule.Auto);
			RegisterChildEntities(m_Samples = new CZGVectorSampleList(this));
		}
		#endregion
        #region Overrides methods
		/// <summary>Определяет, должны ли быть скопированы выборки из защиты</summary>
		/// <param name="protect">защита</param>
		/// <returns></returns>
        internal virtual bool IsSamplesMustBeCopiedFrom(CZGProtect protect)
        {
            // A protect needs this vector's samples when any of its bound inputs resolves, through
            // averaging or similar wrappers, to this vector. Unbound inputs are skipped.
            foreach (CZGProtectInput input in protect.InputList)
                if (input.Binding != null && input.Binding.GetVectorWithSamples() == this)
                    return true;
            return false;
        }

		/// <summary>Определяет, должны ли быть скопированы выборки данного объекта в вектор</summary>
		/// <param name="vector">вектор</param>
		/// <returns></returns>
        internal abstract bool IsSamplesMustBeCopiedToVector(CZGVectorWithSamples vector);
        #endregion
        #region Internal methods
		/// <summary>Скопировать выборки</summary>
		/// <param name="vector">вектор, выборки которого копирует данный объект</param>
        internal void CopySamplesFrom(CZGVectorWithSamples vector)
        {
            // Merges rather than replaces: existing samples stay, duplicates are ignored, and an
            // out-of-range index throws from Add.
            foreach(int samp in vector.Samples)
                Samples.Add(samp);
        }

		/// <summary>Скопировать выборки</summary>
		/// <param name="protect">защита, выборки которой содержатся в данном объекте</param>
		internal void CopySamplesFrom(CZGProtect protect)
        {
            // Each protect sample value must lie within this list's range, or Add throws and the
            // copy stops part way.
            foreach (CZGProtectSample samp in protect.SampleList)
                Samples.Add(samp.Value);
        }
        /// <summary>
        /// A vector that carries samples resolves to itself, which ends the lookup that other
        /// vector kinds pass on to their source.
        /// </summary>
        internal override CZGVector GetVectorWithSamples()
        {
            return this;
        }
		#endregion
    }
}
