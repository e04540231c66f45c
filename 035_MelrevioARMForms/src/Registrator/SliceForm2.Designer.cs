namespace Melrevio.ARMForms.Registrator {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using WeifenLuo.WinFormsUI.Docking;
	
	public class SliceForm2 : DockContent, Melrevio.Common.Types.ISettingsSupport, Melrevio.Common.IFontSupport {
		private IContainer components = null;
		private Font m_UserFont;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ListView listView;
		private ImageList imageList1;
		private Melrevio.ARM.Registrator.RegEvent	LastEvent;

		public Font UserFont {
			get { return m_UserFont; }
			set {
				m_UserFont = value;
				Font = value;
			}
		}

		public string FormSettingsFileName {
			get { return m_FormSettingsFileName; }
			set { m_FormSettingsFileName = value; }
		}

		string m_FormSettingsFileName = string.Empty;

		const string	SettingsFileName = "SliceForm.xml";
		const string	RootTagName = "SliceForm";
		const string	SlicesTagName = "Slices";
		const string	NameWidthAttributeName = "NameWidth";
		const string	StateWidthAttributeName = "StateWidth";
		const string	FormTagName = "Form";
		const string	FormWidthAttributeName = "Width";
		const string	AHPortionAttributeName = "AHPortion";

		const int NameIndex = 0;
		const int StateIndex = 1;

		System.Collections.Generic.List<int> m_Filter;

		public SliceForm2( string settingsprofile) {
			InitializeComponent();
			this.FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
			((Melrevio.Common.Types.ISettingsSupport)this).LoadSettings(FormSettingsFileName);
		}
		
		private void SliceForm_FormClosing(object sender, FormClosingEventArgs e) {
			((Melrevio.Common.Types.ISettingsSupport)this).SaveSettings(FormSettingsFileName);
		}
		
	       public void SetSlice(Melrevio.ARM.Registrator.RegEvent regevent)
	       {
	           if (m_Filter != null)
	             foreach (Melrevio.ARM.Registrator.RegData data in regevent.Owner.RegDatas)
	               data.SliceVisible = data.Enable && m_Filter.Contains(data.GroupNo);
	           bool addItem = false;
	           if ((this.LastEvent == null) || (this.LastEvent.Owner != regevent.Owner) || (this.listView.Items.Count == 0))
	           {
	              this.listView.Items.Clear();
	              addItem = true;
	           }
	           int listIndex = 0;
	           int index = regevent.Index;
	           bool HasReg = regevent.Reg != null;
	           regevent.Slices = regevent.Reg == null ? null : regevent.Reg.GetEventSlice(regevent.Reg.Slices[index]);
	           if (regevent.slice != null)
	           {
	               for (int i = 0; i < regevent.Owner.RegDatas.Count; i++)
	               {
	                 if (regevent.Owner.RegDatas[i].SliceVisible)
	                 {
	                    ListViewItem item;
	                    if (addItem)
	                    {
	                       int colorindex = regevent.Owner.RegDatas[i].GroupNo + 1;
	                       item = this.listView.Items.Add(string.Format(Melrevio.ARMForms.Properties.Resources.SliceForm2_SetSlice, new object[]
	                                                                     {
	                                                                     colorindex,
	                                                                     regevent.Owner.RegDatas[i].Name
	                                                                     }));
	                       item.SubItems.Add(regevent.Owner.GetEventSliceStateStringValue(regevent, i, HasReg));
	                       item.Tag = regevent.Owner.RegDatas[i];
	                       item.ForeColor = regevent.GetDefaultColor(colorindex);
	                    }
	                    else
	                    {
	                        item = this.listView.Items[listIndex];
	                        string value = regevent.Owner.GetEventSliceStateStringValue(regevent, i, HasReg);
	                        item.SubItems[1].Text = value;
	                    }
	                    int imgindex = (int)regevent.Owner.GetEventSliceState(regevent, i, HasReg);
	                    item.ImageIndex = imgindex;
	                    listIndex++;
	                 }
	               }
	           }
	           this.LastEvent = regevent;
	        }

		public void Filter( System.Collections.Generic.List<int> groups) {
			m_Filter = groups;
			if(LastEvent == null) return;
			foreach (Melrevio.ARM.Registrator.RegData data in LastEvent.Owner.RegDatas)
                data.SliceVisible = data.Enable && groups.Contains(data.GroupNo);
			
            listView.Items.Clear();
			if(LastEvent.slice != null) {
				for(int i=0; i<LastEvent.Owner.RegDatas.Count; i++) {
					if(LastEvent.Owner.RegDatas[i].SliceVisible) {
					
						int colorindex = LastEvent.Owner.RegDatas[i].GroupNo + 1;
						ListViewItem item = listView.Items.Add(
							string.Format(Melrevio.ARMForms.Properties.Resources.SliceForm2_SetSlice,
							              colorindex,
							              LastEvent.Owner.RegDatas[i].Name));
						item.SubItems.Add(LastEvent.Owner.GetEventSliceStateStringValue(LastEvent, i, false));

						int imgindex = (int)LastEvent.Owner.GetEventSliceState(LastEvent, i, false);
					
						item.ImageIndex = imgindex;
						item.ForeColor = LastEvent.GetDefaultColor(colorindex);
						item.Tag = LastEvent.Owner.RegDatas[i];
					}
				}
			}				
		}
		
       void Melrevio.Common.Types.ISettingsSupport.LoadSettings(string fileName) {
	    	if(!System.IO.File.Exists(fileName)) return;
	    	System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
	    	try {
	    		doc.Load(fileName);
	    		System.Xml.XmlElement root = doc.DocumentElement;
	    		if(root != null) {
	    			System.Xml.XmlNode formnode = root.GetElementsByTagName(FormTagName).Item(0);
	    			if(formnode != null) {
	    				if(formnode.Attributes != null) {
	    					if(formnode.Attributes[FormWidthAttributeName] != null)
	    						Width = Convert.ToInt32(formnode.Attributes[FormWidthAttributeName].Value);
	    					if(formnode.Attributes.GetNamedItem(AHPortionAttributeName) != null)
	    						base.AutoHidePortion = Convert.ToDouble(formnode.Attributes.GetNamedItem(AHPortionAttributeName).Value);
	    				}
	    			}
	
	    			formnode = root.GetElementsByTagName(SlicesTagName).Item(0);
	    			if(formnode != null) {
	    				if(formnode.Attributes != null) {
	    					if(formnode.Attributes[NameWidthAttributeName] != null)
	    						listView.Columns[0].Width =  Convert.ToInt32(formnode.Attributes[NameWidthAttributeName].Value);
	    					if(formnode.Attributes[StateWidthAttributeName] != null)
	    						listView.Columns[1].Width =  Convert.ToInt32(formnode.Attributes[StateWidthAttributeName].Value);
	    				}
	    			}
	    		}
	    	} catch (Exception e) {
	    		Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, e);
	    	}
	    }
		
	    void Melrevio.Common.Types.ISettingsSupport.SaveSettings(string fileName) {
	    	System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
	
	    	try {
	    		doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
	    		System.Xml.XmlElement root = doc.CreateElement(RootTagName);
	    		doc.AppendChild(root);
	
	    		System.Xml.XmlNode formnode = doc.CreateElement(SlicesTagName);
	    		System.Xml.XmlAttribute attr = doc.CreateAttribute(NameWidthAttributeName);
	    		attr.Value = listView.Columns[0].Width.ToString();
	    		if(formnode.Attributes != null) formnode.Attributes.Append(attr);
	    		attr = doc.CreateAttribute(StateWidthAttributeName);
	    		attr.Value = listView.Columns[1].Width.ToString();
	    		if(formnode.Attributes != null) formnode.Attributes.Append(attr);
	    		root.AppendChild(formnode);
	
	    		formnode = doc.CreateElement(FormTagName);
	    		attr = doc.CreateAttribute(FormWidthAttributeName);
	    		attr.Value = Width.ToString();
	    		if(formnode.Attributes != null) formnode.Attributes.Append(attr);
	    		attr = doc.CreateAttribute(AHPortionAttributeName);
	    		attr.Value = base.AutoHidePortion.ToString();
	    		if(formnode.Attributes != null) formnode.Attributes.Append(attr);
	    		root.AppendChild(formnode);
	    		
	    		doc.Save(fileName);
	    	} catch (Exception e) {
	    		Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, e);	    		
	    	}
	    }
		
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SliceForm2));
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.columnHeader2});
			resources.ApplyResources(this.listView, "listView");
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.LargeImageList = this.imageList1;
			this.listView.Name = "listView";
			this.listView.SmallImageList = this.imageList1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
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
			// SliceForm2
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Name = "SliceForm2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SliceForm_FormClosing);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
