/*
 * Draws a framed status panel for a supply-and-control block: two centered header lines, then one
 * row per circuit with a padded number, a line of LED circles and the circuit name. Assigning the
 * block fills the per-circuit label and color arrays and sets Count. Draw reads those arrays
 * together with the LED state matrix and LED count held by the base panel. The constructor widens
 * the panel to fit the upper-cased type title, every resize repaints it, and Draw makes it taller
 * when the rows run past its bottom edge.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.Common.Properties;
using System.Drawing;
using Melrevio.ARMLib.Debug;

namespace Melrevio.ARMForms.Controls
{
	public class ControlBlockPanel2 : SignalsPanel1
	{
		private CzgSupplyAndControlBlock m_czgBlock;

		public ControlBlockPanel2( CzgSupplyAndControlBlock czgBlock )
		{
			// The block must not be null, because its type title is read right after this
			// assignment to size the panel.
			CZGBlock = czgBlock;
			this.Resize += new EventHandler( BlockPanel_Resize );

			using ( Graphics g = CreateGraphics() )
			{
				String str = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
				SizeF szTitle = g.MeasureString( str.ToUpper(), this.Font );
				if ( (int)szTitle.Width > this.Width ) this.Width = (int)szTitle.Width;
			}
		}

		public CzgSupplyAndControlBlock CZGBlock
		{
			set
			{
				// Only a different reference rebuilds the arrays; assigning null stores null but
				// keeps the labels, colors and Count of the previous block.
				if ( m_czgBlock != value )
				{
					m_czgBlock = value;
					if ( m_czgBlock != null )
					{
						m_Labels = new String[m_czgBlock.Circuits.Count];
						for ( int i = 0; i < m_czgBlock.Circuits.Count; i++ ) m_Labels[i] = m_czgBlock.Circuits[i].Name;
						m_onColors = new Color[m_czgBlock.Circuits.Count];
						m_offColors = new Color[m_czgBlock.Circuits.Count];
						for ( int i = 0; i < m_czgBlock.Circuits.Count; i++ )
						{
							// Every circuit uses the same pair of colors: light green when its LED
							// state is set, dark green when it is not.
							m_onColors[i] = Color.LightGreen;
							m_offColors[i] = Color.Green;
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

			// Slot 0 of each row holds the off brush and slot 1 the on brush, so m_State[j, i]
			// selects the brush directly; the finally block disposes them all even when drawing
			// throws.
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
				SizeF size = g.MeasureString( text.ToUpper(), this.Font );
				y = 2;
				// The text is centered and then shifted 5 pixels right: with Width 200 and a text
				// width of 120 it starts at x = 45.
				g.DrawString( text.ToUpper(), this.Font, blackBrush, ( this.Width - size.Width ) / 2 + 5, (Single)y );
				y += (Int32)( size.Height ) + 1;
				text = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
				size = g.MeasureString( text.ToUpper(), this.Font );
				g.DrawString( text.ToUpper(), this.Font, blackBrush, ( this.Width - size.Width ) / 2 + 5, (Single)y );
				y += (Int32)( size.Height ) + 1;

				Int32 letterHeight = (Int32)( g.MeasureString( "0", this.Font ).Height );
				// This value is used as the circle diameter: with letterHeight 14 each circle is
				// 10 pixels wide, and circles are placed 15 pixels apart.
				Int32 ledRadius = letterHeight - 4;

				for ( Int32 i = 0; i < Count; i++ )
				{
					// Adds a blank row before circuits 1, 17, 33 and so on, which splits the list
					// into groups of 16.
					if ( ( i % 16 == 0 || i == 0 ) )
					{
						y += letterHeight + 1;
					}

					text = Convert.ToString( i + 1 );
					text = text.PadLeft( 3, ' ' );

					x = 0;
					g.DrawString( text, this.Font, blackBrush, (Single)x, (Single)y );
					x = Convert.ToInt32( g.MeasureString( "000", this.Font ).Width );

					for ( Int32 j = 0; j < m_CountLED; j++ )
					{
						Brush b = ( m_State[j, i] ? brushes[i, 1] : brushes[i, 0] );
						g.FillEllipse( b, (Single)x, (Single)( y + 2 ), ledRadius, ledRadius );
						g.DrawEllipse( Pens.Black, (Single)x, (Single)( y + 2 ), ledRadius, ledRadius );
						x += letterHeight + 1;
					}
					g.DrawString( m_Labels[i], this.Font, blackBrush, (Single)x, (Single)y );
					y += letterHeight + 1;
				}

				// Setting a larger Height raises Resize, whose handler invalidates the panel, so
				// it repaints at the new size; ScrollPanel is moved to stay on the bottom edge.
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
			m_czgBlock = null;
		}
	}
}
