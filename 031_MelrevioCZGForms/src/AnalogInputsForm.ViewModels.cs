/*
 * Presents the form's CZG chains to Windows Forms data binding through small view models. A
 * general model covers any chain, and separate models cover real, calculated and decimation
 * chains. Each model holds the form and the chain it shows. Getters read straight from the chain.
 * Setters skip unchanged values, pass real changes to one of the form's Change methods, and then
 * raise PropertyChanged so bound controls read the chain again. Assigning a new chain raises a
 * notification for every property the model exposes.
 */
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG;
using System.ComponentModel;

namespace Melrevio.CZGForms
{
    public partial class AnalogInputsForm : CZGDocumentView
    {
        /// <summary>
        /// Holds a value together with the object to display for it, so the two travel as one item.
        /// </summary>
        private class DisplayValuePair<TDisplay, TValue>
        {
            public TDisplay Display { get; set; }
            public TValue Value { get; set; }

            public DisplayValuePair(TDisplay display, TValue value)
            {
                Display = display;
                Value = value;
            }
        }

        /// <summary>
        /// Exposes the fields shared by all chain kinds: name, kind label, oscillography flag and
        /// frequency group. FrequencyGroup applies only to real chains.
        /// </summary>
        private class CzgChainViewModel : INotifyPropertyChanged
        {
            /// <summary>
            /// These strings must match the property names exactly, because PropertyChanged
            /// subscribers match properties by name.
            /// </summary>
            public const string PropertyName_Name = "Name";
            public const string PropertyName_ChainType = "ChainType";
            public const string PropertyName_Oscillography = "Oscillography";
            public const string PropertyName_FrequencyGroup = "FrequencyGroup";

            private readonly AnalogInputsForm m_View;
            private CZGChain m_Chain;

            /// <summary>
            /// Replacing the chain raises all four notifications so every bound control shows the
            /// new chain's values. The setter does not compare old and new, so assigning the same
            /// chain notifies again.
            /// </summary>
            public CZGChain Chain
            {
                get { return m_Chain; }
                set 
                { 
                    m_Chain = value;
                    NotifyPropertyChanged(PropertyName_Name);
                    NotifyPropertyChanged(PropertyName_ChainType);
                    NotifyPropertyChanged(PropertyName_Oscillography);
                    NotifyPropertyChanged(PropertyName_FrequencyGroup);
                }
            }

            public string Name
            {
                // Returns an empty string when no chain is assigned. The setter below dereferences
                // Chain without a check, so it expects a chain to be set.
                get { return (Chain != null ? Chain.Name : string.Empty); }
                set
                {
                    // Uses an ordinal comparison, so a change in letter case alone still counts as
                    // a rename and goes to the form.
                    if (string.CompareOrdinal(Chain.Name, value) != 0)
                    {
                        m_View.ChangeChainName(Chain, value);
                        NotifyPropertyChanged(PropertyName_Name);
                    }
                }
            }
            public string ChainType
            {
                get
                {
                    // Maps the chain kind to a text taken from the resources. Any CZGChainType
                    // value not listed in the switch leaves the result as an empty string.
                    if (Chain == null) return string.Empty;

                    string str = "";
                    switch (Chain.ChainType)
                    {
                        case CZGChainType.Real:
                            str = Properties.Resources.CzgChainViewModel_ChainType_Реальная;
                            break;
                        case CZGChainType.Calculated:
                            str = Properties.Resources.CzgChainViewModel_ChainType_Вычисляемая;
                            break;
                        case CZGChainType.Decimation:
                            str = Properties.Resources.CzgChainViewModel_ChainType_Прореживаемая;
                            break;
                    }

                    return str;
                }
            }
            public bool Oscillography
            {
                get { return (Chain != null ? Chain.Oscillography : false); }
                set
                {
                    if (Chain.Oscillography != value)
                    {
                        m_View.ChangeChainOscillography(Chain, value);
                        NotifyPropertyChanged(PropertyName_Oscillography);
                    }
                }
            }
            public int FrequencyGroup
            {
                get
                {
                    // Only real chains have a frequency group. For any other chain kind, or with
                    // no chain, the getter returns 0.
                    var realChain = m_Chain as CZGRealChain;
                    return realChain != null ? realChain.FrequencyGroup : 0;
                }
                set
                {
                    // For a non-real chain the assignment is silently dropped, and no notification
                    // is raised.
                    var realChain = m_Chain as CZGRealChain;
                    if (realChain != null)
                    {
                        if (realChain.FrequencyGroup != value)
                        {
                            m_View.ChangeRealChainFreqGroup(realChain, value);
                            NotifyPropertyChanged(PropertyName_FrequencyGroup);
                        }
                    }
                }
            }

            public CzgChainViewModel(AnalogInputsForm view)
            {
                this.m_View = view;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// With no subscribers the event is null, so nothing is raised.
            /// </summary>
            public void NotifyPropertyChanged(string propName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Exposes the hardware binding of a real chain: the sensor, the sensor input, the ADC
        /// block and the precise and rough ADC channels. Every getter dereferences Chain, so a
        /// chain must be assigned before the model is read.
        /// </summary>
        private class CzgRealChainViewModel : INotifyPropertyChanged
        {
            public const string PropertyName_Sensor = "Sensor";
            public const string PropertyName_SensorInput = "SensorInput";
            public const string PropertyName_ADCBlock = "ADCBlock";
            public const string PropertyName_PreciseADCChannel = "PreciseADCChannel";
            public const string PropertyName_RoughADCChannel = "RoughADCChannel";

            private AnalogInputsForm m_View;
            private CZGRealChain m_Chain;

            public CZGRealChain Chain
            {
                get { return m_Chain; }
                set
                {
                    m_Chain = value;
                    OnPropertyChanged(PropertyName_Sensor);
                    OnPropertyChanged(PropertyName_SensorInput);
                    OnPropertyChanged(PropertyName_ADCBlock);
                    OnPropertyChanged(PropertyName_PreciseADCChannel);
                    OnPropertyChanged(PropertyName_RoughADCChannel);
                }
            }

            public LZGSensor Sensor
            {
                // The sensor is derived from the chain's current sensor input. No input means no
                // sensor.
                get { return Chain.SensorInput != null ? Chain.SensorInput.Sensor : null; }
                set
                {
                    // Choosing a sensor binds the chain to that sensor's first input, and choosing
                    // null clears the input. The comparison is between inputs, not sensors. For
                    // example, if the chain uses a sensor's second input and the same sensor is
                    // chosen again, the new input is the first one, so the chain is rebound to it.
                    var newSensorInput = value != null ? value.Inputs.FirstOrDefault() : null;
                    if (newSensorInput != Chain.SensorInput)
                    {
                        // Both Sensor and SensorInput are raised, because changing the sensor also
                        // changes the input shown.
                        m_View.ChangeRealChainSensorInput(Chain, newSensorInput);
                        OnPropertyChanged(PropertyName_Sensor);
                        OnPropertyChanged(PropertyName_SensorInput);
                    }
                }
            }

            public LZGSensorInput SensorInput
            {
                get { return Chain.SensorInput; }
                set
                {
                    if (value != Chain.SensorInput)
                    {
                        // Setting the input directly raises only SensorInput. The Sensor
                        // notification is not raised here.
                        m_View.ChangeRealChainSensorInput(Chain, value);
                        OnPropertyChanged(PropertyName_SensorInput);
                    }
                }
            }

            public int ADCBlock
            {
                get { return Chain.ADCBlock; }
                set 
                {
                    if (value != Chain.ADCBlock)
                    {
                        // The form takes the block and both channels as one binding. Each setter
                        // passes its own new value and the chain's current values for the other
                        // two. For example, setting the block to 2 on a chain with precise channel
                        // 5 and rough channel 6 sends (2, 5, 6).
                        m_View.ChangeRealChainAdcBlockBinding(Chain, value, Chain.PreciseADCChannel, Chain.RoughADCChannel);
                        OnPropertyChanged(PropertyName_ADCBlock);
                    }
                }
            }

            public int PreciseADCChannel
            {
                get { return Chain.PreciseADCChannel; }
                set
                {
                    if (value != Chain.PreciseADCChannel)
                    {
                        m_View.ChangeRealChainAdcBlockBinding(Chain, Chain.ADCBlock, value, Chain.RoughADCChannel);
                        OnPropertyChanged(PropertyName_PreciseADCChannel);
                    }
                }
            }

            public int RoughADCChannel
            {
                get { return Chain.RoughADCChannel; }
                set
                {
                    if (value != Chain.RoughADCChannel)
                    {
                        m_View.ChangeRealChainAdcBlockBinding(Chain, Chain.ADCBlock, Chain.PreciseADCChannel, value);
                        OnPropertyChanged(PropertyName_RoughADCChannel);
                    }
                }
            }

            public CzgRealChainViewModel(AnalogInputsForm view)
            {
                m_View = view;
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Exposes the function of a calculated chain. The function is read-only here, so assigning
        /// a chain is the only thing that raises a notification.
        /// </summary>
        private class CzgCalculatedChainViewModel : INotifyPropertyChanged
        {
            public const string PropertyName_LzgFunction = "LzgFunction";

            private CZGCalculatedChain m_Chain;
            private AnalogInputsForm m_View;

            public CZGCalculatedChain Chain
            {
                get { return m_Chain; }
                set
                {
                    m_Chain = value;
                    NotifyPropertyChanged(PropertyName_LzgFunction); 
                }
            }
            

            public LZGChainFunction LzgFunction
            {
                // Reads the function through Chain.Function, so both Chain and its Function must
                // be non-null when the getter runs.
                get { return Chain.Function.LZGFunction; }
            }


            public CzgCalculatedChainViewModel(AnalogInputsForm view)
            {
                m_View = view;
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(string propName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Exposes which chain a decimation chain takes its data from and its decimation step. Both
        /// properties read from Chain, so a chain must be assigned first.
        /// </summary>
        private class CzgDecimationChainViewModel : INotifyPropertyChanged
        {
            public const string PropertyName_DecimationChain = "DecimationChain";
            public const string PropertyName_DecimationCount = "DecimationCount";

            private readonly AnalogInputsForm m_View;
            private CZGDecimationChain m_Chain;

            public CZGDecimationChain Chain
            {
                get { return m_Chain; }
                set 
                { 
                    m_Chain = value;
                    NotifyPropertyChanged(PropertyName_DecimationChain);
                    NotifyPropertyChanged(PropertyName_DecimationCount);
                }
            }
            public CZGChain DecimationChain
            {
                get { return Chain.DecimationChain; }
                set
                {
                    // Compares by reference, so only a different chain object counts as a change
                    // and is passed to the form.
                    if (value != Chain.DecimationChain)
                    {
                        m_View.ChangeDecimationChainDecimatedChain(Chain, value);
                        NotifyPropertyChanged(PropertyName_DecimationChain);
                    }
                }
            }
            public int DecimationCount
            {
                get { return Chain.DecimationCount; }
                set
                {
                    if (value != Chain.DecimationCount)
                    {
                        // A changed count goes to the form as the chain's decimation step. After
                        // the form has handled it, the DecimationCount notification is raised.
                        m_View.ChangeDecimationChainDecimationStep(Chain, value);
                        NotifyPropertyChanged(PropertyName_DecimationCount);
                    }
                }
            }

            public CzgDecimationChainViewModel(AnalogInputsForm view)
            {
                m_View = view;
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void NotifyPropertyChanged(string propName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
