namespace Melrevio.ARM.FormsBaseClasses
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;

	using Melrevio.ARMLib.Properties;
	using Melrevio.Common;

	using WeifenLuo.WinFormsUI.Docking;

	/// <summary>
	/// Base for vector-diagram screens. It holds the dock panel, the graph colour palette, the XML
	/// names and defaults used to persist the docked layout, and the JPEG export.
	/// </summary>
	public class VectorsFormBase : BaseForm
	{
		#region Fields

		/// <summary>
		///   Панель с закрепляемыми окнами
		/// </summary>
		protected DockPanel dockPanel;

		/// <summary>
		/// Six entries, the same number as MaxGraphCount.
		/// </summary>
		protected readonly Color[] _vectorColors = new Color[]
			{
				// dark orange
				Color.DarkOrange,

				// green
				Color.Green,

				// red
				Color.Red,

				// blue
				Color.Blue,

				// purple
				Color.Purple,

				// brown
				Color.SaddleBrown,
			};

		/// <summary>
		///   Максимально возможное количество осциллограмм в окне при данной конфигурации
		/// </summary>
		protected const int MaxGraphCount = 6;

		/// <summary>
		///   Имя файла для хранения данных, сохраняемых для пользователя
		/// </summary>
		protected const string SettingsFileName = "VectorsForm.xml";

		#endregion

		#region Constants and Fields

		/// <summary>
		///   Название корневого элемента XML-файла с настройками
		/// </summary>
		protected const string RootTagName = "VectorsForm";

		/// <summary>
		///   Имя атрибута способа закрепления формы ввода параметров осциллограмм
		/// </summary>
		protected const string ParamGraphFormStateAttributeName = "ParamGraphFormState";

		/// <summary>
		///   Имя атрибута способа закрепления формы выбора сигналов аналоговых каналов
		/// </summary>
		protected const string VectorChanelFormStateAttributeName = "VectorChanelFormState";

		/// <summary>
		///   Имя атрибута доли от общего размера окна, занимаемой формой
		///   ввода параметров осциллограмм
		/// </summary>
		protected const string ParamFormPortionAttributeName = "ParamFormPortion";

		/// <summary>
		///   Имя атрибута доли от общего размера окна, занимаемой формой
		///   выбора сигналов аналоговых каналов
		/// </summary>
		protected const string VectorChanelFormPortionAttributeName = "VectorChanelFormPortion";

		/// <summary>
		///   Имя атрибута доли от размера на части формы, спрятанной в закрепленном режиме,
		///   занимаемой формой ввода параметров
		/// </summary>
		protected const string ParamFormAHPortionAttributeName = "ParamFormAHPortion";

		/// <summary>
		///   Имя атрибута доли от размера на части формы, спрятанной в закрепленном режиме,
		///   занимаемой формой выбора сигналов аналоговых каналов
		/// </summary>
		protected const string VectorChanelFormAHPortionAttributeName = "VectorChanelFormAHPortion";

		/// <summary>
		///   Имя атрибута цвета фона формы ввода параметров осциллограмм
		/// </summary>
		protected const string ParamFormBackgroundColor = "ParamFormBackgroundColor";

		#endregion
		/// <summary>
		/// A null bitmap or a cancelled dialog writes nothing. A failure while writing is shown to
		/// the user and not rethrown.
		/// </summary>
		protected void SaveBitmap(Bitmap bitmap)
		{
			if (bitmap != null)
			{
				var saveFileDialog = new SaveFileDialog();
				saveFileDialog.Filter = "jpg|*.jpg|jpeg|*.jpeg";
				saveFileDialog.FileName = "diagramma.jpg";
				using (saveFileDialog)
				{
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						try
						{
							using (var memory = new MemoryStream())
							{
								// FileMode.Create replaces any existing file with that name.
								using (
									var fs = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
								{
									// The image is encoded to JPEG in memory first and then copied
									// to the file.
									bitmap.Save(memory, ImageFormat.Jpeg);
									memory.Seek(0, SeekOrigin.Begin);
									memory.WriteTo(fs);
								}
							}
						}
						catch (Exception exception)
						{
							Common.ShowError(Resources.ADCServiceForm_ErrorSavingFile + exception.Message, string.Empty);
						}
					}
				}
			}
		}
		#region Methods

		/// <summary>
		///   Сохранение в файл настроек состояния закрепления двух форм
		/// </summary>
		/// <param name="xmlDocument"> XML-документ, в который производится запись </param>
		/// <param name="xmlRoot"> Корневой элемент XML-документа </param>
		/// <param name="xmlAttribute"> Атрибут корневого XML-элемента, в который записывается состояние закрепления формы ввода
		/// параметров осциллограмм </param>
		/// <param name="vectorGraphParamsForm"> Форма ввода параметров осциллограмм векторной диаграммы </param>
		/// <param name="vectorChannelsForm"> Форма выбора сигналов аналоговых каналов для отображения векторной диаграммой </param>
		protected void SaveUserSettings<T, U>(XmlDocument xmlDocument, XmlElement xmlRoot, XmlAttribute xmlAttribute,
			T vectorGraphParamsForm, U vectorChannelsForm)
			where T : DockContent where U : DockContent
		{
			// The caller passes xmlAttribute already created for ParamGraphFormStateAttributeName.
			// Both dock-state attributes are written only for non-null forms. Both portion
			// attributes are always written, and both auto-hide portions are always written too,
			// left empty for a null form. Numbers use the current culture's ToString, so the
			// decimal separator depends on the machine; whoever reads the file must parse with the
			// same culture.
			DockState dockState;

			if (vectorGraphParamsForm != null)
			{
				xmlAttribute.Value = vectorGraphParamsForm.DockState.ToString();
				xmlRoot.Attributes.Append(xmlAttribute);
			}

			// The previous attribute is already on the root, so the variable can be reused for the
			// next one.
			xmlAttribute = xmlDocument.CreateAttribute(VectorChanelFormStateAttributeName);
			if (vectorChannelsForm != null)
			{
				xmlAttribute.Value = vectorChannelsForm.DockState.ToString();
				xmlRoot.Attributes.Append(xmlAttribute);
			}

			xmlAttribute = xmlDocument.CreateAttribute(ParamFormPortionAttributeName);
			if (vectorGraphParamsForm != null)
			{
				dockState = vectorGraphParamsForm.DockState;
				switch (dockState)
				{
					case DockState.DockBottom:
					case DockState.DockBottomAutoHide:
						// The portion belongs to the dock panel's side, not to the form. Two forms
						// on the same side therefore record the same value.
						xmlAttribute.Value = dockPanel.DockBottomPortion.ToString();
						break;
					case DockState.DockLeft:
					case DockState.DockLeftAutoHide:
						xmlAttribute.Value = dockPanel.DockLeftPortion.ToString();
						break;
					case DockState.DockTop:
					case DockState.DockTopAutoHide:
						xmlAttribute.Value = dockPanel.DockTopPortion.ToString();
						break;
					case DockState.DockRight:
					case DockState.DockRightAutoHide:
						xmlAttribute.Value = dockPanel.DockRightPortion.ToString();
						break;
				}
			}
			// The value is still empty when the form is null, or when its state is not one of the
			// four sides (for example floating or document). Then a quarter of the panel is used.
			if (xmlAttribute.Value == string.Empty)
				xmlAttribute.Value = 0.25.ToString();

			xmlRoot.Attributes.Append(xmlAttribute);

			xmlAttribute = xmlDocument.CreateAttribute(VectorChanelFormPortionAttributeName);
			if (vectorChannelsForm != null)
			{
				dockState = vectorChannelsForm.DockState;
				switch (dockState)
				{
					case DockState.DockBottom:
					case DockState.DockBottomAutoHide:
						xmlAttribute.Value = dockPanel.DockBottomPortion.ToString();
						break;
					case DockState.DockLeft:
					case DockState.DockLeftAutoHide:
						xmlAttribute.Value = dockPanel.DockLeftPortion.ToString();
						break;
					case DockState.DockTop:
					case DockState.DockTopAutoHide:
						xmlAttribute.Value = dockPanel.DockTopPortion.ToString();
						break;
					case DockState.DockRight:
					case DockState.DockRightAutoHide:
						xmlAttribute.Value = dockPanel.DockRightPortion.ToString();
						break;
				}
			}
			if (xmlAttribute.Value == string.Empty)
				xmlAttribute.Value = 0.25.ToString();

			xmlRoot.Attributes.Append(xmlAttribute);

			xmlAttribute = xmlDocument.CreateAttribute(ParamFormAHPortionAttributeName);
			if (vectorGraphParamsForm != null)
			{
				xmlAttribute.Value = vectorGraphParamsForm.AutoHidePortion.ToString();
			}
			// This is appended even when the form is null, leaving an empty value the loader must
			// tolerate.
			xmlRoot.Attributes.Append(xmlAttribute);

			xmlAttribute = xmlDocument.CreateAttribute(VectorChanelFormAHPortionAttributeName);
			if (vectorChannelsForm != null)
			{
				xmlAttribute.Value = vectorChannelsForm.AutoHidePortion.ToString();
			}
			xmlRoot.Attributes.Append(xmlAttribute);
		}

		#endregion
		#region Fields

		/// <summary>
		/// The auto-hide default here is 0.3, while SaveUserSettings writes 0.25 as the fallback
		/// docked portion.
		/// </summary>
		protected DockState ParamFormState = DockState.DockRight;
		protected double ParamFormAHPortion = 0.3;
		protected DockState VectorChanelFormState = DockState.DockRight;
		protected double VectorChanelFormAHPortion = 0.3;

		#endregion
	}
}
