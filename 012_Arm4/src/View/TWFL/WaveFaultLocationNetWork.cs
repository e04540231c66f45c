/*
 * Page and view model for the network settings of wave fault location. The view model exposes the
 * configuration's network interfaces, serial ports and GSM interface, and lists the names of
 * interfaces in network mode. The constructor calls Update, caches those names, then takes the
 * configuration's own GSM object, replacing the new one made just before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Cfg.Properties;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.TWFL;

namespace Arm4.View.TWFL
{
    /// <summary>
    /// Логика взаимодействия для WaveFaultLocationNetWork.xaml
    /// </summary>
    public partial class WaveFaultLocationNetWork
    {
        public WaveFaultLocationNetWork()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// View Model страницы ргиров ОМП
    /// </summary>
    internal class WaveFaultLocationNetWorkViewModel : PageViewModel, IDisposable
    {
        #region Bindings

        public CzgConfig2 Config => MainViewModel.T200Static?.Config;
        private List<string> InterfaceNames { get; set; }
        public List<NetWorkInterface> NetWorkInterfaces => Config.WaveFaultLocationParameters.NetWorkInterfaces.ToList();
        public GsmInterface GsmInterface { get; set; }
        public CzgSerialPorts SerialPorts => Config.WaveFaultLocationParameters.Serials;
        /// <summary>
        /// Width grows by 8 per APN character and is clamped to 40–300: a 10-character APN gives
        /// 80, 2 characters give 40, 50 give 300.
        /// </summary>
        public int ArnWidth => Math.Max(40, Math.Min(GsmInterface.APN.Length * 8, 300));
        public List<string> InterfaceSource => Config.WaveFaultLocationParameters.InterfaceList.Where(inter => inter.IsNetWorkMode).Select(i => i.Name).ToList();
        #endregion Bindings

        public WaveFaultLocationNetWorkViewModel()
        {
            Update();
            InterfaceNames = Config.WaveFaultLocationParameters.InterfaceList.Where(inter => inter.IsNetWorkMode).Select(i => i.Name).ToList();
            GsmInterface = new GsmInterface();
            GsmInterface = Config.WaveFaultLocationParameters.GsmInterface;
        }
    }
}
