/*
 * Holds the pattern collection with a count of patterns to add and a current selection, notifying
 * listeners through the inherited NotifyPropertyChanged when the count or selection is assigned.
 */
using AutoUnionOscilCore.ViewModel;
using System;
using System.Collections.ObjectModel;

namespace AutoUnionOscilCore.Model
{
	/// <summary>
	/// Настройки шаблонов
	/// </summary>
	[Serializable]
	public class PatternSettings : ObservableObject
	{
		private const int PatternsToAddMinCount = 1;
		private const int PatternsToAddMaxCount = 999;
		private int _patternCountToAdd;
		private Pattern _selected;

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public PatternSettings()
		{
			// Assigned through the setter, so the starting value is range-checked and raises a
			// notification.
			PatternCountToAdd = 1;
			Patterns = new ObservableCollection<Pattern>();
		}

		public ObservableCollection<Pattern> Patterns { get; set; }

		public int PatternCountToAdd
		{
			get => _patternCountToAdd;
			set
			{
				// For example, 0 throws here and 1000 at the next check; on either throw the
				// stored count stays as it was.
				if (value < PatternsToAddMinCount)
					throw new ArgumentOutOfRangeException("value",
						$"Количество добавляемых шаблонов не может быть меньше {PatternsToAddMinCount}.");
				if (value > PatternsToAddMaxCount)
					throw new ArgumentOutOfRangeException("value",
						$"Количество добавляемых шаблонов не может быть больше {PatternsToAddMaxCount}.");
				_patternCountToAdd = value;
				NotifyPropertyChanged(nameof(PatternCountToAdd));
			}
		}

		public Pattern Selected
		{
			get => _selected;
			set
			{
				_selected = value;
				NotifyPropertyChanged(nameof(Selected));
			}
		}
	}
}
