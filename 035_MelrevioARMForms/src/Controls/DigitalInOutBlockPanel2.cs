/*
 * Draws a status panel for a digital inputs/outputs block, with a header and one LED row per
 * circuit; input circuits light in green, and relay circuits light in red or gray. The view mode
 * decides which circuits are drawn. The CZGBlock setter reads the mode when it builds the
 * visibility, label and color arrays, so the mode has to be set first, as the constructor does.
 * Draw lays the rows out in groups of 16, keeps an empty slot for each hidden circuit, and stores
 * the row pitch and first-row position in fields. The panel widens to fit its type title, repaints
 * on resize and grows taller when the rows overflow.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using System.Drawing;
using Melrevio.Common.Properties;
using Melrevio.ARMLib.Debug;

namespace Melrevio.ARMForms.Controls
{
	public class DigitalInOutBlockPanel2 : SignalsPanel1
	{
		private CzgDigitalInputsOutputsBlock m_czgBlock = null;
		private DigInOutBlockViewMode m_Mode = DigInOutBlockViewMode.All;

		public DigitalInOutBlockPanel2( CzgDigitalInputsOutputsBlock czgBlock, DigInOutBlockViewMode mode )
		{
			ScrollPanel.AutoScroll = false;
			// Mode must be set before CZGBlock, because visibility is computed only inside that
			// setter; changing Mode afterwards does not recompute it.
			Mode = mode;
			CZGBlock = czgBlock;
			this.Resize += new EventHandler( BlockPanel_Resize );

			using ( Graphics g = CreateGraphics() )
			{
				String str = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
				SizeF szTitle = g.MeasureString( str.ToUpper(), this.Font );
				if ( (int)szTitle.Width > this.Width ) this.Width = (int)szTitle.Width;
			}
		}

		public DigInOutBlockViewMode Mode
		{
			get
			{
				return m_Mode;
			}
			set
			{
				m_Mode = value;
			}
		}

		public CzgDigitalInputsOutputsBlock CZGBlock
		{
			set
			{
				// Only a new reference rebuilds the arrays; assigning null keeps the arrays and
				// Count from the previous block.
				if ( m_czgBlock != value )
				{
					m_czgBlock = value;
					if ( m_czgBlock != null )
					{
						m_Visible = new bool[m_czgBlock.Circuits.Count];
						m_Labels = new String[m_czgBlock.Circuits.Count];
						for ( int i = 0; i < m_czgBlock.Circuits.Count; i++ ) m_Labels[i] = m_czgBlock.Circuits[i].Name;
						m_onColors = new Color[m_czgBlock.Circuits.Count];
						m_offColors = new Color[m_czgBlock.Circuits.Count];
						for ( int i = 0; i < m_czgBlock.Circuits.Count; i++ )
						{
							// Inputs show light green when on and green when off. Relays with
							// Relay set show red when on and maroon when off; other relays are
							// light gray either way. A circuit that is not CzgReceptBlockCircuit2
							// is cast to CzgRelayBlockCircuit, so any other circuit type makes
							// this setter throw InvalidCastException.
							m_onColors[i] = m_czgBlock.Circuits[i] is CzgReceptBlockCircuit2 ? Color.LightGreen : ( (CzgRelayBlockCircuit)m_czgBlock.Circuits[i] ).Relay ? Color.Red : Color.LightGray;
							m_offColors[i] = m_czgBlock.Circuits[i] is CzgReceptBlockCircuit2 ? Color.Green : ( (CzgRelayBlockCircuit)m_czgBlock.Circuits[i] ).Relay ? Color.Maroon : Color.LightGray;

							// Mode All shows every circuit, Inputs shows only
							// CzgReceptBlockCircuit2 circuits, and Outputs shows only
							// CzgRelayBlockCircuit circuits.
							m_Visible[i] = Mode == DigInOutBlockViewMode.All ||
								( m_czgBlock.Circuits[i] is CzgReceptBlockCircuit2 && Mode == DigInOutBlockViewMode.Inputs ) ||
							 ( m_czgBlock.Circuits[i] is CzgRelayBlockCircuit && Mode == DigInOutBlockViewMode.Outputs );
						}

						Count = m_czgBlock.Circuits.Count;
					}
				}
			}
			get { return m_czgBlock; }
		}

		private void BlockPanel_Resize( object sender, EventArgs e )
		{
			Invalidate();
		}

		public override void Draw( Graphics g )
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;


			Int32 x = 0;
			Int32 y = 0;

			Brush[,] brushes = new Brush[Count, 2];

			for ( int i = 0; i < Count; i++ )
			{
				brushes[i, 0] = new SolidBrush( m_offColors[i] );
				brushes[i, 1] = new SolidBrush( m_onColors[i] );
			}

			try
			{
				Brush blackBrush = Brushes.Black;

				g.DrawRectangle( Pens.Gray, 1, 1, this.Width - 2, this.Height - 2 );

				String text = m_czgBlock.Name.ToUpper() + "(" + m_czgBlock.LzgBlock.Name + ")";
				SizeF size = g.MeasureString( text, this.Font );
				y = 2;
				// The text is centered with no extra shift: with Width 200 and a text width of 120
				// it starts at x = 40.
				g.DrawString( text.ToUpper(), this.Font, blackBrush, ( this.Width - size.Width ) / 2, (Single)y );
				y += (Int32)( size.Height ) + 1;
				text = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
				size = g.MeasureString( text.ToUpper(), this.Font );
				g.DrawString( text.ToUpper(), this.Font, blackBrush, ( this.Width - size.Width ) / 2, (Single)y );
				y += (Int32)( size.Height ) + 1;

				Int32 letterHeight = (Int32)( g.MeasureString( "0", this.Font ).Height );
				Int32 ledRadius = letterHeight - 4;

				// One row pitch; m_firstLedYPos equals the y of circuit 1's row, because the group
				// gap before circuit 1 adds exactly one pitch to y.
				m_ledHeight = letterHeight + 1;
				m_firstLedYPos = y + m_ledHeight;


				for ( Int32 i = 0; i < Count; i++ )
				{
					if ( ( i % 16 == 0 || i == 0 ) )
					{
						y += letterHeight + 1;
					}

					// A hidden circuit still advances y by one row, so each circuit keeps the same
					// vertical slot in every mode and the groups of 16 stay aligned.
					if ( !m_Visible[i] )
					{
						y += (Int32)( letterHeight + 1 );
						continue;
					}

					text = Convert.ToString( i + 1 );
					text = text.PadLeft( 3, ' ' );

					x = 0;
					g.DrawString( text, this.Font, blackBrush, (Single)x, (Single)y );
					x = Convert.ToInt32( g.MeasureString( "000", this.Font ).Width );

					for ( Int32 j = 0; j < m_CountLED; j++ )
					{
						Brush b = ( m_State[j, i] ? brushes[i, 1] : brushes[i, 0] );
						g.FillEllipse( b, x, (Single)( y + 2 ), ledRadius, ledRadius );
						g.DrawEllipse( Pens.Black, x, (Single)( y + 2 ), ledRadius, ledRadius );
						x += letterHeight + 1;
					}
					g.DrawString( m_Labels[i], this.Font, blackBrush, (Single)x, (Single)y );
					y += letterHeight + 1;
				}

				// Setting a larger Height raises Resize, which triggers a repaint; ScrollPanel is
				// kept on the bottom edge.
				if ( y > this.Height )
				{
					this.Height = y;
					ScrollPanel.Location = new Point( 0, this.Height - ScrollPanel.Height );
				}

			}
			catch ( Exception ex )
			{
				// Paint errors are logged at error level instead of propagating out of Draw.
				DebugManager.AppendDebugMessageWithLevel( Resources.Melrevio_ARM_SPPaintBlockError, ex, DebugLevel.Error );
			}
			finally
			{
				for ( int k = 0; k < Count; k++ )
				{
					brushes[k, 0].Dispose();
					brushes[k, 1].Dispose();
				}
			}
		}

		protected override void Dispose( Boolean disposing )
		{
			base.Dispose( disposing );
			// The block reference is dropped after base disposal has finished.
			m_czgBlock = null;
		}
	}
}
