/*
 * Subclasses a set of CZG configuration forms and views so the host can drive them through
 * ITerminalSupport and IFontSupport. Setting UserFont stores the font and applies it to the
 * control, and UpdateConfig re-runs the base Initialize with the new configuration without using
 * its terminal argument. A few subclasses also hide grid rows or columns, or mark the matrix
 * read-only. The second oscillography view also asks the terminal for its oscillogram file list
 * when shown, and warns which files lie beyond the configured oscillogram count.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals.TerminalE3;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGForms;
using Melrevio.CZGLib.CZG;
using WeifenLuo.WinFormsUI.Docking;
using ListBox = System.Windows.Forms.ListBox;

namespace Melrevio.ARM.ARMCZGForms
{
    /// <summary>
    /// Adds only the shared font and terminal members to ImosView2; nothing in this class reads
    /// Term.
    /// </summary>
    public class ARMCZGImosView2 : ImosView2 , ITerminalSupport, Melrevio.Common.IFontSupport
    {

        /// <summary>
        /// Backing field for UserFont; it stays null until a caller assigns a font.
        /// </summary>
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                // Assigning Form.Font also reaches child controls that do not set their own font,
                // so the whole view follows the user's choice.
                this.Font = value;
            }
        }

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            // Only newconfig is used; the terminal argument is ignored and Term is not updated
            // from it.
            Initialize(newconfig);
        }
        #endregion
    }

    public class ARMCZGMatrixForm : Melrevio.CZGForms.CZGMatrixForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }


        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion
    }

    public class ARMCZGMatrixForm2 : MatrixView2, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;

        public ARMCZGMatrixForm2()
        {
            // Set in the constructor, so the view is already read-only for Imos before any
            // configuration is loaded.
            ImosReadOnly = true;
        }

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion
    }


    public class ARMCZGIndicationMatrForm2 : IndicationMatrixView, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }


        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion
    }

    public class ARMCZGOscillographyForm : Melrevio.CZGForms.CZGOscillographyForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;

        public ARMCZGOscillographyForm()
        {
        }

        #region Overrides of CZGForm
        /// <summary>
        /// Hiding runs after base.OnInitalizing so it acts on the rows as they stand after base
        /// setup; rows 3 through 6 (four rows) are hidden, so the grid needs at least seven rows or
        /// Rows[index] throws.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            for (int index = 3; index <= 6; index += 1)
            {
                dtGrdVwOscillASUParameters.Rows[index].Visible = false;
            }            
        }
        #endregion

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
            // UpdateView follows Initialize, so the displayed values are refreshed from the
            // configuration just applied.
            UpdateView();
        }
        #endregion
    }

    public class ARMCZGOscillographyForm2 : OscillographyView2, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value; 
                base.Font = value;
                // OnUpdatingView runs after the font change, so the view is redrawn with the new
                // font at once.
                OnUpdatingView();
            }
        }

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
            // Resetting to -1 makes the next file read rebuild the deletion warning, even if the
            // oscillogram count is unchanged.
            prevMaxOscillCount = -1;
        }
        #endregion

        /// <summary>
        /// Oscillogram limit for which the deletion warning was last evaluated; -1 means none yet.
        /// ReadOscillFilesHandler does nothing further while the configured limit equals this
        /// value.
        /// </summary>
        private int prevMaxOscillCount = -1;

        public ARMCZGOscillographyForm2()
        {            
            // Because the check is tied to Shown, the file read is requested when the view is
            // first displayed rather than during construction.
            Shown += OnShown;
        }

        private void OnShown(object sender, EventArgs eventArgs)
        {
            CheckOscillCount();
        }

        /// <summary>
        /// Runs when the terminal reports that its oscillogram file list has been read. It sorts
        /// the files, picks those beyond the configured count, and shows one warning naming them.
        /// </summary>
        private void ReadOscillFilesHandler(object sender, EventArgs e)
        {
            if (Term==null || Term.Config91==null)
            {
                return;
            }
            // Detaching here means each CheckOscillCount call leads to at most one run of this
            // handler.
            Term.TermOscillography.ReadOscFilesCompleteHandler -= ReadOscillFilesHandler;
            var maxOscillCount = Term.Config91.Soft.OscillographySettings.OscillogramsCount;
            if (prevMaxOscillCount == maxOscillCount)
            {
                return;
            }

            var fileList = Term.TermOscillography.OscillFiles.ToList();

            // With no files, prevMaxOscillCount is not updated, so a later read evaluates the same
            // limit again.
            if (fileList.Count == 0)
            {
                return;
            }
            
            string oscForDel = string.Empty;
            fileList = Term.Config91.CzgVersion >= "4.5.0.2" ? fileList.OrderByDescending(f=>f.FileInfo.Date).ToList() : fileList.OrderBy(f=>Path.GetExtension(f.Name)).ToList();


            // Selects the files counted as surplus; each selected name goes into the warning text.
            fileList.Where(f =>
            {
                if (Term.Config91.CzgVersion < "4.5.0.2")
                {
                    var match = Regex.Match(f.Name, @"^(?<fileName>\w+).(a|A|o|O)(?<num>\d+)$", RegexOptions.IgnoreCase);
                    // A file counts when the number after its suffix letter is not below the
                    // limit: with a limit of 5, a name ending in "a5" is selected and one ending
                    // in "o4" is not.
                    return match.Success && !(int.Parse(match.Groups["num"].Value, System.Globalization.CultureInfo.InvariantCulture) < maxOscillCount);
                }
                // Position in the newest-first list decides: with a limit of 3 and five files,
                // indexes 3 and 4, the two oldest, are selected.
                return fileList.IndexOf(f) >= maxOscillCount;
            }).ToList().ForEach(suffix =>
            {
                // Each name is added as a leading space, the name and a comma, giving text such as
                // " x.a5, x.o6,".
                oscForDel += " " + suffix.Name + ",";
            });            
            
            // The limit is recorded before the warning is shown, so a repeat read at the same
            // limit stays silent.
            prevMaxOscillCount = maxOscillCount;
            if (oscForDel.Length > 0)
            {
                // Drops the trailing comma: " x.a5, x.o6," becomes " x.a5, x.o6" before it is
                // formatted into the warning resource.
                oscForDel = oscForDel.Substring(0, oscForDel.Length - 1);
                Melrevio.Common.Common.ShowWarning(String.Format(Melrevio.ARM.Properties.Resources.OscillWillBeDeletedWarning, oscForDel));
            }
        }

        /// <summary>
        /// Starts a file read on the terminal; the result arrives in ReadOscillFilesHandler.
        /// Without a terminal or its oscillography object nothing happens.
        /// </summary>
        protected override void CheckOscillCount()
        {
            if (Term == null || Term.TermOscillography == null)
            {
                return;
            }

            // Removing before adding keeps exactly one subscription, even if this is called again
            // before the earlier read completes.
            Term.TermOscillography.ReadOscFilesCompleteHandler -= ReadOscillFilesHandler;
            Term.TermOscillography.ReadOscFilesCompleteHandler += ReadOscillFilesHandler;
            Term.TermOscillography.ReadOscillFiles();
        }

        protected override int GetMaximumOscillogrammsCount()
        {
            if (CZGConfig.CzgVersion < "4.5.0.5" || Term == null)
            {
                return base.GetMaximumOscillogrammsCount();
            }

            var fileSize = Term.MapMeasurements.SystemInfo.CfgFileSize + Term.MapMeasurements.SystemInfo.HdrFileSize;            
            return base.CZGConfig.Soft.OscillographySettings.GetMaximumOscillogrammsCount(fileSize);
        }
    }

    public class ARMCZGADCChannelsForm : Melrevio.CZGForms.CZGADCChannelsForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
         
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }




        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion
    }

    public class ARMCZGProtectsForm : Melrevio.CZGForms.ARMProtectsForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        #region UserFont

        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        #endregion

        #region TerminalSupport

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion

        #endregion
    }

    public class ARMCZGProtectsForm2 : ARMProtectsView2, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        #region UserFont

        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        #endregion

        #region TerminalSupport

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion



        #endregion
    }


    public class ARMCZGRegistratorForm : Melrevio.CZGForms.CZGRegistratorForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        #region UserFont

        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        #endregion

        #region TerminalSupport

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion

        #endregion
    }

    public class ARMCZGRegistratorForm2 : RegistratorView2, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        #region UserFont

        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        #endregion

        #region TerminalSupport

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion

        #endregion
    }





    /// <summary>
    /// The base form is used unchanged apart from one hidden grid column set in the constructor.
    /// </summary>
    public class ARMCZGReceptCircuitsForm : Melrevio.CZGForms.CzgReceptCircuitsForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }




        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion

        public ARMCZGReceptCircuitsForm()
        {
            // Hides the column bound to clmnReceptCircuitDisableAllowed in the constructor, so it
            // is hidden from the first display.
            dtGrdVwReceptCircuits.Columns[clmnReceptCircuitDisableAllowed.Index].Visible = false;
        }
    }

    public class ARMCZGReceptCircuitsForm2 : ReceptCircuitsView2, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }




        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion

    }

    /// <summary>
    /// Wraps ARMVectorsForm; as in the other wrappers, UpdateConfig only re-initializes from the
    /// new configuration.
    /// </summary>
    public class ARMCZGAnalogInputsForm : Melrevio.CZGForms.ARMVectorsForm, ITerminalSupport, Melrevio.Common.IFontSupport
    {
        #region UserFont

        private Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }



        #endregion

        #region TerminalSupport

        public TerminalE3.Terminal Term { get; set; }

        #region ITerminalSupport
        void ITerminalSupport.UpdateConfig(TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            Initialize(newconfig);
        }
        #endregion

        #endregion
    }
}
