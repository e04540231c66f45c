using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace Arm4.View
{
	/// <summary>
	/// Элемент списка(распределённого по вкладками).
	/// </summary>
	abstract class ItemViewModel : ViewModelBase
	{
		/// <summary>
		/// Наименование элемента.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Вкладки.
		/// </summary>
		public List<ParameterViewModelBase> Settings { get; protected set; }

		/// <summary>
		/// Обновить данные в моделлях.
		/// </summary>
		public virtual void Update()
		{ }
	}
}
