/*
 * Represents one user-defined impedance vector that pairs a voltage chain with a current chain of
 * the owner UserZViewModel. On each timer tick, UpdateValues recomputes apparent, active and
 * reactive power and the impedance magnitude and angle from the two chains, and the vector-diagram
 * members expose the results. Chain choices and color are written through to the user settings'
 * UserZVectors at the zero-based position Index - 1.
 */
using System;
using System.Linq;
using System.Windows.Media;

namespace Arm4.View
{
    internal sealed class UserZItemViewModel : ViewModelBase<UserZViewModel>, IVector
    {
        /// <summary>
        /// Gives the one-based position in the owner's list, or 0 while the item is not in Items.
        /// </summary>
        public int Index => Owner.Items.IndexOf(this)+1;

        ChainViewModel _current;
        public ChainViewModel Current
        {
            get { return _current; }
            set
            {
                _current = value;
                // Only a non-null chain is saved, so clearing the selection leaves the stored
                // index unchanged.
                if (value!=null) MainViewModel.Instance.UserSettings.UserZVectors.SetIIndex(Index-1, value.Chain.Index);
                OnPropertyChanged("Current");
            }
        }
        /// <summary>
        /// Returns -1 when no current chain is selected.
        /// </summary>
        public int CurrentIndex => Current?.Chain?.Index ?? -1;

        
        ChainViewModel _voltage;
        public ChainViewModel Voltage
        {
            get { return _voltage; }
            set
            {
                _voltage = value;
                if (value != null) MainViewModel.Instance.UserSettings.UserZVectors.SetUIndex(Index - 1, value.Chain.Index);
                OnPropertyChanged("Voltage");
            }
        }
        public int VoltageIndex => Voltage?.Chain?.Index ?? -1;

        public double ZValue { get; set; }
        public double Angle { get; set; }
        public double P { get; set; }
        public double Q { get; set; }
        /// <summary>
        /// Values at or beyond the float range, such as the float.MaxValue used for zero current,
        /// display as infinity. Finite values show two decimals, so 12.345 shows as 12.35.
        /// </summary>
        public string ZValueToString => Math.Abs(ZValue) < float.MaxValue ? string.Format("{0:F2}", ZValue) : ZValue >= float.MinValue ? "∞" : "-∞";

        

        public double VectorWidth { get; set; } = 1;

        public UserZItemViewModel(UserZViewModel owner) : base(owner)
        {
            Current = Owner.Currents.FirstOrDefault();
            Voltage = Owner.Voltages.FirstOrDefault();
        }

        public UserZItemViewModel(UserZViewModel owner, int uIndex, int iIndex) : base(owner)
        {
            // If a stored chain index has no matching chain, the property stays null, UpdateValues
            // does nothing and the vector is hidden from the diagram.
            Voltage = Owner.Voltages.FirstOrDefault(c => c.Chain.Index == uIndex);
            Current = Owner.Currents.FirstOrDefault(c => c.Chain.Index == iIndex);
        }

        public void UpdateValues(double baseAngle)
        {
            if (Voltage == null || Current == null) return;
            Voltage.UpdateValues(baseAngle);
            Current.UpdateValues(baseAngle);

            // Power uses the absolute phase difference, so Q is not negative for differences up to
            // 180 degrees. For example, ValueOfTrans of 100 on the current chain and 10000 on the
            // voltage chain give S = 1, and a 60 degree difference then gives P = 0.5 and Q ≈
            // 0.866.
            var diff = Math.Abs(Current.Angle - Voltage.Angle);
            var diffRad = Math.PI * diff / 180;

            var S = Current.ValueOfTrans * Voltage.ValueOfTrans * 0.000001;
            P = S * Math.Cos(diffRad);
            Q = S * Math.Sin(diffRad);

            // A zero current makes the ratio undefined, and because the test below then sees 0,
            // ZValue becomes float.MaxValue.
            if (Current.Value != 0) ZValue = Voltage.Value / Current.Value;
            else ZValue = Current.Value >= 0 ? float.MaxValue : float.MinValue;
            Angle = Voltage.Angle - Current.Angle;

            // Converts the impedance angle for the diagram; for example, an Angle of 30 gives a
            // VectorAngle of -120.
            VectorAngle = -(Angle+90);

            OnPropertyChanged("P");
            OnPropertyChanged("Q");
            OnPropertyChanged("ZValueToString");
        }

        #region IVector
        public string VectorName => $"Z{Index} ({Voltage.Chain.FullName}, {Current.Chain.FullName})"; 
        public double VectorAngle { get; set; }

        public Color Color
        {
            get => MainViewModel.Instance.UserSettings.UserZVectors.GetColor(Index-1);
            set => MainViewModel.Instance.UserSettings.UserZVectors.SetColor(Index-1, value);
        }
        /// <summary>
        /// Items created by Add get a Transparent color, so they stay off the diagram until a color
        /// is chosen.
        /// </summary>
        public bool ShowOnVectorDiagram => Voltage != null && Current != null && !Color.Equals(Colors.Transparent);

        /// <summary>
        /// Вызывать после изменения цвета или индекса
        /// </summary>
        public void UpdateVector()
        {
            OnPropertyChanged("Index");
            OnPropertyChanged("VectorName");
            OnPropertyChanged("VectorWidth");
            OnPropertyChanged("VectorAngle");
            OnPropertyChanged("Color");
        }
        #endregion
    }
}
