/*
 * Builds the row-name table for a version 2 registrator and replays a registrator file into a list
 * of bit-change events. LoadNames fills RegDatas in bit order, and Load depends on that order
 * because it uses each changed bit's position in a slice directly as an index into RegDatas. Load
 * reads a 0x100-byte header and walks fixed-size slices as a ring. It XORs each slice with the one
 * before it and adds one event to Events per flipped bit.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using Melrevio.Common;
using Melrevio.UUtils;
using Melrevio.CZGLib.CZG;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG2;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.LZG;

namespace Melrevio.ARM.Registrator
{
	/// <summary>
	/// Класс регистратора 2.0.0.0
	/// </summary>
	public class Registrator_2_0_0_0 : Registratorr
	{
		public Registrator_2_0_0_0()
		{
			Version = RegVersion.REG_2_0_0_0;
		}

		/// <summary>
		/// Final row order: five status rows at 0–4, 27 DSP rows at 5–31, m_IMOS_Count matrix rows
		/// from 32, 12 named ADV rows, then 244 hidden ADV placeholders.
		/// </summary>
		public override void LoadNames()
		{
			RegDatas.Clear();
			// A matrix row is labelled by padding "(I1)" to six characters before the name, giving
			// "(I1)  name". Slots past Matrix.Count get hidden empty rows. If Config is not the
			// expected type, nothing is added for that slot.
			for(int i=0; i<m_IMOS_Count; i++)
			{
				if(Terminal.IsADSP2191)
				{
					CzgConfig2 czg2 = Terminal.Config as CzgConfig2;
                    if (czg2 != null)
						if( i < czg2.Matrix.Count )
							RegDatas.Add(new RegData(("(I" + (i+1) + ")").PadRight(6, ' ') + czg2.Matrix[i].Name, true, 0, true));
						else
							RegDatas.Add(new RegData(string.Empty, false, 0, false));
				}
				else
				{
					CZGConfig czg = Terminal.Config as CZGConfig;
					if(czg != null)
						if( i < czg.Matrix.Count )
							RegDatas.Add(new RegData(("(I" + (i+1) + ")").PadRight(6, ' ') + czg.Matrix[i].Name, true, 0, true));
						else
							RegDatas.Add(new RegData(string.Empty, false, 0, false));
				}
			}

			// These five rows are inserted ahead of the matrix rows already added, so the matrix
			// rows shift up by five.
			RegDatas.InsertRange(0, new RegData[]{
				new RegData(Resources.Melrevio_ARM_RegReadyBit, true, 2, true),
				new RegData(Resources.Melrevio_ARM_RegWorkBit, true, 2, true),
				new RegData(Resources.Melrevio_ARM_RegOutBit, true, 2, true),
				new RegData(Resources.Melrevio_ARM_RegCallBit, true, 2, true),
				new RegData(Resources.Melrevio_ARM_RegResetBit, true, 2, true)
			});

			// Inserting at indexes 5 to 31 puts 27 DSP rows, numbered 1 to 27 (i=5 gives 1, i=31
			// gives 27), between the status rows and the matrix rows.
			for(int i=5; i<32; i++)
				RegDatas.Insert(i, new RegData(GetDspBitName(i+1-5), true, 2, true));

			for(int i=1; i<13; i++)
				RegDatas.Add(new RegData(GetAdvBitName(i), true, 1, true));

			for(int i=13; i<257; i++)
				RegDatas.Add(new RegData("ADV"+i, false, 1, false));
		}

		/// <summary>
		/// Возвращает список групп событий
		/// </summary>
		/// <returns></returns>
		public override string[] GetGroups()
		{
			// In LoadNames, the third RegData argument is 0 for matrix rows, 1 for ADV rows and 2
			// for status and DSP rows, which lines up with positions in this array.
			return new string[]{
				Resources.Melrevio_ARM_RegGroup3MatrIn, 
				Resources.Melrevio_ARM_RegGroup2ADV, 
				Resources.Melrevio_ARM_RegGroup2DSP
			};
		}


		#region Загрузка из файла

		/// <summary>
		/// Размер заголовка
		/// </summary>
		public static int HeaderSize = 0x100;

		/// <summary>
		/// Загрузка файла регистратора
		/// </summary>
		/// <param name="regfilename"></param>
		public void Load(string regfilename, ToolStripProgressBar bar)
		{
			// A missing file returns before Events is cleared, so earlier events stay.
			if(!File.Exists(regfilename))
			{
				Common.Common.ShowError(Resources.Melrevio_ARM_RegFileNotExist + regfilename);
				return;
			}

			try
			{
				Events.Clear();
				// A value of zero ticks marks min and max as not yet set until the first slice is
				// read.
				DateTime min = new DateTime((long)0);
				DateTime max = new DateTime((long)0);
				int SliceStart = 0;
				if(RegDatas.Count>0)
				{
					using(FileStream f=new FileStream(regfilename, FileMode.Open, FileAccess.Read))
					{
						byte[] header = new byte[HeaderSize];
						// Header layout: 16-byte description at 0, 8-byte version at 0x10, int
						// Position at 0x18, then ushort sizes and the slot count from 0x1C to
						// 0x26.
						f.Read(header, 0, HeaderSize);

						RegHeader_2 rhdr;
						rhdr.Description = EncodingHelper.GetStringFromByteArray(header, 0, 16);
						rhdr.Version = EncodingHelper.GetStringFromByteArray(header, 0x10, 8);
						rhdr.Position = Utils.ByteArrayToInt(header, 0x18);
						rhdr.SliceSize = Utils.ByteArrayToUShort(header, 0x1C);
						rhdr.DateTimeSize = Utils.ByteArrayToUShort(header, 0x1E);
						rhdr.DspDataSize = Utils.ByteArrayToUShort(header, 0x20);
						rhdr.ImosDataSize = Utils.ByteArrayToUShort(header, 0x22);
						rhdr.AdvDataSize = Utils.ByteArrayToUShort(header, 0x24);
						rhdr.MaxSliceCount = Utils.ByteArrayToUShort(header, 0x26);


						if(rhdr.Version.Trim()=="2.0.0.1\0") Version = RegVersion.REG_2_0_0_1;

						int SliceSize = rhdr.SliceSize;
						int DateTimeSize = rhdr.DateTimeSize;

						int RegFileLenth = 1501;
						if(Version == RegVersion.REG_2_0_0_1) RegFileLenth = rhdr.MaxSliceCount;

						// File offset just past the last ring slot. For example, 1501 slots of 64
						// bytes gives 1501*64+256 = 96320.
						int SliceEnd =  RegFileLenth * SliceSize + HeaderSize;
						// Nothing is read unless the file holds at least one whole slice.
						if(f.Length>=HeaderSize+SliceSize && SliceSize > 0)
						{
							int LastIndexMax;
							// A file shorter than the full ring has not wrapped yet, so reading
							// runs from the first slot up to the start of the last complete slice.
							if( f.Length < SliceEnd )
							{
								SliceStart = HeaderSize;
								LastIndexMax = (int)f.Length - SliceSize;
							}
							else
							{
								// A full ring is read starting from the slot given by
								// rhdr.Position.
								SliceStart = rhdr.Position;
								// The slot read last is the one just before the start slot. It
								// wraps to the final ring slot when reading starts at the first
								// slot.
								LastIndexMax = (SliceStart==HeaderSize) ? 
									SliceEnd-SliceSize : 
									SliceStart - SliceSize;
							}

							// The two buffers take turns as the current and previous slice. The
							// zeroed start means every set bit in the first slice is reported as a
							// change.
							byte[] buf1 = new byte[SliceSize];
							byte[] buf0 = new byte[SliceSize];

							for(int i=0; i<SliceSize; i++)
								buf0[i] = 0;

							int SliceSizePos = SliceStart;
							int Counter = 0;
							bool test = true;

							// The progress bar maximum is the number of slices the file length can
							// hold.
							if(bar != null)
							{
								bar.Maximum = (int)f.Length/SliceSize;
								bar.Value = 0;
							}

							//при первом проходе надо пройти все срезы
							//при следующих проходах необходимо проверить не начались ли еще срезы и.т.д
							//например сейчас у нас 37 срез, мы проскочили 38, 39, 40, 41,......., 1, 2, 3, 4, 5 и тут оказался 6 срез
							do
							{
								f.Position = SliceSizePos;
                                byte[] curbuf;
                                byte[] oldbuf;
                                if (test)
                                {
                                    curbuf = buf1;
                                    oldbuf = buf0;
                                }
                                else
                                {
                                    curbuf = buf0;
                                    oldbuf = buf1;
                                }
                                f.Read(curbuf, 0, SliceSize);

								// The first 8 bytes hold a DSP sample count, which is turned into
								// a time using the terminal's working frequency.
								long offsets = (long)BitConverter.ToUInt64(curbuf, 0);
								DateTime curtime = DspHelper.SamplesDsp2Time(offsets, 0f, Terminal.Config.WorkingFrequency.Frequency);

								if(min == new DateTime((long)0))
								{
									min = curtime;
									max = curtime; 
								}

								if(curtime>max) max = curtime; 
								if(curtime<min) min = curtime;

								// All events from this slice share one copy of the payload bytes
								// that follow the timestamp.
								int dsplen = rhdr.DspDataSize + rhdr.ImosDataSize + rhdr.AdvDataSize;
                                byte[] slicedata = new byte[dsplen];
                                for (int ind = DateTimeSize; ind < DateTimeSize + dsplen; ind++)
                                {
                                    slicedata[ind - DateTimeSize] = curbuf[ind];
                                }

                                RegEvent_1_2 revent = new RegEvent_1_2()
								{ 
									DateTime=curtime, 
									slice=slicedata,
									Owner=this
								};
								//ищем изменившиеся биты относительно предыдущего среза
								for(int ind = DateTimeSize; ind < DateTimeSize + dsplen; ind++)
								{
									// The previous slice is overwritten in place with the change
									// mask. This works because the next read fully refills this
									// buffer.
									oldbuf[ind] = (byte)(oldbuf[ind]^curbuf[ind]);

									if(oldbuf[ind] != 0)
									{
										for(int bnum=0; bnum<8; bnum++)
											if((oldbuf[ind]&(1<<bnum))!=0)
											{
												// Bit index within the payload. For example, payload
												// byte 1, bit 3 gives 8+3 = 11, which is
												// RegDatas[11].
												int EventIndex = ((ind-DateTimeSize)<<3) + bnum;
                                                EventType gt;
												if(EventIndex < 31)	// DSPG
													gt = EventType.Dsp;
												else if(EventIndex > 31+m_IMOS_Count)
                                                    gt = EventType.Adv;
												else 
                                                    gt = EventType.Imos;

												// Changed bits beyond the name table are ignored.
												if(EventIndex < RegDatas.Count)
												{
													if(revent==null)
                                                    {
														revent = new RegEvent_1_2(){ 
															DateTime=curtime, 
															slice=slicedata,
															Owner=this};
                                                    }
													revent.State = ((curbuf[ind]&(1<<bnum))==0)? (byte)0 : (byte)1;
													revent.GroupNo = (int)gt;
													revent.Name = RegDatas[EventIndex].Name;
													Events.Add(revent);

													// The first flipped bit reuses the object built
													// before the loop, and each later bit gets a new
													// one.
													revent=null;	//для каждого события создаётся новый объект

												}
											}
									}
								}

                                //цикл по всем срезам
                                {
                                    test=!test;
                                    SliceSizePos+=SliceSize;
                                    // The position wraps to the first slot at the end of the ring.
                                    // In a partial file, passing the last complete slice jumps
                                    // back to SliceStart, which ends the loop.
                                    if(SliceSizePos>=SliceEnd)
                                    {
                                        SliceSizePos=HeaderSize;
                                    }
                                    else
                                    {
                                        if (f.Length < SliceEnd && SliceSizePos > LastIndexMax)
                                        {
                                            SliceSizePos = SliceStart;
                                        }
                                    }
                                    // Counter ends the loop after RegFileLenth+1 passes even if
                                    // the position never lands back on SliceStart.
                                    Counter++;
                                    if (bar != null)
                                        bar.Value++;

                                    // Lets the UI and progress bar update during a long read.
                                    Application.DoEvents();
                                }
							}
							while(SliceSizePos!=SliceStart && Counter<=RegFileLenth);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure is rethrown as ARMException. Events may already hold the events read
				// before the failure.
				throw new ARMException(Resources.Melrevio_ARM_RegLoadError2, ex);
			}
		}
		#endregion
	}
}
