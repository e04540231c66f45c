/*
 * Represents a switching condition: a type plus a parameter list in which index strings are
 * resolved into objects from the owning config. For ImosAnalyzing the candidates are the config's
 * matrix inputs, and for GooseAnalyzing the items returned by GetDpsInGoose. Equals compares type,
 * parameter count and the parameters element by element.
 */
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Условие коммутации.
	/// </summary>
    [Serializable]
    public class CZGSwitchCondition : CZGObject
	{
        #region Properties

		/// <summary>
		/// Тип условия коммутации.
		/// </summary>
        public SwitchConditionType Type { get; set; }

		/// <summary>
		/// Количество параметров этого условия коммутации.
		/// </summary>
        public int ParamCount { get; private set; }

		/// <summary>
		/// Параметры условия коммутации.
		/// </summary>
        public CzgList<object> Parameters { get; private set; }

		#endregion

        #region Constructors
		/// <summary>
		/// Конструктор. Создает условия коммутации.
		/// </summary>
		/// <param name="owner">Владелец</param>
		/// <param name="type">Тип условия коммутации.</param>
		/// <param name="parameters">Параметры условия коммутации.</param>
        public CZGSwitchCondition(CZGSwitchConditionList owner, SwitchConditionType type, object[] parameters) : base(owner)
        {
            Type = type;
			ParamCount = parameters.Length;
			RegisterChildEntity(Parameters = new CzgList<object>(this));

			// Walks up through the owning phase and its switch to reach the config, so the list
			// must already belong to a phase whose switch is attached.
			var czgConfig = owner.Owner.OwningSwitch.Owner.Owner;
			var internalOscillograms = type == SwitchConditionType.ImosAnalyzing 
				? czgConfig.GetMatrixInputs().ToList<object>()
				: type == SwitchConditionType.GooseAnalyzing
					? czgConfig.GetDpsInGoose().ToList<object>()
					: null;

			foreach (object parameter in parameters)
            {
				object translatedParameter;
				var parameterText = parameter as string;
				// For the enum's zero value, or for non-string parameters, the value is stored
				// unchanged.
				if (type != default(SwitchConditionType) && parameterText != null)
				{
					// Strings are 1-based indices: "3" picks the third candidate, while "0" or an
					// index past the end gives null; non-numeric text makes int.Parse throw.
					var index = int.Parse(parameterText) - 1;
					translatedParameter = index >= 0 && internalOscillograms != null && index < internalOscillograms.Count
						? internalOscillograms[index]
						: null;
				}
				else
					translatedParameter = parameter;

                Parameters.Add(translatedParameter);
            }
            Parameters.AcceptChanges();
        }

		#endregion

        #region Methods

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            CZGSwitchCondition par = obj as CZGSwitchCondition;
            if (par == null)
                return false;

			var paramsAreEqual = true;

            // A missing list on either side makes the conditions unequal, and a null element
            // equals only null.
            if (Parameters != null && par.Parameters != null)
            {
                if (Parameters.Count != par.Parameters.Count)
                    return false;
                for (int i = 0; i < Parameters.Count; i++)
                    paramsAreEqual = paramsAreEqual && ((Parameters[i] == null && par.Parameters[i] == null)
                        || (Parameters[i] != null && Parameters[i].Equals(par.Parameters[i])));
            }
            else
            {
                return false;
            }

            return par.Type == Type && par.ParamCount == ParamCount && paramsAreEqual;
        }

        public override int GetHashCode()
        {
            // Combines the type, the count and the list object's own hash code with XOR.
            return Type.GetHashCode() ^ ParamCount.GetHashCode() ^ Parameters.GetHashCode();
        }

        #endregion
    }
}
