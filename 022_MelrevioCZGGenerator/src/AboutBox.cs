/*
 * Shows product details read from the assembly attributes and lists the licenses activated for
 * this machine's device ID. The constructor fills the labels and then calls UpdateView. UpdateView
 * works out the device ID and rebuilds panelMaps with one LicenseInfoControl for each stored
 * license whose DevIdList contains that ID. The key and clear buttons change the shared
 * LicenseCollector state and then call UpdateView again, so the list always matches the stored
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Melrevio.Common;
using Melrevio.CZGGenerator.Controls;
using Melrevio.CZGGenerator.Properties;
using NLog;

namespace Melrevio.CZGGenerator
{    
    internal partial class AboutBox : Form
    {

        /// <summary>
        /// Each text already ends with a newline, so FuncCodesToString can join entries into
        /// separate lines. Codes 8 and 9 have no entry and are skipped.
        /// </summary>
        private static Dictionary<int, string> FuncCodeDescriptions = new Dictionary<int, string>
            {
                {0, Resources.AboutBox_FuncCodeAbsent + Environment.NewLine},
                {1, Resources.AboutBox_FuncCodeDescriptions_RZA35KV + Environment.NewLine},
                {2, Resources.AboutBox_FuncCodeDescriptions_PA + Environment.NewLine},
                {3, Resources.AboutBox_FuncCodeDescriptions_RAS + Environment.NewLine},
                {4, Resources.AboutBox_FuncCodeDescriptions_KP + Environment.NewLine},
                {5, Resources.AboutBox_FuncCodeDescriptions_RZA_Substation35kv + Environment.NewLine},
                {6, Resources.AboutBox_FuncCodeDescriptions_LAPNU + Environment.NewLine},
                {7, Resources.AboutBox_FuncCodeDescriptions_UPASK + Environment.NewLine},
                {10, Resources.AboutBox_FuncCodeDescriptions_ICS + Environment.NewLine},
                {11, Resources.AboutBox_FuncCodeDescriptions_WaveFault + Environment.NewLine}
            };

        /// <summary>
        /// Logger
        /// </summary>
        public Logger Log { get; set; }

        /// <summary>
        /// On a virtual machine both license-changing buttons start disabled. UpdateView can
        /// disable the key button later but never enables it again.
        /// </summary>
        public AboutBox()
        {
            InitializeComponent();
            this.Text = String.Format(Resources.About__0, AssemblyTitle);
            labelProductName.Text = AssemblyProduct;
            labelVersion.Text = String.Format(Resources.Version__0, AssemblyVersion);
            labelCopyright.Text = AssemblyCopyright;
            labelCompanyName.Text = AssemblyCompany;
            btnSybenorKey.Enabled = btnClearAllMaps.Enabled = !Melrevio.UUtils.DeviceHelper.DetectVirtualMachine();
            this.UpdateView();
        }

        public void UpdateView()
        {
            var id = String.Empty;
            try
            {
                // Because id starts empty, += simply assigns. On a virtual machine the ID is the
                // localized virtual-machine text, so only licenses listing that same text will
                // match below.
                id += Melrevio.UUtils.DeviceHelper.DetectVirtualMachine() ? Resources.Virtual_machine : Melrevio.UUtils.DeviceHelper.GetDeviceCode();
            }
            catch (Exception)
            {
                // The label then shows this fixed text and key loading is blocked. The filter
                // below can only match licenses that contain this exact string.
                id = "getting device ID error";
                btnSybenorKey.Enabled = false;
            }


            // This blocks only the key button. The clear button is not affected.
            if (Common.Common.DateTimeIsFake())
                btnSybenorKey.Enabled = false;

            labelDevId.Text = id;

            // The panel is cleared first so that repeated calls do not stack duplicate controls.
            panelMaps.Controls.Clear();
            Melrevio.Common.ChronologyMaster.CheckChronology(false);
            LicenseCollector.Maps.Where(x => x.DevIdList.Contains(id)).ToList().ForEach(x =>
            {
                var ctrl = new LicenseInfoControl()
                    {
                        OrgName = x.OrgName,
                        RegKey = x.RegKey,
                        Edittion = x.Licence,
                        FuncCodes = FuncCodesToString(x.FuncCodeList),
                        Validity = x.LicenceValidity,
                        DaysLeft = x.DaysLeft,
                        StartDate = x.ActivateDateTime.ToString("d")
                    };
                ctrl.Parent = gbActivatedKeys;
                // Adding the control to panelMaps.Controls makes panelMaps its parent, replacing
                // the group box set just above.
                panelMaps.Controls.Add(ctrl);
                ctrl.Dock = DockStyle.Top;
            });

            // This uses every stored license, not only those that match this device, so the button
            // can be visible while the list is empty.
            btnClearAllMaps.Visible = LicenseCollector.Maps.Any();
        }

        /// <summary>
        /// Only codes found in FuncCodeDescriptions are numbered, and ind advances only on a match.
        /// For example, [1, 8, 10] gives "1 text1" and "2 text10" on separate lines. An empty list
        /// gives an empty string.
        /// </summary>
        private string FuncCodesToString(List<int> codes)
        {
            var res = string.Empty;

            var ind = 1;

            codes.ForEach(x =>
                {
                    if (FuncCodeDescriptions.ContainsKey(x))
                    {
                        res = String.Format("{0}{1} {2}", res, ind++, FuncCodeDescriptions[x]);
                    }
                });

            return res;
        }

        #region Методы доступа к атрибутам сборки:

        public static string AssemblyTitle
        {
            get
            {
                var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    var titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (!String.IsNullOrEmpty(titleAttribute.Title))
                    {
                        return titleAttribute.Title;
                    }
                }
                // This is used when the title attribute is missing or empty. It takes the last
                // segment of the CodeBase URI string without its extension.
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public static string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// If the attribute is absent this returns an empty string. Otherwise only the first
        /// attribute found is used.
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                return attributes.Length == 0 ? String.Empty : ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }
        public static string AssemblyCopyright
        {
            get
            {
                var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return String.Empty;
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }
        public static string AssemblyCompany
        {
            get
            {
                var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return String.Empty;
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        #endregion

        private void btnSybenorKey_Click(object sender, EventArgs e)
        {
            var sybenorKey = string.Empty;
            using (var dlg = new OpenFileDialog { Filter = "Sybenor license key|*.elk" })
            {
                // The whole text of the chosen file is used as the key. If AddLicense returns
                // false, the method stops with no message and the view is left unchanged.
                if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.FileName) && File.Exists(dlg.FileName))
                {
                    sybenorKey = File.ReadAllText(dlg.FileName);
                    if (!LicenseCollector.AddLicense(sybenorKey)) return;
                    // The license state is initialized again before UpdateView, so the new entry
                    // appears in the list.
                    Common.Common.InitLicence();
                    UpdateView();
                    Common.Common.ShowInfo(Resources.AboutBox_ActivationCompletedSuccessfully);
                }
            }
        }

        private void btnCopyDevId_Click(object sender, EventArgs e)
        {
            // The copied text may be the virtual-machine text or the error text rather than a real
            // ID.
            Clipboard.SetData(DataFormats.Text, labelDevId.Text);
        }

        private void btnClearAllMaps_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves the keys untouched.
            if (Common.Common.ShowInfoYesNo(Resources.AboutBox_btnClearAllMaps) != DialogResult.Yes) return;
            LicenseCollector.ClearAllKeys();
            UpdateView();
            Common.Common.ShowWarning(Resources.AboutBox_ClearAllMapsWarning);
        }
    }
}
