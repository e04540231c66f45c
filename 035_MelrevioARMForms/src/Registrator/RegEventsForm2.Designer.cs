using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.ARMForms.Registrator
{
  partial class RegEventsForm2
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegEventsForm2));
      this.listViewEvents = new System.Windows.Forms.ListView();
      this.columnDevice = new System.Windows.Forms.ColumnHeader();
      this.columnDateTime = new System.Windows.Forms.ColumnHeader();
      this.columnEventName = new System.Windows.Forms.ColumnHeader();
      this.columnState = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.SuspendLayout();
      // 
      // listViewEvents
      // 
      this.listViewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDevice,
            this.columnDateTime,
            this.columnEventName,
            this.columnState});
      resources.ApplyResources(this.listViewEvents, "listViewEvents");
      this.listViewEvents.FullRowSelect = true;
      this.listViewEvents.GridLines = true;
      this.listViewEvents.HideSelection = false;
      this.listViewEvents.LargeImageList = this.imageList1;
      this.listViewEvents.MultiSelect = false;
      this.listViewEvents.Name = "listViewEvents";
      this.listViewEvents.SmallImageList = this.imageList1;
      this.listViewEvents.UseCompatibleStateImageBehavior = false;
      this.listViewEvents.View = System.Windows.Forms.View.Details;
      this.listViewEvents.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewEvents_ColumnClick);
      this.listViewEvents.SelectedIndexChanged += new System.EventHandler(this.listViewEvents_SelectedIndexChanged);
      this.listViewEvents.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewEvents_KeyDown);
      this.listViewEvents.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewEvents_KeyUp);
      this.listViewEvents.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewEvents_MouseDown);
      // 
      // columnDevice
      // 
      resources.ApplyResources(this.columnDevice, "columnDevice");
      // 
      // columnDateTime
      // 
      resources.ApplyResources(this.columnDateTime, "columnDateTime");
      // 
      // columnEventName
      // 
      resources.ApplyResources(this.columnEventName, "columnEventName");
      // 
      // columnState
      // 
      resources.ApplyResources(this.columnState, "columnState");
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
      this.imageList1.Images.SetKeyName(0, "LEDIntermediateImage.bmp");
      this.imageList1.Images.SetKeyName(1, "LEDOffImage.bmp");
      this.imageList1.Images.SetKeyName(2, "LedOnImage.bmp");
      this.imageList1.Images.SetKeyName(3, "LedBadImage.bmp");
      // 
      // RegEventsForm2
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.listViewEvents);
      this.Name = "RegEventsForm2";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegEventsForm_FormClosing);
      this.ResumeLayout(false);

    }
    
    
    #endregion

    private ListView listViewEvents;
    private ColumnHeader columnDevice;
    private ColumnHeader columnDateTime;
    private ColumnHeader columnEventName;
    private ColumnHeader columnState;
    private ImageList imageList1;


  }
}
