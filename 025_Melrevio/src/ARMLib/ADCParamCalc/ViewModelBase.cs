/*
 * Base for the view models here: it raises PropertyChanged either by name or from a lambda naming
 * the property. It also gives each instance a logger and an UpdateLock object, which derived code
 * locks around device calls.
 */
using NLog;
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Melrevio.ARMLib.ADCParamCalc
{
	public class ViewModelBase : INotifyPropertyChanged
	{
		public Logger Log = LogManager.GetLogger("Melrevio.ARM");

		protected internal object UpdateLock = new object();

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Вызывает событие PropertyChanged
		/// </summary>
		/// <param name="propName">имя свойства</param>
		public void NotifyPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}

		protected void RaisePropertyChanged<T>(Expression<Func<T>> selectorExpression)
		{
			if (selectorExpression == null)
				throw new ArgumentNullException("selectorExpression");
			// A value-type property wrapped in a conversion arrives as a UnaryExpression, so its
			// operand is unwrapped to reach the member. Anything else, such as a method call, is
			// rejected.
			var body = selectorExpression.Body as MemberExpression;
			if (body == null)
			{
				var ubody = selectorExpression.Body as UnaryExpression;
				if (ubody != null)
					body = ubody.Operand as MemberExpression;
			}
			if (body == null)
				throw new ArgumentException("The body must be a member expression");
			OnPropertyChanged(body.Member.Name);
		}

		#endregion
	}
}
