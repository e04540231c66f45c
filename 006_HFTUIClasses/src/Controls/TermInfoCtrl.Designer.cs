namespace HFTUIClasses.Controls
{
    partial class TermInfoCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermInfoCtrl));
            this.gbInfo = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel19 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel18 = new Telerik.WinControls.UI.RadLabel();
            this.tbLastChangeYear = new Telerik.WinControls.UI.RadTextBox();
            this.tbLastUpdateYear = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel20 = new Telerik.WinControls.UI.RadLabel();
            this.tbManufacturer = new Telerik.WinControls.UI.RadTextBox();
            this.tbLastChangeMonth = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel16 = new Telerik.WinControls.UI.RadLabel();
            this.tbLastChangeDay = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel21 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel15 = new Telerik.WinControls.UI.RadLabel();
            this.tbLastUpdateMonth = new Telerik.WinControls.UI.RadTextBox();
            this.tbInterface = new Telerik.WinControls.UI.RadTextBox();
            this.tbLastUpdateDay = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel17 = new Telerik.WinControls.UI.RadLabel();
            this.tbPurpose = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.tbComplectness = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel12 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.tbStartYear = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.tbStartMonth = new Telerik.WinControls.UI.RadTextBox();
            this.tbManufacYear = new Telerik.WinControls.UI.RadTextBox();
            this.tbStartDay = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.tbManufacMonth = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.tbMinorVer = new Telerik.WinControls.UI.RadTextBox();
            this.tbMajorVer = new Telerik.WinControls.UI.RadTextBox();
            this.tbSerialNum = new Telerik.WinControls.UI.RadTextBox();
            this.tbObjectName = new Telerik.WinControls.UI.RadTextBox();
            this.tbLineName = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.btnReadFromTerminal = new Telerik.WinControls.UI.RadButton();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.btnWriteToTerminal = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.gbInfo)).BeginInit();
            this.gbInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastChangeYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastUpdateYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacturer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastChangeMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastChangeDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastUpdateMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastUpdateDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPurpose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbComplectness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMinorVer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMajorVer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbObjectName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLineName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReadFromTerminal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnWriteToTerminal)).BeginInit();
            this.SuspendLayout();
            // 
            // gbInfo
            // 
            this.gbInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbInfo.Controls.Add(this.radLabel19);
            this.gbInfo.Controls.Add(this.radLabel18);
            this.gbInfo.Controls.Add(this.tbLastChangeYear);
            this.gbInfo.Controls.Add(this.tbLastUpdateYear);
            this.gbInfo.Controls.Add(this.radLabel20);
            this.gbInfo.Controls.Add(this.tbManufacturer);
            this.gbInfo.Controls.Add(this.tbLastChangeMonth);
            this.gbInfo.Controls.Add(this.radLabel16);
            this.gbInfo.Controls.Add(this.tbLastChangeDay);
            this.gbInfo.Controls.Add(this.radLabel21);
            this.gbInfo.Controls.Add(this.radLabel15);
            this.gbInfo.Controls.Add(this.tbLastUpdateMonth);
            this.gbInfo.Controls.Add(this.tbInterface);
            this.gbInfo.Controls.Add(this.tbLastUpdateDay);
            this.gbInfo.Controls.Add(this.radLabel14);
            this.gbInfo.Controls.Add(this.radLabel17);
            this.gbInfo.Controls.Add(this.tbPurpose);
            this.gbInfo.Controls.Add(this.radLabel13);
            this.gbInfo.Controls.Add(this.tbComplectness);
            this.gbInfo.Controls.Add(this.radLabel12);
            this.gbInfo.Controls.Add(this.radLabel11);
            this.gbInfo.Controls.Add(this.tbStartYear);
            this.gbInfo.Controls.Add(this.radLabel9);
            this.gbInfo.Controls.Add(this.radLabel8);
            this.gbInfo.Controls.Add(this.tbStartMonth);
            this.gbInfo.Controls.Add(this.tbManufacYear);
            this.gbInfo.Controls.Add(this.tbStartDay);
            this.gbInfo.Controls.Add(this.radLabel10);
            this.gbInfo.Controls.Add(this.tbManufacMonth);
            this.gbInfo.Controls.Add(this.radLabel7);
            this.gbInfo.Controls.Add(this.radLabel5);
            this.gbInfo.Controls.Add(this.tbMinorVer);
            this.gbInfo.Controls.Add(this.tbMajorVer);
            this.gbInfo.Controls.Add(this.tbSerialNum);
            this.gbInfo.Controls.Add(this.tbObjectName);
            this.gbInfo.Controls.Add(this.tbLineName);
            this.gbInfo.Controls.Add(this.radLabel3);
            this.gbInfo.Controls.Add(this.radLabel4);
            this.gbInfo.Controls.Add(this.radLabel2);
            this.gbInfo.Controls.Add(this.radLabel1);
            resources.ApplyResources(this.gbInfo, "gbInfo");
            this.gbInfo.Name = "gbInfo";
            this.gbInfo.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 641, 323);
            this.gbInfo.RootElement.Enabled = false;
            // 
            // radLabel19
            // 
            resources.ApplyResources(this.radLabel19, "radLabel19");
            this.radLabel19.Name = "radLabel19";
            this.radLabel19.RootElement.ControlBounds = new System.Drawing.Rectangle(261, 299, 9, 18);
            this.radLabel19.RootElement.Enabled = false;
            // 
            // radLabel18
            // 
            resources.ApplyResources(this.radLabel18, "radLabel18");
            this.radLabel18.Name = "radLabel18";
            this.radLabel18.RootElement.ControlBounds = new System.Drawing.Rectangle(261, 275, 9, 18);
            this.radLabel18.RootElement.Enabled = false;
            // 
            // tbLastChangeYear
            // 
            resources.ApplyResources(this.tbLastChangeYear, "tbLastChangeYear");
            this.tbLastChangeYear.MaxLength = 4;
            this.tbLastChangeYear.Name = "tbLastChangeYear";
            this.tbLastChangeYear.RootElement.ControlBounds = new System.Drawing.Rectangle(273, 298, 58, 20);
            this.tbLastChangeYear.RootElement.Enabled = false;
            this.tbLastChangeYear.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastChangeYear_Validating);
            this.tbLastChangeYear.Validated += new System.EventHandler(this.tbLastChangeYear_Validated);
            // 
            // tbLastUpdateYear
            // 
            resources.ApplyResources(this.tbLastUpdateYear, "tbLastUpdateYear");
            this.tbLastUpdateYear.MaxLength = 4;
            this.tbLastUpdateYear.Name = "tbLastUpdateYear";
            this.tbLastUpdateYear.RootElement.ControlBounds = new System.Drawing.Rectangle(273, 274, 58, 20);
            this.tbLastUpdateYear.RootElement.Enabled = false;
            this.tbLastUpdateYear.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastUpdateYear_Validating);
            this.tbLastUpdateYear.Validated += new System.EventHandler(this.tbLastUpdateYear_Validated);
            // 
            // radLabel20
            // 
            resources.ApplyResources(this.radLabel20, "radLabel20");
            this.radLabel20.Name = "radLabel20";
            this.radLabel20.RootElement.ControlBounds = new System.Drawing.Rectangle(221, 298, 9, 18);
            this.radLabel20.RootElement.Enabled = false;
            // 
            // tbManufacturer
            // 
            resources.ApplyResources(this.tbManufacturer, "tbManufacturer");
            this.tbManufacturer.MaxLength = 30;
            this.tbManufacturer.Name = "tbManufacturer";
            this.tbManufacturer.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 249, 188, 20);
            this.tbManufacturer.RootElement.Enabled = false;
            this.tbManufacturer.Validated += new System.EventHandler(this.tbManufacturer_Validated);
            // 
            // tbLastChangeMonth
            // 
            resources.ApplyResources(this.tbLastChangeMonth, "tbLastChangeMonth");
            this.tbLastChangeMonth.MaxLength = 2;
            this.tbLastChangeMonth.Name = "tbLastChangeMonth";
            this.tbLastChangeMonth.RootElement.ControlBounds = new System.Drawing.Rectangle(233, 297, 25, 20);
            this.tbLastChangeMonth.RootElement.Enabled = false;
            this.tbLastChangeMonth.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastChangeMonth_Validating);
            this.tbLastChangeMonth.Validated += new System.EventHandler(this.tbLastChangeMonth_Validated);
            // 
            // radLabel16
            // 
            resources.ApplyResources(this.radLabel16, "radLabel16");
            this.radLabel16.Name = "radLabel16";
            this.radLabel16.RootElement.ControlBounds = new System.Drawing.Rectangle(221, 274, 9, 18);
            this.radLabel16.RootElement.Enabled = false;
            // 
            // tbLastChangeDay
            // 
            resources.ApplyResources(this.tbLastChangeDay, "tbLastChangeDay");
            this.tbLastChangeDay.MaxLength = 2;
            this.tbLastChangeDay.Name = "tbLastChangeDay";
            this.tbLastChangeDay.RootElement.ControlBounds = new System.Drawing.Rectangle(194, 297, 25, 20);
            this.tbLastChangeDay.RootElement.Enabled = false;
            this.tbLastChangeDay.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastChangeDay_Validating);
            this.tbLastChangeDay.Validated += new System.EventHandler(this.tbLastChangeDay_Validated);
            // 
            // radLabel21
            // 
            resources.ApplyResources(this.radLabel21, "radLabel21");
            this.radLabel21.Name = "radLabel21";
            this.radLabel21.RootElement.ControlBounds = new System.Drawing.Rectangle(4, 297, 184, 18);
            this.radLabel21.RootElement.Enabled = false;
            // 
            // radLabel15
            // 
            resources.ApplyResources(this.radLabel15, "radLabel15");
            this.radLabel15.Name = "radLabel15";
            this.radLabel15.RootElement.ControlBounds = new System.Drawing.Rectangle(71, 250, 77, 18);
            this.radLabel15.RootElement.Enabled = false;
            // 
            // tbLastUpdateMonth
            // 
            resources.ApplyResources(this.tbLastUpdateMonth, "tbLastUpdateMonth");
            this.tbLastUpdateMonth.MaxLength = 2;
            this.tbLastUpdateMonth.Name = "tbLastUpdateMonth";
            this.tbLastUpdateMonth.RootElement.ControlBounds = new System.Drawing.Rectangle(233, 273, 25, 20);
            this.tbLastUpdateMonth.RootElement.Enabled = false;
            this.tbLastUpdateMonth.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastUpdateMonth_Validating);
            this.tbLastUpdateMonth.Validated += new System.EventHandler(this.tbLastUpdateMonth_Validated);
            // 
            // tbInterface
            // 
            resources.ApplyResources(this.tbInterface, "tbInterface");
            this.tbInterface.MaxLength = 19;
            this.tbInterface.Name = "tbInterface";
            this.tbInterface.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 199, 188, 20);
            this.tbInterface.RootElement.Enabled = false;
            this.tbInterface.Validated += new System.EventHandler(this.tbInterface_Validated);
            // 
            // tbLastUpdateDay
            // 
            resources.ApplyResources(this.tbLastUpdateDay, "tbLastUpdateDay");
            this.tbLastUpdateDay.MaxLength = 2;
            this.tbLastUpdateDay.Name = "tbLastUpdateDay";
            this.tbLastUpdateDay.RootElement.ControlBounds = new System.Drawing.Rectangle(194, 273, 25, 20);
            this.tbLastUpdateDay.RootElement.Enabled = false;
            this.tbLastUpdateDay.Validating += new System.ComponentModel.CancelEventHandler(this.tbLastUpdateDay_Validating);
            this.tbLastUpdateDay.Validated += new System.EventHandler(this.tbLastUpdateDay_Validated);
            // 
            // radLabel14
            // 
            resources.ApplyResources(this.radLabel14, "radLabel14");
            this.radLabel14.Name = "radLabel14";
            this.radLabel14.RootElement.ControlBounds = new System.Drawing.Rectangle(84, 199, 64, 18);
            this.radLabel14.RootElement.Enabled = false;
            // 
            // radLabel17
            // 
            resources.ApplyResources(this.radLabel17, "radLabel17");
            this.radLabel17.Name = "radLabel17";
            this.radLabel17.RootElement.ControlBounds = new System.Drawing.Rectangle(15, 273, 173, 18);
            this.radLabel17.RootElement.Enabled = false;
            // 
            // tbPurpose
            // 
            resources.ApplyResources(this.tbPurpose, "tbPurpose");
            this.tbPurpose.MaxLength = 16;
            this.tbPurpose.Name = "tbPurpose";
            this.tbPurpose.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 175, 188, 20);
            this.tbPurpose.RootElement.Enabled = false;
            this.tbPurpose.Validated += new System.EventHandler(this.tbPurpose_Validated);
            // 
            // radLabel13
            // 
            resources.ApplyResources(this.radLabel13, "radLabel13");
            this.radLabel13.Name = "radLabel13";
            this.radLabel13.RootElement.ControlBounds = new System.Drawing.Rectangle(43, 176, 105, 18);
            this.radLabel13.RootElement.Enabled = false;
            // 
            // tbComplectness
            // 
            resources.ApplyResources(this.tbComplectness, "tbComplectness");
            this.tbComplectness.MaxLength = 22;
            this.tbComplectness.Name = "tbComplectness";
            this.tbComplectness.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 151, 188, 20);
            this.tbComplectness.RootElement.Enabled = false;
            this.tbComplectness.Validated += new System.EventHandler(this.tbComplectness_Validated);
            // 
            // radLabel12
            // 
            resources.ApplyResources(this.radLabel12, "radLabel12");
            this.radLabel12.Name = "radLabel12";
            this.radLabel12.RootElement.ControlBounds = new System.Drawing.Rectangle(63, 149, 85, 18);
            this.radLabel12.RootElement.Enabled = false;
            // 
            // radLabel11
            // 
            resources.ApplyResources(this.radLabel11, "radLabel11");
            this.radLabel11.Name = "radLabel11";
            this.radLabel11.RootElement.ControlBounds = new System.Drawing.Rectangle(230, 127, 9, 18);
            this.radLabel11.RootElement.Enabled = false;
            // 
            // tbStartYear
            // 
            resources.ApplyResources(this.tbStartYear, "tbStartYear");
            this.tbStartYear.MaxLength = 4;
            this.tbStartYear.Name = "tbStartYear";
            this.tbStartYear.RootElement.ControlBounds = new System.Drawing.Rectangle(242, 126, 58, 20);
            this.tbStartYear.RootElement.Enabled = false;
            this.tbStartYear.Validating += new System.ComponentModel.CancelEventHandler(this.tbStartYear_Validating);
            this.tbStartYear.Validated += new System.EventHandler(this.tbStartYear_Validated);
            // 
            // radLabel9
            // 
            resources.ApplyResources(this.radLabel9, "radLabel9");
            this.radLabel9.Name = "radLabel9";
            this.radLabel9.RootElement.ControlBounds = new System.Drawing.Rectangle(190, 126, 9, 18);
            this.radLabel9.RootElement.Enabled = false;
            // 
            // radLabel8
            // 
            resources.ApplyResources(this.radLabel8, "radLabel8");
            this.radLabel8.Name = "radLabel8";
            this.radLabel8.RootElement.ControlBounds = new System.Drawing.Rectangle(190, 102, 9, 18);
            this.radLabel8.RootElement.Enabled = false;
            // 
            // tbStartMonth
            // 
            resources.ApplyResources(this.tbStartMonth, "tbStartMonth");
            this.tbStartMonth.MaxLength = 2;
            this.tbStartMonth.Name = "tbStartMonth";
            this.tbStartMonth.RootElement.ControlBounds = new System.Drawing.Rectangle(202, 125, 25, 20);
            this.tbStartMonth.RootElement.Enabled = false;
            this.tbStartMonth.Validating += new System.ComponentModel.CancelEventHandler(this.tbStartMonth_Validating);
            this.tbStartMonth.Validated += new System.EventHandler(this.tbStartMonth_Validated);
            // 
            // tbManufacYear
            // 
            resources.ApplyResources(this.tbManufacYear, "tbManufacYear");
            this.tbManufacYear.MaxLength = 4;
            this.tbManufacYear.Name = "tbManufacYear";
            this.tbManufacYear.RootElement.ControlBounds = new System.Drawing.Rectangle(202, 101, 52, 20);
            this.tbManufacYear.RootElement.Enabled = false;
            this.tbManufacYear.Validating += new System.ComponentModel.CancelEventHandler(this.tbManufacYear_Validating);
            this.tbManufacYear.Validated += new System.EventHandler(this.tbManufacYear_Validated);
            // 
            // tbStartDay
            // 
            resources.ApplyResources(this.tbStartDay, "tbStartDay");
            this.tbStartDay.MaxLength = 2;
            this.tbStartDay.Name = "tbStartDay";
            this.tbStartDay.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 125, 25, 20);
            this.tbStartDay.RootElement.Enabled = false;
            this.tbStartDay.Validating += new System.ComponentModel.CancelEventHandler(this.tbStartDay_Validating);
            this.tbStartDay.Validated += new System.EventHandler(this.tbStartDay_Validated);
            // 
            // radLabel10
            // 
            resources.ApplyResources(this.radLabel10, "radLabel10");
            this.radLabel10.Name = "radLabel10";
            this.radLabel10.RootElement.ControlBounds = new System.Drawing.Rectangle(84, 125, 64, 18);
            this.radLabel10.RootElement.Enabled = false;
            // 
            // tbManufacMonth
            // 
            resources.ApplyResources(this.tbManufacMonth, "tbManufacMonth");
            this.tbManufacMonth.MaxLength = 2;
            this.tbManufacMonth.Name = "tbManufacMonth";
            this.tbManufacMonth.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 101, 25, 20);
            this.tbManufacMonth.RootElement.Enabled = false;
            this.tbManufacMonth.Validating += new System.ComponentModel.CancelEventHandler(this.tbManufacMonth_Validating);
            this.tbManufacMonth.Validated += new System.EventHandler(this.tbManufacMonth_Validated);
            // 
            // radLabel7
            // 
            resources.ApplyResources(this.radLabel7, "radLabel7");
            this.radLabel7.Name = "radLabel7";
            this.radLabel7.RootElement.ControlBounds = new System.Drawing.Rectangle(43, 101, 105, 18);
            this.radLabel7.RootElement.Enabled = false;
            // 
            // radLabel5
            // 
            resources.ApplyResources(this.radLabel5, "radLabel5");
            this.radLabel5.Name = "radLabel5";
            this.radLabel5.RootElement.ControlBounds = new System.Drawing.Rectangle(190, 224, 9, 18);
            this.radLabel5.RootElement.Enabled = false;
            // 
            // tbMinorVer
            // 
            resources.ApplyResources(this.tbMinorVer, "tbMinorVer");
            this.tbMinorVer.MaxLength = 2;
            this.tbMinorVer.Name = "tbMinorVer";
            this.tbMinorVer.RootElement.ControlBounds = new System.Drawing.Rectangle(202, 223, 25, 20);
            this.tbMinorVer.RootElement.Enabled = false;
            this.tbMinorVer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialNum_KeyPress);
            this.tbMinorVer.Validated += new System.EventHandler(this.tbMajorVer_Validated);
            // 
            // tbMajorVer
            // 
            resources.ApplyResources(this.tbMajorVer, "tbMajorVer");
            this.tbMajorVer.MaxLength = 2;
            this.tbMajorVer.Name = "tbMajorVer";
            this.tbMajorVer.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 223, 25, 20);
            this.tbMajorVer.RootElement.Enabled = false;
            this.tbMajorVer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialNum_KeyPress);
            this.tbMajorVer.Validated += new System.EventHandler(this.tbMajorVer_Validated);
            // 
            // tbSerialNum
            // 
            resources.ApplyResources(this.tbSerialNum, "tbSerialNum");
            this.tbSerialNum.Name = "tbSerialNum";
            this.tbSerialNum.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 76, 64, 20);
            this.tbSerialNum.RootElement.Enabled = false;
            this.tbSerialNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSerialNum_KeyPress);
            this.tbSerialNum.Validating += new System.ComponentModel.CancelEventHandler(this.tbSerialNum_Validating);
            this.tbSerialNum.Validated += new System.EventHandler(this.tbSerialNum_Validated);
            // 
            // tbObjectName
            // 
            resources.ApplyResources(this.tbObjectName, "tbObjectName");
            this.tbObjectName.MaxLength = 30;
            this.tbObjectName.Name = "tbObjectName";
            this.tbObjectName.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 24, 188, 20);
            this.tbObjectName.RootElement.Enabled = false;
            this.tbObjectName.Validated += new System.EventHandler(this.tbObjectName_Validated);
            // 
            // tbLineName
            // 
            resources.ApplyResources(this.tbLineName, "tbLineName");
            this.tbLineName.MaxLength = 30;
            this.tbLineName.Name = "tbLineName";
            this.tbLineName.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 50, 188, 20);
            this.tbLineName.RootElement.Enabled = false;
            this.tbLineName.Validated += new System.EventHandler(this.tbLineName_Validated);
            // 
            // radLabel3
            // 
            resources.ApplyResources(this.radLabel3, "radLabel3");
            this.radLabel3.Name = "radLabel3";
            this.radLabel3.RootElement.ControlBounds = new System.Drawing.Rectangle(86, 224, 62, 18);
            this.radLabel3.RootElement.EnableBorderHighlight = false;
            this.radLabel3.RootElement.Enabled = false;
            this.radLabel3.RootElement.EnableElementShadow = false;
            // 
            // radLabel4
            // 
            resources.ApplyResources(this.radLabel4, "radLabel4");
            this.radLabel4.Name = "radLabel4";
            this.radLabel4.RootElement.ControlBounds = new System.Drawing.Rectangle(71, 77, 77, 18);
            this.radLabel4.RootElement.Enabled = false;
            // 
            // radLabel2
            // 
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(46, 51, 102, 18);
            this.radLabel2.RootElement.Enabled = false;
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(19, 25, 129, 18);
            this.radLabel1.RootElement.Enabled = false;
            // 
            // btnReadFromTerminal
            // 
            resources.ApplyResources(this.btnReadFromTerminal, "btnReadFromTerminal");
            this.btnReadFromTerminal.Name = "btnReadFromTerminal";
            this.btnReadFromTerminal.RootElement.ControlBounds = new System.Drawing.Rectangle(9, 329, 143, 24);
            this.btnReadFromTerminal.RootElement.Enabled = true;
            this.btnReadFromTerminal.Click += new System.EventHandler(this.btnReadFromTerminal_Click);
            // 
            // radLabel6
            // 
            this.radLabel6.ForeColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.radLabel6, "radLabel6");
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.RootElement.ControlBounds = new System.Drawing.Rectangle(9, 359, 418, 18);
            this.radLabel6.RootElement.Enabled = false;
            // 
            // btnWriteToTerminal
            // 
            resources.ApplyResources(this.btnWriteToTerminal, "btnWriteToTerminal");
            this.btnWriteToTerminal.Name = "btnWriteToTerminal";
            this.btnWriteToTerminal.RootElement.ControlBounds = new System.Drawing.Rectangle(163, 329, 143, 24);
            this.btnWriteToTerminal.RootElement.Enabled = false;
            this.btnWriteToTerminal.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // TermInfoCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReadFromTerminal);
            this.Controls.Add(this.radLabel6);
            this.Controls.Add(this.gbInfo);
            this.Controls.Add(this.btnWriteToTerminal);
            this.Name = "TermInfoCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gbInfo)).EndInit();
            this.gbInfo.ResumeLayout(false);
            this.gbInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastChangeYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastUpdateYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacturer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastChangeMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastChangeDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastUpdateMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLastUpdateDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPurpose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbComplectness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbStartDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbManufacMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMinorVer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMajorVer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSerialNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbObjectName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLineName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReadFromTerminal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnWriteToTerminal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox gbInfo;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadTextBox tbSerialNum;
        private Telerik.WinControls.UI.RadTextBox tbObjectName;
        private Telerik.WinControls.UI.RadTextBox tbLineName;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadTextBox tbMinorVer;
        private Telerik.WinControls.UI.RadTextBox tbMajorVer;
        private Telerik.WinControls.UI.RadButton btnWriteToTerminal;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadButton btnReadFromTerminal;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadTextBox tbManufacYear;
        private Telerik.WinControls.UI.RadTextBox tbManufacMonth;
        private Telerik.WinControls.UI.RadTextBox tbManufacturer;
        private Telerik.WinControls.UI.RadLabel radLabel15;
        private Telerik.WinControls.UI.RadTextBox tbInterface;
        private Telerik.WinControls.UI.RadLabel radLabel14;
        private Telerik.WinControls.UI.RadTextBox tbPurpose;
        private Telerik.WinControls.UI.RadLabel radLabel13;
        private Telerik.WinControls.UI.RadTextBox tbComplectness;
        private Telerik.WinControls.UI.RadLabel radLabel12;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private Telerik.WinControls.UI.RadTextBox tbStartYear;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadTextBox tbStartMonth;
        private Telerik.WinControls.UI.RadTextBox tbStartDay;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        private Telerik.WinControls.UI.RadLabel radLabel19;
        private Telerik.WinControls.UI.RadLabel radLabel18;
        private Telerik.WinControls.UI.RadTextBox tbLastChangeYear;
        private Telerik.WinControls.UI.RadTextBox tbLastUpdateYear;
        private Telerik.WinControls.UI.RadLabel radLabel20;
        private Telerik.WinControls.UI.RadTextBox tbLastChangeMonth;
        private Telerik.WinControls.UI.RadLabel radLabel16;
        private Telerik.WinControls.UI.RadTextBox tbLastChangeDay;
        private Telerik.WinControls.UI.RadLabel radLabel21;
        private Telerik.WinControls.UI.RadTextBox tbLastUpdateMonth;
        private Telerik.WinControls.UI.RadTextBox tbLastUpdateDay;
        private Telerik.WinControls.UI.RadLabel radLabel17;
    }
}
