/*
 * Shows a slice of switch events (every event sharing the current event's date and switch phase)
 * as vector name/value rows in a list view. It also builds a pair of SwitchTable grids (on and
 * off) per device switch of the assigned terminal. Column widths are kept the same across all
 * grids: a resize in one grid is copied to the others. Layout and grid column widths are loaded
 * from an XML profile file in the constructor and written back when the form closes. Terminal
 * should be assigned before CurrentSwitchEvent, because the list is filled only when both are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib.Switch;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.Switch;

namespace Melrevio.ARMForms.Switch
{
	public class SwitchRegEventSliceForm : BaseForm, ISettingsSupport, IFontSupport
	{
		/// <summary>
		/// Grid column widths read from the GridsProperties settings node; the same list is handed
		/// to every SwitchTable when the tables are built.
		/// </summary>
		private readonly List<int> m_ColWidthes = new List<int>();
		/// <summary>
		/// Splitters created alongside the grids; they are kept here so they can be removed from
		/// Controls when the terminal changes.
		/// </summary>
		private readonly List<Splitter> m_Splitters = new List<Splitter>();
		private readonly List<SwitchTable> m_SwitchTablesOff = new List<SwitchTable>();
		private readonly List<SwitchTable> m_SwitchTablesOn = new List<SwitchTable>();
		private const string SettingsFileName = "SwitchRegEventSliceForm.xml";
		private const string RootTagName = "SwitchRegEventSliceForm";
		private const string CurrentsListTagName = "CurrentsList";
		private const string VectorNameColWidthAttributeName = "VectorNameColWidth";
		private const string VectorValueColWidthAttributeName = "VectorValueColWidth";
		private const string ListHeightWidthAttributeName = "ListHeight";
		private const string TablesListTagName = "TablesList";
		private const string FormTagName = "Form";
		private const string FormWidthAttributeName = "Width";
		private const string AHPortionAttributeName = "AHPortion";
		private const string GridsPropertiesTagName = "GridsProperties";
		private const string GridColWidthAttributeName = "GridColWidth";
		/// <summary>
		/// Full path of the XML settings file, built in the constructor from the profile directory.
		/// </summary>
		private string m_FormSettingsFileName = string.Empty;
		private SwitchEvent m_CurrentSwitchEvent;
		private Terminal m_Terminal;
		private System.Windows.Forms.ListView listViewSwSlice;
		private System.Windows.Forms.ColumnHeader columnVectorName;
		private System.Windows.Forms.ColumnHeader columnVectorValue;
		private System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.IContainer components = null;
		private Font m_UserFont;

		public SwitchRegEventSliceForm(string settingsprofile)
		{
			this.InitializeComponent();
			// Example: profile "C:\p" gives "C:\p\SwitchRegEventSliceForm.xml". Loading right
			// after InitializeComponent overrides the designer defaults before any grid exists, so
			// m_ColWidthes is ready when Terminal builds the tables.
			this.FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SwitchRegEventSliceForm.SettingsFileName;
			((ISettingsSupport)this).LoadSettings(this.FormSettingsFileName);
		}

		/// <summary>
		/// Copies the resized grid's column widths to every other on/off grid so all tables show
		/// the same column layout.
		/// </summary>
		private void switchTable_DataGridColumnResizeHandler(object sender, SwitchTable.DataGridColumnResizeEventArgs e)
		{
			SwitchTable switchTable = sender as SwitchTable;
			if ( switchTable != null )
			{
				// The sender is skipped so its own widths are not assigned back to it.
				foreach ( SwitchTable st in this.m_SwitchTablesOff )
					if ( st != sender )
						st.ColWidthes = switchTable.ColWidthes;
				foreach ( SwitchTable st in this.m_SwitchTablesOn )
					if ( st != sender )
						st.ColWidthes = switchTable.ColWidthes;
			}
		}

		#region Публичные свойства, методы

		public List<SwitchTable> SwitchTablesOff
		{
			get { return this.m_SwitchTablesOff; }
		}

		public List<SwitchTable> SwitchTablesOn
		{
			get { return this.m_SwitchTablesOn; }
		}

		public SwitchEvent CurrentSwitchEvent
		{
			get { return this.m_CurrentSwitchEvent; }
			// Acts only when a different event is assigned. Assigning the same event again does
			// not rebuild the list.
			set
			{
				if ( this.m_CurrentSwitchEvent != value )
				{
					// The list is cleared even when the new value is null, or when no terminal is
					// set and nothing can be added.
					this.listViewSwSlice.Items.Clear();
					this.m_CurrentSwitchEvent = value;
					if ( this.m_CurrentSwitchEvent != null )
					{
						if ( this.m_Terminal != null )
						{
							// Looks up the events on the current event's switch that share its
							// date and switch phase, then adds one row per event.
							List<SwitchEvent> switchEventList = this.m_Terminal.SwitchManager.DeviceSwitches[this.m_CurrentSwitchEvent.SwitchNo].
								GetEventsByDateAndSwitchPhase( this.m_CurrentSwitchEvent.Date, this.m_CurrentSwitchEvent.SwitchPhaseNo );
							foreach ( SwitchEvent e in switchEventList )
							{
								// Phases with no vectors are skipped, so no row is added for them.
								if ( this.m_Terminal.SwitchManager.DeviceSwitches[e.SwitchNo].CZGSwitchPhases[e.SwitchPhaseNo].SwitchPhase.SwitchVectors.Count > 0 )
								{
									ListViewItem item = this.listViewSwSlice.Items.Add( this.m_Terminal.SwitchManager.DeviceSwitches[e.SwitchNo].
																				CZGSwitchPhases[e.SwitchPhaseNo].SwitchPhase.SwitchVectors[e.VectorIndex].Name );
									// If the current event's switch is primary, the value is
									// scaled by Ktr/1000. For example, Ktr 600 and Value 2.5 give
									// 0.6 × 2.5 = 1.5, shown as "1.5000". Otherwise the raw value
									// is shown with four decimals. The primary check is made on
									// the current event's switch for every row.
									item.SubItems.Add( string.Format( "{0:F4}", ( this.m_Terminal.SwitchManager.DeviceSwitches[this.m_CurrentSwitchEvent.SwitchNo].IsPrimary ) ? ( e.Ktr / 1000.0 * e.Value ) : e.Value ) );
								}
							}
						}
					}
				}
			}
		}

		public Terminal Terminal
		{
			get { return this.m_Terminal; }
			set
			{
				// A new non-null terminal rebuilds every grid. Assigning null only clears the list
				// and leaves the old grids in place.
				if ( this.m_Terminal != value )
				{
					this.m_Terminal = value;
					this.listViewSwSlice.Items.Clear();
					if ( this.m_Terminal != null )
					{
						foreach ( var st in this.m_SwitchTablesOff )
							this.Controls.Remove( st );
						this.m_SwitchTablesOff.Clear();
						foreach ( var st in this.m_SwitchTablesOn )
							this.Controls.Remove( st );
						this.m_SwitchTablesOn.Clear();
						foreach ( var sp in this.m_Splitters )
							this.Controls.Remove( sp );
						this.m_Splitters.Clear();
						// The list view and its splitter are taken out and re-added after the
						// grids. This keeps them last in the Controls collection, which fixes
						// where they fall among the Top-docked controls.
						this.Controls.Remove( this.splitter1 );
						this.Controls.Remove( this.listViewSwSlice );
						// Switches are walked from last to first. Together with the add order,
						// this sets the vertical stacking of the Top-docked grids and splitters.
						for ( int i = ( this.m_Terminal.SwitchManager.DeviceSwitches.Count - 1 ); i >= 0; i-- )
						{
							var st = new SwitchTable( this.m_Terminal.SwitchManager.DeviceSwitches[i], SwitchTableInfoType.On ) { Title = Resources.Melrevio_ARM_SwitchTableOns + this.m_Terminal.SwitchManager.DeviceSwitches[i].CZGSwitch.Name };
							this.m_SwitchTablesOn.Add( st );
							st.Dock = DockStyle.Top;
							this.Controls.Add( st );
							var sp = new Splitter() { Dock = DockStyle.Top };
							// Each splitter is added right after its grid, so every grid is
							// followed by its own splitter in the dock order.
							this.Controls.Add( sp );
							this.m_Splitters.Add( sp );
							// Every grid starts with the widths loaded from settings and is wired
							// to the shared resize handler.
							st.ColWidthes = this.m_ColWidthes;
							st.DataGridColumnResizeHandler += switchTable_DataGridColumnResizeHandler;
							st = new SwitchTable( this.m_Terminal.SwitchManager.DeviceSwitches[i], SwitchTableInfoType.Off ) { Title = Resources.Melrevio_ARM_SwitchTableOffs + this.m_Terminal.SwitchManager.DeviceSwitches[i].CZGSwitch.Name };
							this.m_SwitchTablesOff.Add(st);
							st.Dock = DockStyle.Top;
							this.Controls.Add(st);
							sp = new Splitter() { Dock = DockStyle.Top };
							this.Controls.Add(sp);
							this.m_Splitters.Add(sp);
							st.ColWidthes = this.m_ColWidthes;
							st.DataGridColumnResizeHandler += switchTable_DataGridColumnResizeHandler;
						}
						this.Controls.Add( this.splitter1 );
						this.Controls.Add( this.listViewSwSlice );
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the data and the test data of every on and off grid.
		/// </summary>
		public void RefreshResources( SwitchManager switchManager )
		{
			foreach ( SwitchTable st in this.m_SwitchTablesOff )
			{
				st.RefreshData();
				st.RefreshTestData();
			}
			foreach ( SwitchTable st in this.m_SwitchTablesOn )
			{
				st.RefreshData();
				st.RefreshTestData();
			}
		}

		#endregion Публичные свойства, методы
		/// <summary>
		/// Writes the settings whenever the form closes. The handler is attached in
		/// InitializeComponent.
		/// </summary>
		private void SwitchRegEventSliceForm_FormClosing( object sender, FormClosingEventArgs e )
		{
			( (ISettingsSupport)this ).SaveSettings( this.FormSettingsFileName );
		}

		#region ISettingsSupport Members

		void ISettingsSupport.LoadSettings( string fileName )
		{
			// With no settings file, the designer defaults stay in effect.
			if ( !System.IO.File.Exists( fileName ) )
				return;
			XmlDocument document = new XmlDocument();
			try
			{
				document.Load( fileName );
				XmlElement docElement = document.DocumentElement;
				if ( docElement != null )
				{
					// The indexer returns null when the element is missing, so each section is
					// optional.
					XmlNode tempNode = docElement.GetElementsByTagName( SwitchRegEventSliceForm.CurrentsListTagName )[0];
					if ( tempNode != null )
					{
						if ( tempNode.Attributes != null )
						{
							// Each attribute is applied only if present. A non-numeric value
							// throws and ends up in the catch, but values already applied stay.
							if ( tempNode.Attributes[SwitchRegEventSliceForm.VectorNameColWidthAttributeName] != null )
								this.columnVectorName.Width = Convert.ToInt32( tempNode.Attributes[SwitchRegEventSliceForm.VectorNameColWidthAttributeName].Value );
							if ( tempNode.Attributes[SwitchRegEventSliceForm.VectorValueColWidthAttributeName] != null )
								this.columnVectorValue.Width = Convert.ToInt32( tempNode.Attributes[SwitchRegEventSliceForm.VectorValueColWidthAttributeName].Value );
							if ( tempNode.Attributes[SwitchRegEventSliceForm.ListHeightWidthAttributeName] != null )
								this.listViewSwSlice.Height = Convert.ToInt32( tempNode.Attributes[SwitchRegEventSliceForm.ListHeightWidthAttributeName].Value );
						}
					}
					tempNode = docElement.GetElementsByTagName( SwitchRegEventSliceForm.FormTagName ).Item( 0 );
					if ( tempNode != null )
					{
						if ( tempNode.Attributes != null )
						{
							if ( tempNode.Attributes[SwitchRegEventSliceForm.FormWidthAttributeName] != null )
								this.Width = Convert.ToInt32( tempNode.Attributes[SwitchRegEventSliceForm.FormWidthAttributeName].Value );
							// The value is parsed with the current culture, the same culture
							// SaveSettings uses to write it.
							if ( tempNode.Attributes.GetNamedItem( SwitchRegEventSliceForm.AHPortionAttributeName ) != null )
								this.AutoHidePortion = Convert.ToDouble( tempNode.Attributes.GetNamedItem( SwitchRegEventSliceForm.AHPortionAttributeName ).Value );
						}
					}
					tempNode = docElement.GetElementsByTagName( SwitchRegEventSliceForm.GridsPropertiesTagName ).Item( 0 );
					if ( tempNode != null )
					{
						// Widths are read as GridColWidth0, GridColWidth1, … and reading stops at
						// the first missing index. A missing GridsProperties node leaves the list
						// untouched.
						this.m_ColWidthes.Clear();
						var i = 0;
						if ( tempNode.Attributes != null )
							while ( tempNode.Attributes.GetNamedItem( SwitchRegEventSliceForm.GridColWidthAttributeName + i ) != null )
							{
								this.m_ColWidthes.Add( Convert.ToInt32( tempNode.Attributes.GetNamedItem( SwitchRegEventSliceForm.GridColWidthAttributeName + i ).Value ) );
								i++;
							}
					}
				}
			}
			catch ( Exception ex )
			{
				// Any load failure, whether XML or number format, is reported to the user instead
				// of stopping form construction.
				Common.Common.ShowError( Resources.Melrevio_ARM_CantLoadFormSettings, ex );
			}
		}

		/// <summary>
		/// Rebuilds the whole settings file from the current control sizes each time. Any existing
		/// content is replaced when the document is saved.
		/// </summary>
		void ISettingsSupport.SaveSettings( string fileName )
		{
			var document = new XmlDocument();
			try
			{
				document.AppendChild( document.CreateXmlDeclaration( "1.0", "UTF-8", null ) );
				var docElement = document.CreateElement( SwitchRegEventSliceForm.RootTagName );
				document.AppendChild( docElement );

				var currentsListNode = document.CreateElement( SwitchRegEventSliceForm.CurrentsListTagName );
				var sizeAttr = document.CreateAttribute( SwitchRegEventSliceForm.VectorNameColWidthAttributeName );
				sizeAttr.Value = this.columnVectorName.Width.ToString();
				if ( currentsListNode.Attributes != null )
					currentsListNode.Attributes.Append( sizeAttr );

				sizeAttr = document.CreateAttribute( SwitchRegEventSliceForm.VectorValueColWidthAttributeName );
				sizeAttr.Value = this.columnVectorValue.Width.ToString();
				if ( currentsListNode.Attributes != null )
					currentsListNode.Attributes.Append( sizeAttr );

				sizeAttr = document.CreateAttribute( SwitchRegEventSliceForm.ListHeightWidthAttributeName );
				sizeAttr.Value = this.listViewSwSlice.Height.ToString();
				if ( currentsListNode.Attributes != null )
					currentsListNode.Attributes.Append( sizeAttr );

				docElement.AppendChild( currentsListNode );

				// An empty TablesList element is written; LoadSettings does not read it.
				XmlNode eventsListNode = document.CreateElement( SwitchRegEventSliceForm.TablesListTagName );
				docElement.AppendChild( eventsListNode );

				XmlNode formNode = document.CreateElement( SwitchRegEventSliceForm.FormTagName );

				sizeAttr = document.CreateAttribute( SwitchRegEventSliceForm.FormWidthAttributeName );
				sizeAttr.Value = this.Width.ToString();
				if ( formNode.Attributes != null )
					formNode.Attributes.Append( sizeAttr );

				sizeAttr = document.CreateAttribute( SwitchRegEventSliceForm.AHPortionAttributeName );
				sizeAttr.Value = this.AutoHidePortion.ToString();
				if ( formNode.Attributes != null )
					formNode.Attributes.Append( sizeAttr );

				docElement.AppendChild( formNode );
				// Grid widths are taken from the first off-grid only, since the resize handler
				// keeps all grids in step. With no grids (no terminal assigned), GridsProperties
				// is omitted.
				if ( this.m_SwitchTablesOff.Count > 0 )
				{
					XmlNode gridsPropertiesNode = document.CreateElement( SwitchRegEventSliceForm.GridsPropertiesTagName );
					// Writing the index into the attribute name (GridColWidth0, GridColWidth1, …)
					// matches the sequential read loop in LoadSettings.
					List<int> lstColWidthes = this.m_SwitchTablesOff[0].ColWidthes;
					for ( var i = 0; i < lstColWidthes.Count; i++ )
					{
						sizeAttr = document.CreateAttribute( SwitchRegEventSliceForm.GridColWidthAttributeName + i );
						sizeAttr.Value = lstColWidthes[i].ToString();
						if ( gridsPropertiesNode.Attributes != null )
							gridsPropertiesNode.Attributes.Append( sizeAttr );
					}
					docElement.AppendChild( gridsPropertiesNode );
				}
				document.Save( fileName );
			}
			catch ( Exception ex )
			{
				// Save failures are shown to the user rather than thrown, so closing the form
				// continues.
				Common.Common.ShowError( Resources.Melrevio_ARM_CantSaveFormSettings, ex );
			}
		}

		#endregion ISettingsSupport Members

        public Font UserFont
        {
            get { return this.m_UserFont; }
            // Also applies the font to the form itself, so child controls without their own font
            // pick it up.
            set { this.m_UserFont = value; this.Font = value; }
        }

        public string FormSettingsFileName
        {
            get { return this.m_FormSettingsFileName; }
            set { this.m_FormSettingsFileName = value; }
        }

		/// <summary>
		/// Releases designer components before the base form is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Designer-built layout: a details-view list with name and value columns plus its
        /// splitter. The close button is turned off, and FormClosing is hooked so settings get
        /// saved.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchRegEventSliceForm));
            this.listViewSwSlice = new System.Windows.Forms.ListView();
            this.columnVectorName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnVectorValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            this.listViewSwSlice.AccessibleDescription = null;
            this.listViewSwSlice.AccessibleName = null;
            resources.ApplyResources(this.listViewSwSlice, "listViewSwSlice");
            this.listViewSwSlice.BackgroundImage = null;
            this.listViewSwSlice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnVectorName,
            this.columnVectorValue});
            this.listViewSwSlice.Font = null;
            this.listViewSwSlice.FullRowSelect = true;
            this.listViewSwSlice.GridLines = true;
            this.listViewSwSlice.Name = "listViewSwSlice";
            this.listViewSwSlice.UseCompatibleStateImageBehavior = false;
            this.listViewSwSlice.View = System.Windows.Forms.View.Details;
            resources.ApplyResources(this.columnVectorName, "columnVectorName");
            resources.ApplyResources(this.columnVectorValue, "columnVectorValue");
            this.splitter1.AccessibleDescription = null;
            this.splitter1.AccessibleName = null;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.BackgroundImage = null;
            this.splitter1.Font = null;
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CloseButton = false;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.listViewSwSlice);
            this.Font = null;
            this.Icon = null;
            this.Name = "SwitchRegEventSliceForm";
            this.ToolTipText = null;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SwitchRegEventSliceForm_FormClosing);
            this.ResumeLayout(false);

        }
	}
}
