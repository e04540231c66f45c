using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.UUtils;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common.Properties;
using Melrevio.ARMLib.Debug;
using ArmResources = Melrevio.ARMLib.Properties.Resources;

namespace Melrevio.ARM.Registrator
{
	/// <summary>
	/// Класс регистратора 3.0.0.0
	/// </summary>
	public class Registrator_3_0_0_0 : Registratorr
	{
		/// <summary>
		/// Размер заголовка
		/// </summary>
		public static int HeaderSize = 0x100;
		/// <summary>
		/// Размер одного события
		/// </summary>
		public int EventSize = 14;

		/// <summary>
		/// Позиция последнего обработанного байта информации в файле регистратора
		/// </summary>
		public int CurrentPos;
		/// <summary>
		/// Текущее состояние среза
		/// </summary>
		protected byte[] m_CurrentSlice;

		/// <summary>
		/// Конструктор
		/// </summary>
		public Registrator_3_0_0_0()
		{
			Version = RegVersion.REG_3_0_0_0;
		}

		/// <summary>
		/// Загружает имена событий
		/// </summary>
		public override void LoadNames()
		{
			RegDatas.Clear();

			// Leaves RegDatas empty when there is no terminal or config. m_CurrentSlice is then
			// left untouched.
			if (Terminal == null || Terminal.Config == null) return;

			if (Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.1.0.0")
			{
				LZGConfig lzg = Terminal.Config.LZGConfig;
				CZGConfig czg = Terminal.Config as CZGConfig;

				if (lzg != null)
				{
					for (int i = 0; i < lzg.Registrator.Count; i++)
					{
						for (int j = 0; j < lzg.Registrator[i].MaxEventCount; j++)
						{
							RegData item = new RegData(String.Empty, false, i, false);
							RegDatas.Add(item);
						}
					}

					if (czg != null && czg.Registrator != null)
					{
						int cnt = 0;
						for (int j = 0; j < czg.Registrator.Count; j++)
						{
							string grname = czg.Registrator[j].Name.Trim().ToUpper();
							// Bit i of group j maps to index cnt+i. cnt sums the earlier groups'
							// MaxEventCount, which matches GroupBaseIndex.
							for (int i = 0; i < lzg.Registrator[j].MaxEventCount; i++)
							{
								ICZGRegistratorEvent ev = czg.Registrator[j].GetRegistratorEventByBitIndex(i);
								if (ev != null)
								{
									int index = cnt + i;
									RegDatas[index].Name = czg.Registrator[j].GetRegistratorEventByBitIndex(i).Name;

									if (grname == "IMOS")
										RegDatas[index].Name = "(I" + (i + 1) + ") " + RegDatas[index].Name;
									else if (grname == "MATRIXOUT")
									{
										//Формируем имя события матрицы выходов с учётом блока, к которому оно относится
										RegDatas[index].Name = String.Format("{0}[{1}] {2}", czg.BlockList.GetBlockByAddress(i / 32 + 1).Name, i % 32 + 1, RegDatas[index].Name);
									}

									RegDatas[index].Visible = RegDatas[index].Enable =
										czg.Registrator[j].GetRegistratorEventByBitIndex(i).RegistrationState.GetRegistration();
								}
							}
							cnt += lzg.Registrator[j].MaxEventCount;
						}
					}
					// The snapshot holds one bit per row. If the count is not a multiple of 8, the
					// trailing rows share a final, partly used byte.
					m_CurrentSlice = new byte[(RegDatas.Count + 7) / 8];
				}
			}
			else
			{
				//OMT-Bag-307: Возможно слишком долгое формирование списка на подгруппу "МАТРИЦА ИМОС". Увеличилось время анализа регистратора
				//17.01.17
				//Попытка ускорить формирование списка
				CzgConfig2 czg = Terminal.Config as CzgConfig2;
				if (czg != null && czg.Registrator != null)
				{
					for (int j = 0; j < czg.Registrator.Count; j++)
					{
						int cnt = czg.Registrator[j].EventCount;
						// Every group takes Mask32Count*32 rows, even beyond EventCount, so the
						// group bases stay aligned with GroupBaseIndex.
						for (int i = 0; i < (czg.Registrator[j].Mask32Count << 5); i++)
						{
							int imosind = 0;
							// The IMOS prefix number is the event's position in the IMOS group,
							// counting from 1.
							if (czg.Registrator.ImosRegistratorGroup != null && cnt > i &&
								czg.Registrator.ImosRegistratorGroup.Contains(czg.Registrator[j][i]))
							{
																//ищем индекс в группе ИМОС
																imosind = czg.Registrator.ImosRegistratorGroup.ToList().IndexOf(czg.Registrator[j][i]) + 1;
							}
							RegData item = new RegData(
								cnt > i ?
								(imosind > 0 ? String.Format(ArmResources.ImosPrefix, imosind) : String.Empty)
								+ czg.Registrator[j][i].Name
								: String.Empty, false, j, false, i);
							RegDatas.Add(item);
						}
					}

					//Дополинтельное экономии ресурсов,т.к. на текущий момент(17.01.17) описанная ниже ошибка существует только в Ver "4.3.0.0-1"
					bool is431 = czg.CzgVersion < (CZGVersion)"4.3.0.0";

					// The second pass sets names and visibility. cnt2 advances by the same group
					// size as the first pass, so the indices line up.
					int cnt2 = 0;
					foreach (var val in czg.Registrator)
					{
						if (val == czg.Registrator.ImosRegistratorGroup)
						{
							for (int i2 = 0; i2 < (val.Mask32Count << 5); i2++)
							{
								int index = cnt2 + i2;
								ICZGRegistratorEvent ce = val.GetRegistratorEventByBitIndex(i2);

								if (ce != null)
								{
									//26.01.17: Исправление бага OMT-Bag-308Возможно проблемы с регистратором. В группе "ИМОС" регистрируются "лишние" сигналы типа "ВКЛЮЧЕНО"/"ВЫКЛЮЧЕНО" и ссылка пустная"
									//ищем индекс в группе ИМОС
									int imosind = val.ToList().IndexOf(ce) + 1;
									RegDatas[index].Name = (imosind > 0 ? String.Format(ArmResources.ImosPrefix, imosind) : String.Empty)
										+ ce.Name;
									//26.01.17: Исправление бага OMT-Bag-308Возможно проблемы с регистратором. В группе "ИМОС" регистрируются "лишние" сигналы типа "ВКЛЮЧЕНО"/"ВЫКЛЮЧЕНО" и ссылка пустная
									//В программе 4.3.0.0 в определенных случаях попадают дополнительные привязки.
									RegDatas[index].Visible = RegDatas[index].Enable =
										ce.RegistrationState.GetRegistration() && (is431 || ce.ShowInARM);
								}
								else
								{
									RegDatas[index].Visible = RegDatas[index].Enable = false;
								}
							}
						}
						else
						{
							for (int i2 = 0; i2 < (val.Mask32Count << 5); i2++)
							{
								int index = cnt2 + i2;
								ICZGRegistratorEvent ce = val.GetRegistratorEventByBitIndex(i2);

								if (ce != null)
								{
									RegDatas[index].Name = ce.Name;
									//26.01.17: Исправление бага OMT-Bag-308Возможно проблемы с регистратором. В группе "ИМОС" регистрируются "лишние" сигналы типа "ВКЛЮЧЕНО"/"ВЫКЛЮЧЕНО" и ссылка пустная
									//В программе 4.3.0.0 в определенных случаях попадают дополнительные привязки.
									RegDatas[index].Visible = RegDatas[index].Enable =
										ce.RegistrationState.GetRegistration() && (is431 || ce.ShowInARM);
								}
								else
								{
									RegDatas[index].Visible = RegDatas[index].Enable =  false;
								}
							}
						}
						cnt2 += val.Mask32Count << 5;
					}
					m_CurrentSlice = new byte[RegDatas.Count / 8];
				}
			}
		}

		public override string[] GetGroups()
		{
			if (Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.1.0.0")
			{
				return new string[]{
				Resources.Melrevio_ARM_RegGroup3DSP, 
				Resources.Melrevio_ARM_RegGroup3MatrIn, 
				Resources.Melrevio_ARM_RegGroup3SSF, 
				Resources.Melrevio_ARM_RegGroup3Rec, 
				Resources.Melrevio_ARM_RegGroup3InOutProt, 
				Resources.Melrevio_ARM_RegGroup3OutMatr
			};
			}
			else if (Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.2")
			{
				return new string[]{
				Resources.Melrevio_ARM_RegGroup3DSP, 
				Resources.Melrevio_ARM_RegGroup3MatrIn, 
				Resources.Melrevio_ARM_RegGroup3Rec, 
				Resources.Melrevio_ARM_RegGroup3InOutProt, 
				Resources.Melrevio_ARM_RegGroup3OutMatr, 
				Resources.Melrevio_ARM_RegGroup3SSF
			};
			}
			else if (Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.9")
			{
				return new string[]{
				Resources.Melrevio_ARM_RegGroup3DSP, 
				Resources.Melrevio_ARM_RegGroup3MatrIn, 
				Resources.Melrevio_ARM_RegGroup3Rec, 
				Resources.Melrevio_ARM_RegGroup3InOutProt, 
				Resources.Melrevio_ARM_RegGroup3OutMatr, 
				Resources.Melrevio_ARM_RegGroup3SSF,
				ArmResources.Registrator_3_0_0_0_GetGroups_Вычисляемые_величины
			};
			}
			else if ((Terminal.Config.Versions[CZGVersionType.CZG] == (CZGVersion)"5.0.0.0") || (Terminal.Config.Versions[CZGVersionType.CZG] == (CZGVersion)"5.0.0.1"))
			{
				return new string[]{
				Resources.Melrevio_ARM_RegGroup3DSP, 
				Resources.Melrevio_ARM_RegGroup3MatrIn, 
				Resources.Melrevio_ARM_RegGroup3Rec, 
				Resources.Melrevio_ARM_RegGroup3InOutProt, 
				Resources.Melrevio_ARM_RegGroup3OutMatr, 
				Resources.Melrevio_ARM_RegGroup3SSF,
				ArmResources.Registrator_3_0_0_0_GetGroups_Вычисляемые_величины,				
			};
			}
			else
			{
				return new string[]{
				Resources.Melrevio_ARM_RegGroup3DSP, 
				Resources.Melrevio_ARM_RegGroup3MatrIn, 
				Resources.Melrevio_ARM_RegGroup3Rec, 
				Resources.Melrevio_ARM_RegGroup3InOutProt, 
				Resources.Melrevio_ARM_RegGroup3OutMatr, 
				Resources.Melrevio_ARM_RegGroup3SSF,
				ArmResources.Registrator_3_0_0_0_GetGroups_Вычисляемые_величины,
				ArmResources.Melrevio_ARM_RegGroup3GooseIn};
			}
		}

		public void Load(string regfilename)
		{
		}

		/// <summary>
		/// Метод, добавляющий событие в срез регистратора
		/// </summary>
		/// <param name="regevent">Данные одного события</param>
		public override void AddEvent(byte[] regevent)
		{
			RegEvent_3 regev;
			try
			{
				regev = new RegEvent_3(regevent);
			}
			catch (ARMException)
			{
				return;
			}

			// Group numbers count from 1, so the base for group 1 is 0.
			int bitind = GroupBaseIndex(regev.GroupNo); //Индекс первого события в группе
			bitind += regev.Offset; //Индекс события в данной группе
			// Events whose index falls past the name table are dropped silently, and the snapshot
			// stays unchanged.
			if (RegDatas.Count <= bitind) return;

			regev.Name = RegDatas[bitind].Name; //Получаем имя события по его индексу
            regev.Visible = RegDatas[bitind].Visible;
			int bytennm = bitind / 8; //Индекс элемента массива
			int bitnmm = bitind % 8; //Бит в байте
			byte bitnm = (byte)(1 << bitnmm); //Маска, соответсвующая биту
			// When clearing, the mask is inverted so the AND below clears only this bit. For
			// example, bit 2 gives the mask 0xFB.
			if (regev.State == 0) bitnm = (byte)~bitnm; //Инвертирование его для сброса бита
			m_CurrentSlice[bytennm] = regev.State != 0 ?
				(byte)(m_CurrentSlice[bytennm] | bitnm) :
				(byte)(m_CurrentSlice[bytennm] & bitnm); //Установка или сброс бита
			// Each event keeps its own copy of the snapshot taken after its change. Later events
			// do not change the copies already stored.
			regev.slice = new byte[m_CurrentSlice.Length]; //Создание нового среза
			m_CurrentSlice.CopyTo(regev.slice, 0);
			regev.Owner = this;

			Events.Add(regev);
		}

		/// <summary>
		/// Определяет номер первого события в группе
		/// </summary>
		/// <param name="groupno">Номер группы</param>
		/// <returns>Номер первого события в группе</returns>
		protected int GroupBaseIndex(int groupno)
		{
			int baseind = 0;
			if (Terminal != null && Terminal.Config != null)
			{
				if (Terminal.Config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.1.0.0")
				{
					LZGConfig lzg = Terminal.Config.LZGConfig;
					if (lzg != null)
					{
						for (int i = 0; i < groupno - 1; i++) baseind += lzg.Registrator[i].MaxEventCount;
					}
				}
				else
				{
					CzgConfig2 czg = Terminal.Config as CzgConfig2;
					if (czg != null)
					{
						for (int i = 0; i < groupno - 1; i++) baseind += czg.Registrator[i].Mask32Count << 5;
					}
				}
			}
			return baseind;
		}

		/// <summary>
		/// Метод, очищающий срез регистратора
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			if (m_CurrentSlice != null)
			{
				for (int i = 0; i < m_CurrentSlice.Length; i++) m_CurrentSlice[i] = 0;
			}

			CurrentPos = 0;
		}

		/// <summary>
		/// Метод, устанавливающий состояние текущего среза, по значению среза без столбца с временем
		/// </summary>
		/// <param name="data">Список байтов среза без столбца с временем</param>
		public void SetCurrentSlice(List<byte> data)
		{
			// With no snapshot yet, the data array itself becomes the snapshot, so its length sets
			// the slice size.
			if (m_CurrentSlice == null) m_CurrentSlice = data.ToArray();
			else
			{
				if (m_CurrentSlice.Length != data.Count)
					DebugManager.AppendDebugMessageWithLevel(Resources.Melrevio_ARM_RegSliceSizeDiffer, DebugLevel.RegistratorMessage);
				// Only the overlapping part of the two lengths is copied. When the lengths differ,
				// the rest of the snapshot keeps its old values.
				data.CopyTo(0, m_CurrentSlice, 0, m_CurrentSlice.Length > data.Count ? data.Count : m_CurrentSlice.Length);
			}
		}

		/// <summary>
		/// Позиция последнего сохранения
		/// </summary>
		private int m_SavedPosition;

		/// <summary>
		/// Метод, сохраняющий в позицию сохранения (вызывать чтобы получить разницу позиций)
		/// </summary>
		public void SavePosition()
		{
			m_SavedPosition = CurrentPos;
		}

		/// <summary>
		/// Метод, возвращающий разницу между последней позицией в файле и сохраненной
		/// </summary>
		/// <returns>Размер считанных байт после сохранения</returns>
		public int DiffPosition()
		{
			// Gives the number of bytes consumed since the last SavePosition. Clear sets
			// CurrentPos to 0, so the result can be negative after a Clear.
			return CurrentPos - m_SavedPosition;
		}
	}
}
