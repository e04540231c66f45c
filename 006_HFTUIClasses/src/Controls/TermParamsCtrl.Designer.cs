using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HFTransceiverClasses;
using ToolsAndServices;
using HFTUIClasses.Classes;
using Telerik.WinControls.UI;

namespace HFTUIClasses.Controls
{
    partial class TermParamsCtrl
    {
        #region Обязательные элементы, установленные конструктором

        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;      

        #endregion
        
        #region Методы, автоматически сгенерированные конструктором

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Метод поддержки Designer — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermParamsCtrl));
            this.gbCommonParams = new Telerik.WinControls.UI.RadGroupBox();
            this.ddlDevNum = new Telerik.WinControls.UI.RadDropDownList();
            this.ddlLineType = new Telerik.WinControls.UI.RadDropDownList();
            this.udCentralFreq = new System.Windows.Forms.NumericUpDown();
            this.cbTimeSync = new Telerik.WinControls.UI.RadCheckBox();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.gbProtect = new Telerik.WinControls.UI.RadGroupBox();
            this.radLabel14 = new Telerik.WinControls.UI.RadLabel();
            this.ddlManipulationType = new Telerik.WinControls.UI.RadDropDownList();
            this.ddlTDelay = new Telerik.WinControls.UI.RadDropDownList();
            this.ddlTImp = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel7 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.ddlRemoteDevice = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.ddlProtectType = new Telerik.WinControls.UI.RadDropDownList();
            this.gbSignalization = new Telerik.WinControls.UI.RadGroupBox();
            this.ddlWarnTMan = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel9 = new Telerik.WinControls.UI.RadLabel();
            this.cbWarnRZ = new Telerik.WinControls.UI.RadCheckBox();
            this.ddlWarnBarrier = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel8 = new Telerik.WinControls.UI.RadLabel();
            this.gbACParams = new Telerik.WinControls.UI.RadGroupBox();
            this.gbAC3Param = new Telerik.WinControls.UI.RadGroupBox();
            this.ddlAC3Param = new Telerik.WinControls.UI.RadDropDownList();
            this.lblProtocol = new Telerik.WinControls.UI.RadLabel();
            this.gbAC2Param = new Telerik.WinControls.UI.RadGroupBox();
            this.lblAC2Param = new Telerik.WinControls.UI.RadLabel();
            this.ddlAC2Param = new Telerik.WinControls.UI.RadDropDownList();
            this.gbAC1Param = new Telerik.WinControls.UI.RadGroupBox();
            this.ddlAC1Param = new Telerik.WinControls.UI.RadDropDownList();
            this.lblACParam1 = new Telerik.WinControls.UI.RadLabel();
            this.gbSettings = new Telerik.WinControls.UI.RadGroupBox();
            this.ddlLevelUout = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel13 = new Telerik.WinControls.UI.RadLabel();
            this.ddlAttLow = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel11 = new Telerik.WinControls.UI.RadLabel();
            this.ddlAttHigh = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel10 = new Telerik.WinControls.UI.RadLabel();
            this.gbCorrection = new Telerik.WinControls.UI.RadGroupBox();
            this.btnCurrentCorretion = new Telerik.WinControls.UI.RadButton();
            this.btnVoltageCorrection = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.gbCommonParams)).BeginInit();
            this.gbCommonParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlDevNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlLineType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCentralFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbProtect)).BeginInit();
            this.gbProtect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlManipulationType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTImp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlRemoteDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlProtectType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSignalization)).BeginInit();
            this.gbSignalization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlWarnTMan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWarnRZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlWarnBarrier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbACParams)).BeginInit();
            this.gbACParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbAC3Param)).BeginInit();
            this.gbAC3Param.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAC3Param)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProtocol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAC2Param)).BeginInit();
            this.gbAC2Param.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblAC2Param)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAC2Param)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAC1Param)).BeginInit();
            this.gbAC1Param.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAC1Param)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblACParam1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSettings)).BeginInit();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlLevelUout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAttLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAttHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCorrection)).BeginInit();
            this.gbCorrection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCurrentCorretion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVoltageCorrection)).BeginInit();
            this.SuspendLayout();
            // 
            // gbCommonParams
            // 
            this.gbCommonParams.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbCommonParams.Controls.Add(this.ddlDevNum);
            this.gbCommonParams.Controls.Add(this.ddlLineType);
            this.gbCommonParams.Controls.Add(this.udCentralFreq);
            this.gbCommonParams.Controls.Add(this.cbTimeSync);
            this.gbCommonParams.Controls.Add(this.radLabel3);
            this.gbCommonParams.Controls.Add(this.radLabel2);
            this.gbCommonParams.Controls.Add(this.radLabel1);
            resources.ApplyResources(this.gbCommonParams, "gbCommonParams");
            this.gbCommonParams.Name = "gbCommonParams";
            // 
            // 
            // 
            this.gbCommonParams.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 798, 118);
            // 
            // ddlDevNum
            // 
            this.ddlDevNum.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlDevNum, "ddlDevNum");
            this.ddlDevNum.Name = "ddlDevNum";
            // 
            // 
            // 
            this.ddlDevNum.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 69, 195, 20);
            this.ddlDevNum.SelectedValueChanged += new System.EventHandler(this.ddlDevNum_SelectedValueChanged);
            // 
            // ddlLineType
            // 
            this.ddlLineType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlLineType, "ddlLineType");
            this.ddlLineType.Name = "ddlLineType";
            // 
            // 
            // 
            this.ddlLineType.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 43, 195, 20);
            this.ddlLineType.SelectedValueChanged += new System.EventHandler(this.ddlLineType_SelectedValueChanged);
            // 
            // udCentralFreq
            // 
            resources.ApplyResources(this.udCentralFreq, "udCentralFreq");
            this.udCentralFreq.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.udCentralFreq.Minimum = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.udCentralFreq.Name = "udCentralFreq";
            this.udCentralFreq.Value = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.udCentralFreq.ValueChanged += new System.EventHandler(this.udCentralFreq_ValueChanged);
            // 
            // cbTimeSync
            // 
            this.cbTimeSync.CheckAlignment = System.Drawing.ContentAlignment.MiddleRight;
            resources.ApplyResources(this.cbTimeSync, "cbTimeSync");
            this.cbTimeSync.Name = "cbTimeSync";
            // 
            // 
            // 
            this.cbTimeSync.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 93, 195, 18);
            this.cbTimeSync.RootElement.StretchHorizontally = true;
            this.cbTimeSync.CheckStateChanged += new System.EventHandler(this.TimeSync_CheckStateChanged);
            // 
            // radLabel3
            // 
            resources.ApplyResources(this.radLabel3, "radLabel3");
            this.radLabel3.Name = "radLabel3";
            // 
            // 
            // 
            this.radLabel3.RootElement.ControlBounds = new System.Drawing.Rectangle(110, 45, 61, 18);
            // 
            // radLabel2
            // 
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            // 
            // 
            // 
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(79, 69, 92, 18);
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(32, 21, 139, 18);
            // 
            // gbProtect
            // 
            this.gbProtect.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbProtect.Controls.Add(this.radLabel14);
            this.gbProtect.Controls.Add(this.ddlManipulationType);
            this.gbProtect.Controls.Add(this.ddlTDelay);
            this.gbProtect.Controls.Add(this.ddlTImp);
            this.gbProtect.Controls.Add(this.radLabel7);
            this.gbProtect.Controls.Add(this.radLabel6);
            this.gbProtect.Controls.Add(this.radLabel5);
            this.gbProtect.Controls.Add(this.ddlRemoteDevice);
            this.gbProtect.Controls.Add(this.radLabel4);
            this.gbProtect.Controls.Add(this.ddlProtectType);
            resources.ApplyResources(this.gbProtect, "gbProtect");
            this.gbProtect.Name = "gbProtect";
            // 
            // 
            // 
            this.gbProtect.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 118, 798, 159);
            // 
            // radLabel14
            // 
            resources.ApplyResources(this.radLabel14, "radLabel14");
            this.radLabel14.Name = "radLabel14";
            // 
            // ddlManipulationType
            // 
            this.ddlManipulationType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlManipulationType, "ddlManipulationType");
            this.ddlManipulationType.Name = "ddlManipulationType";
            this.ddlManipulationType.SelectedValueChanged += new System.EventHandler(this.ddlManipulationType_SelectedValueChanged);
            // 
            // ddlTDelay
            // 
            this.ddlTDelay.DefaultItemsCountInDropDown = 10;
            this.ddlTDelay.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlTDelay, "ddlTDelay");
            this.ddlTDelay.Name = "ddlTDelay";
            // 
            // 
            // 
            this.ddlTDelay.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 99, 195, 20);
            this.ddlTDelay.SelectedValueChanged += new System.EventHandler(this.ddlTDelay_SelectedValueChanged);
            // 
            // ddlTImp
            // 
            this.ddlTImp.DefaultItemsCountInDropDown = 10;
            this.ddlTImp.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlTImp, "ddlTImp");
            this.ddlTImp.Name = "ddlTImp";
            // 
            // 
            // 
            this.ddlTImp.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 73, 195, 20);
            this.ddlTImp.SelectedValueChanged += new System.EventHandler(this.ddlTImp_SelectedValueChanged);
            // 
            // radLabel7
            // 
            resources.ApplyResources(this.radLabel7, "radLabel7");
            this.radLabel7.Name = "radLabel7";
            // 
            // 
            // 
            this.radLabel7.RootElement.ControlBounds = new System.Drawing.Rectangle(32, 99, 139, 18);
            // 
            // radLabel6
            // 
            resources.ApplyResources(this.radLabel6, "radLabel6");
            this.radLabel6.Name = "radLabel6";
            // 
            // 
            // 
            this.radLabel6.RootElement.ControlBounds = new System.Drawing.Rectangle(13, 73, 158, 18);
            // 
            // radLabel5
            // 
            resources.ApplyResources(this.radLabel5, "radLabel5");
            this.radLabel5.Name = "radLabel5";
            // 
            // 
            // 
            this.radLabel5.RootElement.ControlBounds = new System.Drawing.Rectangle(62, 47, 109, 18);
            // 
            // ddlRemoteDevice
            // 
            this.ddlRemoteDevice.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlRemoteDevice, "ddlRemoteDevice");
            this.ddlRemoteDevice.Name = "ddlRemoteDevice";
            // 
            // 
            // 
            this.ddlRemoteDevice.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 47, 195, 20);
            this.ddlRemoteDevice.SelectedValueChanged += new System.EventHandler(this.ddlRemoteDevice_SelectedValueChanged);
            // 
            // radLabel4
            // 
            resources.ApplyResources(this.radLabel4, "radLabel4");
            this.radLabel4.Name = "radLabel4";
            // 
            // 
            // 
            this.radLabel4.RootElement.ControlBounds = new System.Drawing.Rectangle(103, 21, 68, 18);
            // 
            // ddlProtectType
            // 
            this.ddlProtectType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlProtectType, "ddlProtectType");
            this.ddlProtectType.Name = "ddlProtectType";
            // 
            // 
            // 
            this.ddlProtectType.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 21, 195, 20);
            this.ddlProtectType.SelectedValueChanged += new System.EventHandler(this.ddlProtectType_SelectedValueChanged);
            // 
            // gbSignalization
            // 
            this.gbSignalization.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbSignalization.Controls.Add(this.ddlWarnTMan);
            this.gbSignalization.Controls.Add(this.radLabel9);
            this.gbSignalization.Controls.Add(this.cbWarnRZ);
            this.gbSignalization.Controls.Add(this.ddlWarnBarrier);
            this.gbSignalization.Controls.Add(this.radLabel8);
            resources.ApplyResources(this.gbSignalization, "gbSignalization");
            this.gbSignalization.Name = "gbSignalization";
            // 
            // 
            // 
            this.gbSignalization.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 277, 798, 105);
            // 
            // ddlWarnTMan
            // 
            this.ddlWarnTMan.DefaultItemsCountInDropDown = 10;
            this.ddlWarnTMan.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlWarnTMan, "ddlWarnTMan");
            this.ddlWarnTMan.Name = "ddlWarnTMan";
            // 
            // 
            // 
            this.ddlWarnTMan.RootElement.ControlBounds = new System.Drawing.Rectangle(263, 70, 146, 20);
            this.ddlWarnTMan.SelectedValueChanged += new System.EventHandler(this.ddlWarnTMan_SelectedValueChanged);
            // 
            // radLabel9
            // 
            resources.ApplyResources(this.radLabel9, "radLabel9");
            this.radLabel9.Name = "radLabel9";
            // 
            // 
            // 
            this.radLabel9.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 70, 222, 18);
            // 
            // cbWarnRZ
            // 
            this.cbWarnRZ.CheckAlignment = System.Drawing.ContentAlignment.MiddleRight;
            resources.ApplyResources(this.cbWarnRZ, "cbWarnRZ");
            this.cbWarnRZ.Name = "cbWarnRZ";
            // 
            // 
            // 
            this.cbWarnRZ.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 46, 272, 18);
            this.cbWarnRZ.RootElement.StretchHorizontally = true;
            this.cbWarnRZ.CheckStateChanged += new System.EventHandler(this.cbWarnRZ_CheckStateChanged);
            // 
            // ddlWarnBarrier
            // 
            this.ddlWarnBarrier.DefaultItemsCountInDropDown = 10;
            this.ddlWarnBarrier.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlWarnBarrier, "ddlWarnBarrier");
            this.ddlWarnBarrier.Name = "ddlWarnBarrier";
            // 
            // 
            // 
            this.ddlWarnBarrier.RootElement.ControlBounds = new System.Drawing.Rectangle(263, 21, 146, 20);
            this.ddlWarnBarrier.SelectedValueChanged += new System.EventHandler(this.ddlWarnBarrier_SelectedValueChanged);
            // 
            // radLabel8
            // 
            resources.ApplyResources(this.radLabel8, "radLabel8");
            this.radLabel8.Name = "radLabel8";
            // 
            // 
            // 
            this.radLabel8.RootElement.ControlBounds = new System.Drawing.Rectangle(32, 22, 182, 18);
            // 
            // gbACParams
            // 
            this.gbACParams.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbACParams.Controls.Add(this.gbAC3Param);
            this.gbACParams.Controls.Add(this.gbAC2Param);
            this.gbACParams.Controls.Add(this.gbAC1Param);
            resources.ApplyResources(this.gbACParams, "gbACParams");
            this.gbACParams.Name = "gbACParams";
            // 
            // 
            // 
            this.gbACParams.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 382, 798, 101);
            // 
            // gbAC3Param
            // 
            this.gbAC3Param.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbAC3Param.Controls.Add(this.ddlAC3Param);
            this.gbAC3Param.Controls.Add(this.lblProtocol);
            resources.ApplyResources(this.gbAC3Param, "gbAC3Param");
            this.gbAC3Param.Name = "gbAC3Param";
            // 
            // 
            // 
            this.gbAC3Param.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 96, 794, 35);
            // 
            // ddlAC3Param
            // 
            this.ddlAC3Param.DefaultItemsCountInDropDown = 10;
            this.ddlAC3Param.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlAC3Param, "ddlAC3Param");
            this.ddlAC3Param.Name = "ddlAC3Param";
            // 
            // 
            // 
            this.ddlAC3Param.RootElement.ControlBounds = new System.Drawing.Rectangle(215, 8, 146, 20);
            this.ddlAC3Param.SelectedValueChanged += new System.EventHandler(this.ddlAC3Param_SelectedValueChanged);
            // 
            // lblProtocol
            // 
            resources.ApplyResources(this.lblProtocol, "lblProtocol");
            this.lblProtocol.Name = "lblProtocol";
            // 
            // 
            // 
            this.lblProtocol.RootElement.ControlBounds = new System.Drawing.Rectangle(20, 8, 42, 18);
            // 
            // gbAC2Param
            // 
            this.gbAC2Param.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbAC2Param.Controls.Add(this.lblAC2Param);
            this.gbAC2Param.Controls.Add(this.ddlAC2Param);
            resources.ApplyResources(this.gbAC2Param, "gbAC2Param");
            this.gbAC2Param.Name = "gbAC2Param";
            // 
            // 
            // 
            this.gbAC2Param.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 60, 794, 36);
            // 
            // lblAC2Param
            // 
            resources.ApplyResources(this.lblAC2Param, "lblAC2Param");
            this.lblAC2Param.Name = "lblAC2Param";
            // 
            // 
            // 
            this.lblAC2Param.RootElement.ControlBounds = new System.Drawing.Rectangle(20, 7, 129, 18);
            // 
            // ddlAC2Param
            // 
            this.ddlAC2Param.DefaultItemsCountInDropDown = 10;
            this.ddlAC2Param.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlAC2Param, "ddlAC2Param");
            this.ddlAC2Param.Name = "ddlAC2Param";
            // 
            // 
            // 
            this.ddlAC2Param.RootElement.ControlBounds = new System.Drawing.Rectangle(215, 7, 146, 20);
            this.ddlAC2Param.SelectedValueChanged += new System.EventHandler(this.ddlAC2Param_SelectedValueChanged);
            // 
            // gbAC1Param
            // 
            this.gbAC1Param.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbAC1Param.Controls.Add(this.ddlAC1Param);
            this.gbAC1Param.Controls.Add(this.lblACParam1);
            resources.ApplyResources(this.gbAC1Param, "gbAC1Param");
            this.gbAC1Param.Name = "gbAC1Param";
            // 
            // 
            // 
            this.gbAC1Param.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 18, 794, 42);
            // 
            // ddlAC1Param
            // 
            this.ddlAC1Param.DefaultItemsCountInDropDown = 10;
            this.ddlAC1Param.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlAC1Param, "ddlAC1Param");
            this.ddlAC1Param.Name = "ddlAC1Param";
            // 
            // 
            // 
            this.ddlAC1Param.RootElement.ControlBounds = new System.Drawing.Rectangle(215, 11, 146, 20);
            this.ddlAC1Param.SelectedValueChanged += new System.EventHandler(this.ddlAC1Param_SelectedValueChanged);
            // 
            // lblACParam1
            // 
            resources.ApplyResources(this.lblACParam1, "lblACParam1");
            this.lblACParam1.Name = "lblACParam1";
            // 
            // 
            // 
            this.lblACParam1.RootElement.ControlBounds = new System.Drawing.Rectangle(20, 11, 182, 18);
            // 
            // gbSettings
            // 
            this.gbSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbSettings.Controls.Add(this.ddlLevelUout);
            this.gbSettings.Controls.Add(this.radLabel13);
            this.gbSettings.Controls.Add(this.ddlAttLow);
            this.gbSettings.Controls.Add(this.radLabel11);
            this.gbSettings.Controls.Add(this.ddlAttHigh);
            this.gbSettings.Controls.Add(this.radLabel10);
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Name = "gbSettings";
            // 
            // 
            // 
            this.gbSettings.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 483, 798, 100);
            // 
            // ddlLevelUout
            // 
            this.ddlLevelUout.DefaultItemsCountInDropDown = 10;
            this.ddlLevelUout.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlLevelUout, "ddlLevelUout");
            this.ddlLevelUout.Name = "ddlLevelUout";
            // 
            // 
            // 
            this.ddlLevelUout.RootElement.ControlBounds = new System.Drawing.Rectangle(281, 73, 146, 20);
            this.ddlLevelUout.SelectedValueChanged += new System.EventHandler(this.ddlLevelUout_SelectedValueChanged);
            // 
            // radLabel13
            // 
            resources.ApplyResources(this.radLabel13, "radLabel13");
            this.radLabel13.Name = "radLabel13";
            // 
            // 
            // 
            this.radLabel13.RootElement.ControlBounds = new System.Drawing.Rectangle(150, 73, 98, 18);
            // 
            // ddlAttLow
            // 
            this.ddlAttLow.DefaultItemsCountInDropDown = 10;
            this.ddlAttLow.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlAttLow, "ddlAttLow");
            this.ddlAttLow.Name = "ddlAttLow";
            // 
            // 
            // 
            this.ddlAttLow.RootElement.ControlBounds = new System.Drawing.Rectangle(281, 47, 146, 20);
            this.ddlAttLow.SelectedValueChanged += new System.EventHandler(this.ddlAttLow_SelectedValueChanged);
            // 
            // radLabel11
            // 
            resources.ApplyResources(this.radLabel11, "radLabel11");
            this.radLabel11.Name = "radLabel11";
            // 
            // 
            // 
            this.radLabel11.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 21, 253, 18);
            // 
            // ddlAttHigh
            // 
            this.ddlAttHigh.DefaultItemsCountInDropDown = 10;
            this.ddlAttHigh.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            resources.ApplyResources(this.ddlAttHigh, "ddlAttHigh");
            this.ddlAttHigh.Name = "ddlAttHigh";
            // 
            // 
            // 
            this.ddlAttHigh.RootElement.ControlBounds = new System.Drawing.Rectangle(281, 21, 146, 20);
            this.ddlAttHigh.SelectedValueChanged += new System.EventHandler(this.ddlAttHigh_SelectedValueChanged);
            // 
            // radLabel10
            // 
            resources.ApplyResources(this.radLabel10, "radLabel10");
            this.radLabel10.Name = "radLabel10";
            // 
            // 
            // 
            this.radLabel10.RootElement.ControlBounds = new System.Drawing.Rectangle(22, 47, 233, 18);
            // 
            // gbCorrection
            // 
            this.gbCorrection.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbCorrection.Controls.Add(this.btnCurrentCorretion);
            this.gbCorrection.Controls.Add(this.btnVoltageCorrection);
            resources.ApplyResources(this.gbCorrection, "gbCorrection");
            this.gbCorrection.Name = "gbCorrection";
            // 
            // 
            // 
            this.gbCorrection.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 583, 798, 55);
            // 
            // btnCurrentCorretion
            // 
            resources.ApplyResources(this.btnCurrentCorretion, "btnCurrentCorretion");
            this.btnCurrentCorretion.Name = "btnCurrentCorretion";
            // 
            // 
            // 
            this.btnCurrentCorretion.RootElement.ControlBounds = new System.Drawing.Rectangle(187, 21, 158, 24);
            this.btnCurrentCorretion.Click += new System.EventHandler(this.btnCurrentCorretion_Click);
            // 
            // btnVoltageCorrection
            // 
            resources.ApplyResources(this.btnVoltageCorrection, "btnVoltageCorrection");
            this.btnVoltageCorrection.Name = "btnVoltageCorrection";
            // 
            // 
            // 
            this.btnVoltageCorrection.RootElement.ControlBounds = new System.Drawing.Rectangle(13, 21, 158, 24);
            this.btnVoltageCorrection.Click += new System.EventHandler(this.btnVoltageCorrection_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbCorrection);
            this.Controls.Add(this.gbSettings);
            this.Controls.Add(this.gbACParams);
            this.Controls.Add(this.gbSignalization);
            this.Controls.Add(this.gbProtect);
            this.Controls.Add(this.gbCommonParams);
            this.Name = "TermParamsCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gbCommonParams)).EndInit();
            this.gbCommonParams.ResumeLayout(false);
            this.gbCommonParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlDevNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlLineType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCentralFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbProtect)).EndInit();
            this.gbProtect.ResumeLayout(false);
            this.gbProtect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlManipulationType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTImp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlRemoteDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlProtectType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSignalization)).EndInit();
            this.gbSignalization.ResumeLayout(false);
            this.gbSignalization.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlWarnTMan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWarnRZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlWarnBarrier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbACParams)).EndInit();
            this.gbACParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbAC3Param)).EndInit();
            this.gbAC3Param.ResumeLayout(false);
            this.gbAC3Param.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAC3Param)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblProtocol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAC2Param)).EndInit();
            this.gbAC2Param.ResumeLayout(false);
            this.gbAC2Param.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblAC2Param)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAC2Param)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAC1Param)).EndInit();
            this.gbAC1Param.ResumeLayout(false);
            this.gbAC1Param.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAC1Param)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblACParam1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSettings)).EndInit();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlLevelUout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAttLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlAttHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCorrection)).EndInit();
            this.gbCorrection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCurrentCorretion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVoltageCorrection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Общие параметры

        
        #region Элементы управления

        //Линии связи
        private RadGroupBox gbCommonParams;

        //Защита
        private RadGroupBox gbProtect;

        //Сигнализация
        private RadGroupBox gbSignalization;

        //АС
        private RadGroupBox gbACParams;

        //Настройки
        private RadGroupBox gbSettings;

        //Корректировка текущих и выхдоных сигналов
        private RadGroupBox gbCorrection;
        #endregion        
        #endregion        
        #region Элементы для Общих параметров

        /// <summary>
        /// Номер ХА
        /// </summary>
        private RadDropDownList ddlDevNum;

        /// <summary>
        /// Тип линии
        /// </summary>
        private RadDropDownList ddlLineType;

        /// <summary>
        /// Центральная частота
        /// </summary>
        private NumericUpDown udCentralFreq;

        /// <summary>
        /// Синхронизация времени
        /// </summary>
        private RadCheckBox cbTimeSync;
        #endregion        
        #region Элементы для Защиты

        /// <summary>
        /// Вид защиты
        /// </summary>
        private RadDropDownList ddlProtectType;

        /// <summary>
        /// Удалённое устройство
        /// </summary>
        private RadDropDownList ddlRemoteDevice;

        /// <summary>
        /// Длительность задержки линии
        /// </summary>
        private RadDropDownList ddlTDelay;

        /// <summary>
        /// Длительность импульса перекрытия
        /// </summary>
        private RadDropDownList ddlTImp;

        #endregion        
        #region Элементы для сигнализации

        /// <summary>
        /// Сигнализация наличия РЗ
        /// </summary>
        private RadCheckBox cbWarnRZ;

        /// <summary>
        /// Порог предупреждения о приближении к армированию
        /// </summary>
        private RadDropDownList ddlWarnBarrier;

        /// <summary>
        /// Допустимое время без манипуляции
        /// </summary>
        private RadDropDownList ddlWarnTMan;
        #endregion        
        #region Параметры АС
        private RadDropDownList ddlAC3Param;
        private RadLabel lblAC2Param;
        private RadDropDownList ddlAC2Param;
        private RadLabel lblProtocol;
        private RadDropDownList ddlAC1Param;
        private RadLabel lblACParam1;
        private RadGroupBox gbAC3Param;
        private RadGroupBox gbAC2Param;
        private RadGroupBox gbAC1Param; 
        #endregion
        #region Элементы для настроек

        /// <summary>
        /// Уровень выходного напряжения передатчика
        /// </summary>
        private RadDropDownList ddlLevelUout;

        /// <summary>
        /// Аттенюатор шага плавной регулировки
        /// </summary>
        private RadDropDownList ddlAttLow;

        /// <summary>
        /// Аттенюатор шага грубой регулировки
        /// </summary>
        private RadDropDownList ddlAttHigh;        
        #endregion

        #region Радиолэйблы

        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadLabel radLabel7;
        private Telerik.WinControls.UI.RadLabel radLabel6;
        private Telerik.WinControls.UI.RadLabel radLabel9;
        private Telerik.WinControls.UI.RadLabel radLabel8;
        private Telerik.WinControls.UI.RadLabel radLabel13;
        private Telerik.WinControls.UI.RadLabel radLabel11;
        private Telerik.WinControls.UI.RadLabel radLabel10;
        #endregion

        #region Кнопки корректировки каналов в задатчике
        /// <summary>
        /// Корректировка напряжения
        /// </summary>
        private Telerik.WinControls.UI.RadButton btnVoltageCorrection;

        /// <summary>
        /// Корректировка тока
        /// </summary>
        private RadButton btnCurrentCorretion; 
        #endregion

        private RadLabel radLabel14;
        private RadDropDownList ddlManipulationType;
    }
}
