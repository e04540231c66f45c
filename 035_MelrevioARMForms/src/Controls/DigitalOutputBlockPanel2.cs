/*
 * Draws a framed status panel for a digital outputs block: a two-line header, then one row per
 * circuit with a number, LED circles and the circuit name. Each row's colors depend on the
 * circuit's Relay flag. Assigning the block fills the label and color arrays and sets Count, and
 * Draw combines them with the LED state held by the base panel. The constructor sizes the width to
 * the wider of the two header lines plus a margin. Draw shifts its content 5 pixels right, stores
 * the row geometry in fields, and grows the panel's height when the rows overflow.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.Common.Properties;
using System.Drawing;
using Melrevio.ARMLib.Debug;

namespace Melrevio.ARMForms.Controls
{
	/// <summary>
	/// БРЦ
	/// </summary>
	public class DigitalOutputBlockPanel2 : SignalsPanel1
	{
		private CzgDigitalOutputsBlock m_czgBlock = null;

		public DigitalOutputBlockPanel2( CzgDigitalOutputsBlock czgBlock )
		{
			// The block must not be null, because its title and names are read right after this
			// assignment.
			CZGBlock = czgBlock;
			this.Resize += new EventHandler( BlockPanel_Resize );

			using ( Graphics g = CreateGraphics() )
			{
				String str = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
				SizeF szTitle = g.MeasureString( str.ToUpper(), this.Font );
				str = m_czgBlock.Name + "(" + m_czgBlock.LzgBlock.Name + ")";
				// The width taken is the larger of the type title and the "name(name)" header,
				// both upper-cased as Draw renders them; for example, widths of 130 and 150 give
				// 150.
				float w = Math.Max( g.MeasureString( str.ToUpper(), this.Font ).Width, szTitle.Width );
				if ( (int)w > this.Width ) this.Width = (int)w;
			}


			// The extra 10 pixels leave room for the 5-pixel right shift that Draw applies to the
			// headers and row numbers; they are added even when the width was not changed above.
			this.Width += 10;
		}

		public CzgDigitalOutputsBlock CZGBlock
		{
			set
			{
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
							// Circuits with Relay set show red when on and maroon when off; the
							// others are light gray both ways, so their on and off states look the
							// same.
							m_onColors[i] = m_czgBlock.Circuits[i].Relay ? Color.Red : Color.LightGray;
							m_offColors[i] = m_czgBlock.Circuits[i].Relay ? Color.Maroon : Color.LightGray;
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

				String text = m_czgBlock.Name + "(" + m_czgBlock.LzgBlock.Name + ")";
				SizeF size = g.MeasureString( text.ToUpper(), this.Font );
				y = 2;
				g.DrawString( text.ToUpper(), this.Font, blackBrush, ( this.Width - size.Width ) / 2 + 5, (Single)y );
				y += (Int32)( size.Height ) + 1;
				text = m_czgBlock.LzgBlock.BlockTypeDescription.Title;
				size = g.MeasureString( text.ToUpper(), this.Font );
				g.DrawString( text.ToUpper(), this.Font, blackBrush, ( this.Width - size.Width ) / 2 + 5, (Single)y );
				y += (Int32)( size.Height ) + 1;

				Int32 letterHeight = (Int32)( g.MeasureString( "0", this.Font ).Height );
				Int32 ledRadius = letterHeight - 4;

				// The row pitch is one line height plus 1; m_firstLedYPos lands on circuit 1's
				// row, because the first group gap adds exactly one pitch.
				m_ledHeight = letterHeight + 1;
				m_firstLedYPos = y + m_ledHeight;

				for ( Int32 i = 0; i < Count; i++ )
				{
					if ( ( i % 16 == 0 || i == 0 ) )
					{
						y += letterHeight + 1;
					}

					text = Convert.ToString( i + 1 );
					text = text.PadLeft( 3, ' ' );

					// Row numbers start 5 pixels in, and the LEDs begin one "000" width after
					// that, so the numbers up to three digits fit before them.
					x = 5;
					g.DrawString( text, this.Font, blackBrush, (Single)x, (Single)y );
					x += Convert.ToInt32( g.MeasureString( "000", this.Font ).Width );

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
					// Both brushes of every row are released here, including when drawing failed
					// part way through.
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
