/*
 * A panel with a strip across its top that holds a toggle button and a title label. A mouse press
 * on the strip or on either item switches the panel between its full height and a height equal to
 * the strip alone. The Collapsed setter calls CollapsePanel or ExpandPanel and swaps the button
 * icon, and each of those raises AfterCollapsed or AfterExpended only when the state actually
 * changes. The expanded height is kept in m_CollapsableHeight: OnSizeChanged records it while
 * expanded, ScaleControl rescales it while collapsed, and ExpandPanel restores it.
 */
namespace Melrevio.CZGForms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Управляемая панель элементов. Панель может быть свернута или развернута.
    /// </summary>
    public class CollapsablePanel : Panel
    {
        /// <summary>
        /// Минимальная высота таблицы данных.
        /// </summary>
        public static int MinDataGridViewHeight = 0;

        #region Components

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip;
        private ToolStripLabel tlStrpLblTitle;
        private ToolStripButton tlStrpBtnCollapse;
        /// <summary>
        /// <see cref="Collapsed"/>
        /// </summary>
        private bool m_Collapsed;
        /// <summary>
        /// Built with components as its owner, so Dispose releases it; the designer keys index 0 as
        /// CollapseTree.bmp and index 1 as ExpandTree.bmp, and those keys are what the Collapsed
        /// setter looks up.
        /// </summary>
        private ImageList imageList1;
        #endregion

        #region Public Properties

        /// <summary>
        /// Заголовок панели.
        /// </summary>
        [Localizable(true)]
        [Category("Appearance")]
        public string Title
        {
            get
            {
                return tlStrpLblTitle.Text;
            }
            set
            {
                tlStrpLblTitle.Text = value;
            }
        }

        /// <summary>
        /// Состояние панели.
        /// </summary>
        public bool Collapsed
        {
            get
            {
                return m_Collapsed;
            }
            set
            {
                if (m_Collapsed != value)
                {
                    // An expanded panel collapses and a collapsed one expands; afterwards the
                    // ExpandTree.bmp icon is shown while collapsed and the CollapseTree.bmp icon
                    // while expanded.
                    if (m_Collapsed == false)
                    {
                        CollapsePanel();
                        tlStrpBtnCollapse.Image = imageList1.Images["ExpandTree.bmp"];
                    }
                    else
                    {
                        ExpandPanel();
                        tlStrpBtnCollapse.Image = imageList1.Images["CollapseTree.bmp"];
                    }
                }
            }
        }

        int m_CollapsableHeight;
        /// <summary>
        /// Высота панели в развернутом виде.
        /// </summary>
        public int CollapsableHeight
        {
            get { return m_CollapsableHeight; }
            set
            {
                // While expanded the new value is applied at once, and OnSizeChanged may still
                // raise it to the minimum; while collapsed it is only stored for the next
                // ExpandPanel.
                m_CollapsableHeight = value;
                if(Collapsed == false)
                    Height = m_CollapsableHeight;
            }
        }

        public override Rectangle DisplayRectangle
        {
            //Return the client area of the control.
            get
            {
                // Moves the client area down by the strip height, so docked or laid-out children
                // start below the strip instead of under it.
                Rectangle Rect = base.DisplayRectangle;
                Rect.Y += toolStrip.Height;
                Rect.Height -= toolStrip.Height;
                return Rect;
            }
        }
        #endregion

        #region Constructors

        public CollapsablePanel()
        {
            //Initialize the components.
            InitializeComponent();

            toolStrip.Location = new Point(0, 0);
            // Matches the strip width to the client width at construction; OnLayout keeps the two
            // equal afterwards.
            toolStrip.Width = ClientRectangle.Width;
            toolStrip.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);

            // Index 0 is keyed CollapseTree.bmp, the icon used for the expanded state the panel
            // starts in.
            tlStrpBtnCollapse.Image = imageList1.Images[0];

            //Save the control's height in expanded form for future uses.
            m_CollapsableHeight = Height;
        }
        #endregion

        #region Private Methods

        private void CollapsePanel()
        {
            if (m_Collapsed == false)
            {
                // The flag is set before the resize, so the OnSizeChanged raised by the resize
                // skips the expanded branch and the saved height is not overwritten by the strip
                // height.
                m_Collapsed = true;
                ClientSize = new System.Drawing.Size(ClientSize.Width, toolStrip.Height);
                OnAfterCollapsed();
            }
        }
        private void ExpandPanel()
        {
            if (m_Collapsed == true)
            {
                // The flag is cleared before Height is set, so OnSizeChanged handles the restored
                // height as an expanded size: it clamps it to the minimum or records it.
                m_Collapsed = false;
                Height = m_CollapsableHeight;
                OnAfterExpended();
            }
        }
        #endregion

        #region Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollapsablePanel));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tlStrpBtnCollapse = new System.Windows.Forms.ToolStripButton();
            this.tlStrpLblTitle = new System.Windows.Forms.ToolStripLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.toolStrip.AutoSize = false;
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlStrpBtnCollapse,
            this.tlStrpLblTitle});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(200, 20);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseDown);
            // 
            // tlStrpBtnCollapse
            // 
            this.tlStrpBtnCollapse.Name = "tlStrpBtnCollapse";
            this.tlStrpBtnCollapse.Size = new System.Drawing.Size(23, 17);
            this.tlStrpBtnCollapse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseDown);
            // 
            // tlStrpLblTitle
            // 
            this.tlStrpLblTitle.Name = "tlStrpLblTitle";
            this.tlStrpLblTitle.Size = new System.Drawing.Size(27, 17);
            this.tlStrpLblTitle.Text = "Title";
            this.tlStrpLblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "CollapseTree.bmp");
            this.imageList1.Images.SetKeyName(1, "ExpandTree.bmp");
            // 
            // CollapsablePanel
            // 
            this.Controls.Add(this.toolStrip);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Возникает после того, как панель закрылась.
        /// </summary>
        public event EventHandler AfterCollapsed;
        protected virtual void OnAfterCollapsed()
        {
            // Raised only from CollapsePanel, and only after the height has already been reduced.
            if (AfterCollapsed != null)
                AfterCollapsed(this, new EventArgs());
        }

        /// <summary>
        /// Возникает после того, как панель расширилась.
        /// </summary>
        public event EventHandler AfterExpended;
        protected virtual void OnAfterExpended()
        {
            if (AfterExpended != null)
                AfterExpended(this, new EventArgs());
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Copies the panel font to the strip, so the title label follows font changes made on
            // the panel.
            toolStrip.Font = Font;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_Collapsed == false)
            {
                // An expanded panel may not be shorter than the grid minimum plus the strip. With
                // MinDataGridViewHeight 0 and a 20-pixel strip, a height of 15 is raised to 20;
                // that assignment raises this handler again, and the second pass stores 20 as the
                // expanded height.
                if (Height < MinDataGridViewHeight + toolStrip.Size.Height)
                {
                    Height = MinDataGridViewHeight + toolStrip.Size.Height;
                }
                else
                {
                    m_CollapsableHeight = Height;
                }
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var preferredSize = base.GetPreferredSize(proposedSize);
            // Adds the strip height because the strip sits above the content area that
            // DisplayRectangle reports.
            preferredSize.Height += toolStrip.Height;

            return preferredSize;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (toolStrip.Width != ClientSize.Width)
            {
                // The width is compared first so that nothing is assigned when it already matches.
                toolStrip.Width = ClientSize.Width;
            }
        }

        private void toolStrip_MouseDown(object sender, MouseEventArgs e)
        {
            // Wired to the strip, the button and the label, and it toggles on any mouse button.
            Collapsed = !Collapsed;
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl (factor, specified);
            // While expanded, base scaling changes Height and OnSizeChanged stores the result.
            // While collapsed, Height is only the strip, so the saved height is scaled here
            // instead: 200 with a factor of 1.5 becomes 300.
            if (m_Collapsed)
                m_CollapsableHeight = (int)(m_CollapsableHeight * factor.Height);
        }
    }
}
