/*
 * Builds a SpreadsheetML workbook that maps a configuration's signals to IEC 104
 * information-object addresses and writes it to the path given through SetFileName.
 * GenerateXmlReport stores the configuration and inserts a fixed style block. It then fills four
 * worksheets in turn (discrete signals, analog measurements, commands, analog channels); each Load
 * method appends one table and raises that sheet's row counter. After each sheet, 6 plus the
 * counter goes into the second attribute of the sheet's first child. Version checks choose between
 * fixed start addresses and bases read from IEC 104 extra parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6
{
    /// <summary>
    /// Генератор отчета МЭК-104 (XML) по данным конфигурации ЧЗГ
    /// </summary>
    public class Protocol104DataXmlReportGenerator : XmlReportGenerator
    {
        private const int DefaultRowColumn = 6;

        /// <summary>
        /// Начальный номер информационного объекта для дискретных сигналов
        /// </summary>
        private const int StartInfNumber = 0x101;

        /// <summary>
        /// Начальный номер информационного объекта для ВЫХОДНЫХ дискретных сигналов
        /// </summary>
        private const int StartInfNumberOut = 0x401;

        /// <summary>
        /// Row counter for the discrete-signal sheet. It starts at 1 and rises by one for each
        /// signal row written in either group; heading and group-title rows are not counted. Like
        /// the other counters it is set only by its initializer, so it starts at 1 only for the
        /// first report an instance builds.
        /// </summary>
        private int _countRowDiscrete = 1;

        /// <summary>
        /// Row counter for the analog-measurement sheet. Unlike the discrete counter, it is raised
        /// for every row LoadAnalogSignals appends, including headings, column headers and blank
        /// spacer rows.
        /// </summary>
        private int _countRowAnalog = 1;

        /// <summary>
        /// количество строк страницы команд
        /// </summary>
        private int _countRowCommands = 1;

        /// <summary>
        /// количество строк страницы аналоговых каналов
        /// </summary>
        private int _countRowAnalogChannels = 1;

        /// <summary>
        /// Configuration being reported, assigned at the start of GenerateXmlReport. Every version
        /// property, address property and Load method reads it, so calling any of them before that
        /// assignment dereferences null.
        /// </summary>
        private CzgConfig2 _config;
        /// <summary>
        /// Target path set by SetFileName. GenerateXmlReport writes to it without checking, so
        /// SetFileName has to be called first.
        /// </summary>
        private string _fileName;
        private CzgSwitchControls SwitchControls;

        #region Методы

        /// <summary>
        /// Стиль шаблона
        /// </summary>
        private const string WorkbookStyle =
                       @"<Styles>" +
                           @"  <Style ss:ID=""Default"" ss:Name=""Normal"">" +
                             @"   <Alignment ss:Vertical=""Bottom""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <Interior/>" +
                             @"   <NumberFormat/>" +
                             @"   <Protection/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s63"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#C0C0C0"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s64"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom"" ss:WrapText=""1""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#C0C0C0"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s65"">" +
                             @"   <Borders/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s66"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""8""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s67"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""8""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s69"">" +
                             @"   <Alignment ss:Vertical=""Bottom""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s70"">" +
                             @"   <Alignment ss:Vertical=""Top""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s71"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s76"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center"" ss:WrapText=""1""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#C0C0C0"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s80"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#C0C0C0"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s81"">" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s82"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#C0C0C0"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s83"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center"" ss:WrapText=""1""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s98"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom"" ss:WrapText=""1""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <NumberFormat ss:Format=""@""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s99"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""12"" ss:Bold=""1""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s100"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Center"" ss:WrapText=""1""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s102"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#CCFFFF"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s103"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Italic=""1""/>" +
                             @"   <Interior ss:Color=""#FABF8F"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s104"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""12"" ss:Bold=""1""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s105"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom"" ss:WrapText=""1""/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <Interior/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s107"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#CCFFCC"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s108"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#CCFFCC"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s109"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#E6B8B7"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s110"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Center"" ss:WrapText=""1""/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s112"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Bold=""1""/>" +
                             @"   <Interior ss:Color=""#FFC000"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s119"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""8""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s120"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Italic=""1""/>" +
                             @"   <Interior ss:Color=""#FABF8F"" ss:Pattern=""Solid""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s121"">" +
                             @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""8""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s123"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Center""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204"" ss:Size=""8""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s124"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <NumberFormat ss:Format=""@""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s125"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Top"" ss:WrapText=""1""/>" +
                             @"   <Borders/>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <NumberFormat/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s126"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s127"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Top"" ss:WrapText=""1""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s128"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <NumberFormat ss:Format=""@""/>" +
                           @"  </Style>" +
                           @"  <Style ss:ID=""s129"">" +
                             @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Top"" ss:WrapText=""1""/>" +
                             @"   <Borders>" +
                              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
                             @"   </Borders>" +
                             @"   <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
                             @"   <NumberFormat/>" +
                           @"  </Style>" +
              @"    <Style ss:ID=""s130"">" +
              @" <Alignment ss:Horizontal=""Center"" ss:Vertical=""Top"" ss:WrapText=""1""/>" +
              @" <Borders>" +
              @" <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" </Borders>" +
              @" <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
              @" </Style>" +
              @" <Style ss:ID=""s131"">" +
              @" <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
              @" <Borders>" +
              @" <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" </Borders>" +
              @" <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
              @" <NumberFormat ss:Format=""@""/>" +
              @" </Style>" +
              @" <Style ss:ID=""s132"">" +
              @" <Alignment ss:Horizontal=""Center"" ss:Vertical=""Top"" ss:WrapText=""1""/>" +
              @" <Borders>" +
              @" <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" </Borders>" +
              @" <Font ss:FontName=""Arial"" x:CharSet=""204""/>" +
              @" <NumberFormat/>" +
              @" </Style>" +
              @" <Style ss:ID=""s138"">" +
              @" <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
              @" <Borders>" +
              @" <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" </Borders>" +
              @" <NumberFormat ss:Format=""@""/>" +
              @" </Style>" +
              @" <Style ss:ID=""s140"">" +
              @" <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
              @" <Borders>" +
              @" <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @" </Borders>" +
              @" </Style>" +
              @"  <Style ss:ID=""s135"">" +
              @"   <Alignment ss:Horizontal=""Center"" ss:Vertical=""Bottom""/>" +
              @"   <Borders>" +
              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"   </Borders>" +
              @"   <NumberFormat ss:Format=""@""/>" +
              @"  </Style>" +
              @"  <Style ss:ID=""s136"">" +
              @"   <Alignment ss:Horizontal=""Left"" ss:Vertical=""Bottom""/>" +
              @"   <Borders>" +
              @"    <Border ss:Position=""Bottom"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"    <Border ss:Position=""Left"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"    <Border ss:Position=""Right"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"    <Border ss:Position=""Top"" ss:LineStyle=""Continuous"" ss:Weight=""1""/>" +
              @"   </Borders>" +
              @"  </Style>" +
                       @" </Styles>";

        /// <summary>
        /// Names shown on the analog-channels sheet: full names of chains with oscillography
        /// enabled, followed by names of calculated measurings with oscillography enabled. A null
        /// or empty list leaves that sheet without data rows and hidden. It is separate from the
        /// matrix ImosList that LoadBinarySignals walks.
        /// </summary>
        private List<string> ImosList;
        public string GetSignalDescription(CzgImos2 signal)
        {
			bool isnew = _config.CzgVersion >= "4.5.0.0";
	        switch (signal.ImosSignalSeriousness)
	        {
		        case ImosSignalSeriousness.Abnormal:
			        return isnew ? "+" : Resources.Report103_IMOS_discreteSignalDescription_abnormal;
		        case ImosSignalSeriousness.Warning:
			        return isnew ? " " : Resources.Report103_IMOS_discreteSignalDescription_warning;
		        default:
			        return "";
	        }
        }

        /// <summary>
        /// Определяет тип представления измеренных значений токов и напряжений в соответствии с настройками
        /// в конфигурации ЧЗГ
        /// </summary>
        public string MeasurandDataTypeName
        {
            // Reads the selected value of extra parameter 3 and finds its position among the enum
            // limit's named values. It maps that position to one of three resource names; every
            // failed step falls through to an empty string.
            get
            {
                // Parameter 3 is read only when there are more than nine extra parameters, the
                // same guard VerCore7100_analog uses for the base address in parameter 9.
                if (_config.EthernetProtocols.Iec104 != null && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 9)
                    if (_config.EthernetProtocols.Iec104.AdditionalParameters[3].Limit is LzgLimitEnumWithValue)
                    {
                        LzgLimitEnumWithValue enumLimit = _config.EthernetProtocols.Iec104.AdditionalParameters[3].Limit as LzgLimitEnumWithValue;
                        // The match compares each value name with the string form of the parameter
                        // value. No match yields -1, and the switch is skipped.
                        int index = enumLimit.Values.FindIndex(l => l.Name == _config.EthernetProtocols.Iec104.AdditionalParameters[3].Value.ToString());
                        if (index != -1) switch (_config.LZGConfig.VerCore >= "7.1.0.7" ? index : index > 2 ? index - 3 : index)
                        {
                            case 0:
                                return Resources.Protocol104_MeasurandDataNormalized;
                            case 1:
                                return Resources.Protocol104_MeasurandDataScaled;
                            case 2:
                                return Resources.Protocol104_MeasurandDataFloat;
                        }
                    }

                // Also reached when IEC 104 is absent, there are nine or fewer parameters, the
                // limit is not an enum with values, or the position has no case. LoadAnalogSignals
                // then formats an empty type name and uses 2.
                return string.Empty;
            }
        }

        /// <summary>
        /// Возвращает номер контролируемой фазы для заданной цепи
        /// </summary>
        /// <param name="chain"></param>
        /// <returns>0 - для неразделяемых цепей</returns>
        public static int GetPhaseGroupNumber(CzgChain2 chain)
        {
            // Both failures throw with resource texts as the parameter name. LoadAnalogSignals
            // calls this for every visible chain, so a visible chain without a group aborts the
            // whole report.
            if (chain == null) throw new ArgumentNullException(Resources.protocol104_phase);
			if (chain.ChainGroup == null) throw new ArgumentException(Resources.protocol104_phaseNotOwned, Resources.protocol104_phase);

			// A group holding a single chain is not numbered as a phase group, hence 0.
			if (chain.ChainGroup.Chains.Count == 1) return 0;

			var groups = chain.Owner.ChainGroups;
	        // Numbers only the groups with more than one chain, in the owner's order, counting
	        // from 1. Example: groups A (1 chain), B (3), C (1), D (3) filter to B, D, so a chain
	        // in D gets index 1 + 1 = 2. If the chain's group is missing from its owner's list,
	        // IndexOf gives -1 and the result is 0.
	        return groups.Where(item => item.Chains.Count > 1).ToList().IndexOf(chain.ChainGroup) + 1;
        }
        public bool CzgVersion4503 => _config.CzgVersion >= "4.5.0.3";

		public bool CzgVersion4511AndHigher => _config.CzgVersion >= "4.5.1.1";
        
		/// <summary>
		/// First address for chain measurements: extra parameter 9 on the newer core, otherwise
		/// 0xA01, printed as 2561. A parameter that does not parse as an integer yields 0.
		/// </summary>
		public int StartInfNumber_analog => VerCore7100_analog ? BaseAddr(9) : 0xA01;

		/// <summary>
		/// Base for calculated measurings: parameter 10 when the newer-core check passes and index
		/// 10 exists, otherwise 0xC01 (3073).
		/// </summary>
		public int StartMeasuresInfNumber_analog => VerCore7100_analog && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 10 ? BaseAddr(10) : 0xC01;

		/// <summary>
		/// Base for protection vectors: parameter 11 under the same rule when more than eleven
		/// parameters exist, otherwise 0xD01 (3329).
		/// </summary>
		public int StartVectorsInfNumber_analog => VerCore7100_analog && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 11 ? BaseAddr(11) : 0xD01;

		public bool VerCore7100_analog => _config.EthernetProtocols.Iec104 != null && _config.LZGConfig.VerCore >= "7.1.0.0" && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 9;

		/// <summary>
		/// LoadBinarySignals consults this only when CzgVersion4503 holds. A skipped event still
		/// uses up both a signal number and an address.
		/// </summary>
		public bool SkipEventForReport(CzgImos2 imos) => _config.SkipEventFor103And104Reports(imos);

		private int BaseAddr(int param)
		{
			// Parses the parameter value's text as an integer. When IEC 104 is absent, the
			// null-conditional chain yields null, TryParse fails and 0 is returned; any
			// non-integer text also gives 0. An index past the list is not handled here, which is
			// why every caller checks the parameter count first.
			int.TryParse(_config.EthernetProtocols.Iec104?.AdditionalParameters[param].Value.ToString(), out int val);
			return val;
		}

		/// <summary>
		/// Builds the analog-channels sheet as a two-column table. It holds a client title, a
		/// heading, a description, an empty spacer row and a column header, then one numbered row
		/// per ImosList entry. Only the data rows raise _countRowAnalogChannels.
		/// </summary>
		private void LoadAnalogChannels(XmlDocument xmlDocument, XmlElement worksheet)
		{
			// The list is rebuilt only inside this core-version window; outside it, the field
			// keeps whatever it held. Chains come before calculated measurings, so row numbers
			// follow that order.
			if (_config.VerCore >= "7.1.0.9" && _config.VerCore != "8.0.0.0")
				ImosList = _config.ChainList.Where(chain => chain.Oscillography).Select(ch => ch.FullName)
					.Concat(_config.CalculatedMeasuringList.Where(calc => calc.Oscillography).Select(clc => clc.Name)).ToList();

			// Keeps the data loop from touching a null list. GenerateXmlReport hides this sheet
			// under the same null-or-empty condition.
			bool notEmpty = ImosList != null && ImosList.Any();

            // The table is the first thing appended to the sheet, and GenerateXmlReport looks for
            // it as the sheet's first child when writing the row total.
            XmlElement table = CreateTable(xmlDocument, 4, 6, 1, 1, 15);
            worksheet.AppendChild(table);

            // A narrow number column and a wide name column. The MergeAcross value 1 in the title
            // rows below spans exactly these two columns.
            CreateColumnMoreAttribute(xmlDocument, table, new []{AttributeExcel.Width}, new []{"57"});
            CreateColumnMoreAttribute(xmlDocument, table, new []{AttributeExcel.Width}, new []{"474"});

            // Title row built from the client's delivery name and name, joined by a space.
            var row = CreateRow(xmlDocument, AttributeExcel.Height, "39".ToString()); //row 4
            var cell = CreateCellMoreAttribute(
                xmlDocument,
                _config.Client.DeliveryName + " " + _config.Client.Name,
                new []{AttributeExcel.MergeAcross, AttributeExcel.StyleID}, new []{"1","s99"});
            row.AppendChild(cell);

            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 5
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_analogChannels_titleText, new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID },
                                      new[] { "1", "s112" });
            row.AppendChild(cell);

            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 6
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_analogChannels_description, new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID },
                                      new[] { "1", "s83" });
            row.AppendChild(cell);
            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 7
            // Two empty cells in style s83 form a spacer row between the description and the
            // column header.
            XmlElement[] cells ={
                                          //1											
                                      CreateCell(xmlDocument, string.Empty, AttributeExcel.StyleID, "s83"),
                                        //2
                                      CreateCell(xmlDocument, string.Empty, AttributeExcel.StyleID, "s83")
                                  };
			foreach (XmlElement cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 8
            cells = new[]{
                                      //1
                                      CreateCell(xmlDocument,Resources.protocol104_analogChannels_nChannel,AttributeExcel.StyleID,"s82"),
                                      //2
                                      CreateCell(xmlDocument,Resources.protocol104_analogChannels_channelName,AttributeExcel.StyleID,"s80")
                                  };
			foreach (XmlElement cType in cells)
				row.AppendChild(cType);

            table.AppendChild(row);

			if (notEmpty)
			{
				// Rows are numbered from 1 in list order, and each raises the counter. With three
				// names the counter ends at 4, and GenerateXmlReport writes 10.
				for (int i = 0; i < ImosList.Count; i++)
				{
					row = CreateRow(xmlDocument, AttributeExcel.None, null);
					cells = new[]{
														//1
														CreateCell(xmlDocument,(i+1).ToString(),AttributeExcel.StyleID,"s81"),
														//2
														CreateCell(xmlDocument,ImosList[i],AttributeExcel.StyleID,"s98")
													};
					foreach (XmlElement cType in cells)
						row.AppendChild(cType);

					table.AppendChild(row);
					
					_countRowAnalogChannels ++;
				}
			}
		}

		/// <summary>
		/// Добавляет команды протокола 104
		/// </summary>
		/// <param name="xmlDocument"></param>
		/// <param name="worksheet"></param>
        private void LoadCommands(XmlDocument xmlDocument, XmlElement worksheet)
        {
			if (_config.VerCore >= "7.1.0.7") SwitchControls = _config.SwitchControls;
			// Running command number shared by the fixed first command and the switch rows: the
			// fixed command is 1 and switches start at 2.
			int chinaNum = 1;

            XmlElement table = CreateTable(xmlDocument, 4, 6, 1, 1, 15);
            worksheet.AppendChild(table);

            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID }, new[] { "s71" });
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s71", "241.5" });
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s71", "81.75" });
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s71", "165" });


            XmlElement row = CreateRow(xmlDocument, AttributeExcel.Height, "52.5"); //row 4
            XmlElement cell = CreateCellMoreAttribute(xmlDocument, _config.Client.DeliveryName + " " + _config.Client.Name,
                                                 new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s104" });
            row.AppendChild(cell);

            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 5
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_discreteSignals_titleText, new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID },
                                      new[] { "3", "s109" });
            row.AppendChild(cell);

            table.AppendChild(row);
			
			// The explanatory row is added only when at least one switch control exists, so
			// without switches the sheet has one row fewer.
			if (SwitchControls != null && SwitchControls.Any())
			{
				row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 6
				cell = CreateCellMoreAttribute(xmlDocument, Resources.Protocol104DataReportCommandsDescription,
								new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s110" });
				row.AppendChild(cell);
				table.AppendChild(row);
			}

			// Column header row; it carries an explicit Index of 5 in addition to its height.
			row = CreateRowMoreAttribute(xmlDocument, new []{AttributeExcel.Height, AttributeExcel.Index}, new []{ "38.25", "5" }); //row 7
            XmlElement[] cells ={
                                          //1											
                                      CreateCell(xmlDocument,Resources.protocol104_numberSignN,AttributeExcel.StyleID,"s63"),
                                      //2
                                      CreateCell(xmlDocument,Resources.protocol_103_104_command,AttributeExcel.StyleID,"s63"),
                                      //3
                                      CreateCell(xmlDocument,Resources.protocol104_discreteSignals_adressInfoObject,AttributeExcel.StyleID,"s64"),
                                      //4
                                      CreateCell(xmlDocument,Resources.protocol104_discreteSignals_note,AttributeExcel.StyleID,"s63")
                                  };
            foreach (XmlElement cType in cells)
                row.AppendChild(cType);

            table.AppendChild(row);

            row = CreateRowMoreAttribute(xmlDocument, null, null);  //row 8
			// The first command row is written in every configuration, at the fixed address 1793.
			// It does not raise _countRowCommands; only switch rows do.
			cells = new[]{
									   //1
									   CreateCell(xmlDocument,(chinaNum ++).ToString(),AttributeExcel.StyleID,"s140"),
									   //2
									   CreateCell(xmlDocument,Resources.CommandsSheetGenerator_Perform_Удаленный_сброс_сигнализации,AttributeExcel.StyleID,"s140"),
									   //3
									   CreateCell(xmlDocument,"1793",AttributeExcel.StyleID,"s140"),
									   //4
									   CreateCell(xmlDocument,Resources.CommandsSheetGenerator_Perform_у,AttributeExcel.StyleID,"s140")
								   };
            foreach (XmlElement cType in cells)
                row.AppendChild(cType);

            table.AppendChild(row);

			if (SwitchControls != null)
			{
				// Switch commands take consecutive addresses from 2049 in SwitchControls order, so
				// the third control (i = 2) gets 2051. Each switch name appears quoted after the
				// command prefix and again alone in the note column.
				int beginCommandAddr = 2049;
				for (int i = 0; i < SwitchControls.Count; i++)
				{
					var control = SwitchControls[i];
					row = CreateRowMoreAttribute(xmlDocument, null, null);
					cells = new[]
					{
						//1
						CreateCell(xmlDocument,(chinaNum ++).ToString(),AttributeExcel.StyleID,"s140"),
						//2
						CreateCell(xmlDocument,$"{Resources.Protocol104DataReportControlSW} \"{control.SwitchName}\"",AttributeExcel.StyleID,"s140"),
						//3
						CreateCell(xmlDocument, (beginCommandAddr + i).ToString(),AttributeExcel.StyleID,"s140"),
						//4
						CreateCell(xmlDocument,control.SwitchName,AttributeExcel.StyleID,"s140")
					};
					foreach (XmlElement cType in cells)
						row.AppendChild(cType);

					table.AppendChild(row);
					_countRowCommands ++;
				}
			}
        }

        /// <summary>
        /// Добавляет в xml-отчет таблицу аналоговых сигналов протокола 104
        /// </summary>
        /// <param name="xmlDocument">ссылка на xml-документ</param>
        /// <param name="worksheet">ссылка на xml-страницу xls-документа</param>
        private void LoadAnalogSignals(XmlDocument xmlDocument, XmlElement worksheet)
        {
            // Each of the three sections (chains, calculated values, vectors) resets this to 0 and
            // displays it plus one, so every section is numbered from 1.
            int chinaNum = 0;
			// Address cursor for the chain section. It is re-seeded from the calculated and vector
			// bases before those sections start.
			int startInfNumAnalog = StartInfNumber_analog;

			XmlElement table = CreateTable(xmlDocument, 4, 6, 1, 1, 15);
			worksheet.AppendChild(table);

			// Four columns: number, address, measurement name and phase group. Title rows merge
			// across 3 to span all of them.
			CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID }, new[] { "s69" });
			CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s70", "72" });
			CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s69", "177" });
			CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s70", "116.25" });

            XmlElement row = CreateRow(xmlDocument, AttributeExcel.Height, "39".ToString()); //row 4
			XmlElement cell = CreateCellMoreAttribute(xmlDocument,_config.Client.DeliveryName + " " + _config.Client.Name,
				new []{AttributeExcel.MergeAcross, AttributeExcel.StyleID}, new []{ "3", "s104" });
			row.AppendChild(cell);

            table.AppendChild(row);

            _countRowAnalog++;

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 5
			cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_analogSignals_titleText,
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s107" });
            row.AppendChild(cell);

            table.AppendChild(row);

            _countRowAnalog++;

            // The description is formatted with the measurand type name and with 4 when that name
            // equals the float resource, otherwise 2. The 2 also applies when the type could not
            // be determined and the name is empty.
            row = CreateRow(xmlDocument, AttributeExcel.Height, "33".ToString()); //row 6
			cell = CreateCellMoreAttribute(xmlDocument, string.Format(Resources.Protocol104_DescriptionAnalogSignals,
					MeasurandDataTypeName, MeasurandDataTypeName == Resources.Protocol104_MeasurandDataFloat ? 4 : 2),
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s105" });
            row.AppendChild(cell);

            table.AppendChild(row);

            _countRowAnalog++;

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 7
			cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_analogSignals_analogInputs,
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s107" });
            row.AppendChild(cell);

            table.AppendChild(row);

            _countRowAnalog++;

            row = CreateRowMoreAttribute(xmlDocument, new[] { AttributeExcel.Height }, new[] { "60" }); //row 8
            XmlElement[] cells ={
                                          //1											
                                      CreateCell(xmlDocument,Resources.protocol104_numberSignN,AttributeExcel.StyleID,"s76"),
                                      //2
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_adressInfoObject,AttributeExcel.StyleID,"s76"),
                                      //3
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_definitionMeasurement,AttributeExcel.StyleID,"s76"),
                                      //4
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_group,AttributeExcel.StyleID,"s76")
                                  };
			foreach (XmlElement cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            _countRowAnalog++;

			// Hidden chains write no row but still use up an address, so each visible chain keeps
			// base plus its position in ChainList. Example: base 2561 and chains visible, hidden,
			// visible give rows numbered 1 and 2 at addresses 2561 and 2563.
			foreach (CzgChain2 chain in _config.ChainList)
			{
				if (!chain.Visible)
				{
					startInfNumAnalog++;
					continue;
				}
				row = CreateRow(xmlDocument, AttributeExcel.None, null);
				// The fourth cell is GetPhaseGroupNumber's result: 0 for a chain alone in its
				// group, otherwise the 1-based number of its multi-chain group.
				cells = new[]{
										//1
										CreateCell(xmlDocument,(chinaNum + 1).ToString(),AttributeExcel.StyleID,"s129"),
										//2
										CreateCell(xmlDocument,startInfNumAnalog.ToString(),AttributeExcel.StyleID,"s130"),
										//3
										CreateCell(xmlDocument,chain.FullName,AttributeExcel.StyleID,"s131"),
										//4
										CreateCell(xmlDocument,GetPhaseGroupNumber(chain).ToString(),AttributeExcel.StyleID,"s132")

									};
				foreach (XmlElement cType in cells) row.AppendChild(cType);

				table.AppendChild(row);

				_countRowAnalog++;
				chinaNum++;
				startInfNumAnalog++;
			}

            // Spacer row of four empty cells that closes the chain section; it counts toward
            // _countRowAnalog.
            row = CreateRow(xmlDocument, AttributeExcel.None, null);
            cells = new[]{
				                          //1
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125"),
                                      //2
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125"),
                                      //3
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125"),
                                      //4
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125")
                                  };
			foreach (XmlElement cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            _countRowAnalog++;

            chinaNum = 0;
			// Calculated measurings get their own address range starting at their base,
			// independent of how many chains were listed.
			startInfNumAnalog = StartMeasuresInfNumber_analog;

			row = CreateRow(xmlDocument, AttributeExcel.None, null);
            // This section and the vector section use three columns with no phase-group column, so
            // their titles merge across 2.
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol103_analogSignals_calculatedValues, new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID },
                                           new[] { "2", "s108" });
            row.AppendChild(cell);

            table.AppendChild(row);

            _countRowAnalog++;

            row = CreateRowMoreAttribute(xmlDocument, new[] { AttributeExcel.Height }, new[] { "38.25" });
            cells = new[]{
					                  //1
                                      CreateCell(xmlDocument,Resources.protocol104_numberSignN,AttributeExcel.StyleID,"s76"),
                                      //2
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_adressInfoObject,AttributeExcel.StyleID,"s76"),
                                      //3
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_definitionMeasurement,AttributeExcel.StyleID,"s76")
                                  };
            foreach (XmlElement cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            _countRowAnalog++;

			// Every calculated measuring is listed, with no visibility filter, at consecutive
			// addresses.
			foreach (CalculatedMeasuring calculated in _config.CalculatedMeasuringList)
			{
				row = CreateRow(xmlDocument, AttributeExcel.None, null);
				cells = new[]{
										//1
										CreateCell(xmlDocument,(chinaNum + 1).ToString(),AttributeExcel.StyleID,"s129"),
										//2
										CreateCell(xmlDocument,startInfNumAnalog.ToString(),AttributeExcel.StyleID,"s130"),
										//3
										CreateCell(xmlDocument,calculated.Name,AttributeExcel.StyleID,"s138")
									};
				foreach (XmlElement cType in cells) row.AppendChild(cType);

				table.AppendChild(row);
				chinaNum++;
				startInfNumAnalog ++;
				_countRowAnalog++;
			}

            row = CreateRow(xmlDocument, AttributeExcel.None, null);
            cells = new[]{
				                            //1
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125"),
                                      //2
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125"),
                                      //3
                                      CreateCell(xmlDocument,string.Empty,AttributeExcel.StyleID,"s125")
                                  };
			foreach (XmlElement cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            _countRowAnalog++;

            chinaNum = 0;
			startInfNumAnalog = StartVectorsInfNumber_analog;

			row = CreateRow(xmlDocument, AttributeExcel.None, null);
            cell = CreateCellMoreAttribute(xmlDocument, Resources.Protocol104_analogSignals_vectors, new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID },
                                      new[] { "2", "s108" });
            row.AppendChild(cell);

            table.AppendChild(row);

            _countRowAnalog++;

            row = CreateRowMoreAttribute(xmlDocument, new[] { AttributeExcel.Height }, new[] { "38.25" });
            cells = new[]
                                  {
                                      //1
                                      CreateCell(xmlDocument,Resources.protocol104_numberSignN,AttributeExcel.StyleID,"s76"),
                                      //2
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_adressInfoObject,AttributeExcel.StyleID,"s76"),
                                      //3
                                      CreateCell(xmlDocument,Resources.protocol104_analogSignals_definitionMeasurement,AttributeExcel.StyleID,"s76")
                                  };
            foreach (var cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            _countRowAnalog++;

			// Gathers vectors from all protections in protection order, keeping those whose LZG
			// vector is flagged as a protection vector and whose name is not empty. Each kept
			// vector takes the next address from the vector base and is labelled with its name and
			// phase name.
			foreach (CzgProtectVector vect in _config.ProtectList.Where(x => x.Vectors.Count > 0).SelectMany(x => x.Vectors).Where(vect => vect.LzgVector.IsProtectVector && !string.IsNullOrEmpty(vect.Name)).ToList())
			{
				row = CreateRow(xmlDocument, AttributeExcel.None, null);
				cells = new[]{
										//1
										CreateCell(xmlDocument,(chinaNum + 1).ToString(),AttributeExcel.StyleID,"s129"),
										//2
										CreateCell(xmlDocument,startInfNumAnalog.ToString(),AttributeExcel.StyleID,"s130"),
										//3
										CreateCell(xmlDocument,vect.Name + " " + vect.PhaseName,AttributeExcel.StyleID,"s138")
									};
				foreach (XmlElement cType in cells)
					row.AppendChild(cType);

				table.AppendChild(row);

				chinaNum++;
				startInfNumAnalog ++;
				_countRowAnalog++;
			}
		}

        /// <summary>
        /// Добавляет в xml-отчет таблицу дискретных сигналов протокола 104
        /// </summary>
        /// <param name="xmlDocument">ссылка на xml-документ</param>
        /// <param name="worksheet">ссылка на xml-страницу xls-документа</param>
        private void LoadBinarySignals(XmlDocument xmlDocument, XmlElement worksheet)
        {
            bool newMek104 = _config.EthernetProtocols.Iec104 != null && _config.LZGConfig.VerCore >= "7.1.0.0" && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 8;

			// Bases for the input group (parameter 7) and the output group (parameter 8). The
			// zeros for the older layout never reach the sheet because the fixed constants replace
			// them below.
			int startInfNumDiscr = newMek104 ? BaseAddr(7) : 0;
			int startInfNumDiscrOnly = newMek104 ? BaseAddr(8) : 0;

            XmlElement table = CreateTable(xmlDocument, 4, 6, 1, 1, 15);
            worksheet.AppendChild(table);

            // Four columns: number, event name, address and note. Title rows merge across 3 to
            // span them.
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID }, new[] { "s66" });
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s66", "208.5" });
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s66", "73.5" });
            CreateColumnMoreAttribute(xmlDocument, table, new[] { AttributeExcel.StyleID, AttributeExcel.Width }, new[] { "s67", "69" });

            XmlElement row = CreateRow(xmlDocument, AttributeExcel.Height, "39".ToString()); //row 4
            XmlElement cell = CreateCellMoreAttribute(xmlDocument,_config.Client.DeliveryName + " " + _config.Client.Name,
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s99" });
            row.AppendChild(cell);

            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.None, null); //row 5
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_discreteSignals_titleText,
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s102" });
            row.AppendChild(cell);

            table.AppendChild(row);

            row = CreateRowMoreAttribute(xmlDocument, new[] { AttributeExcel.Height }, new[] { "90.75" }); //row 6
            // The literal "&#13;&#10;" between the two resource strings is escaped when the
            // document is saved. GenerateXmlReport's post-save replacements turn it back into
            // character references, so the cell shows two lines.
            cell = CreateCellMoreAttribute(xmlDocument,
                                      string.Format(Resources.Protocol104DataReportASDUNomber, string.Empty) +
                                      "&#13;&#10;" + Resources.Protocol104DataReportASDUNomberDescription,
                                      new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s100" });
            row.AppendChild(cell);

            table.AppendChild(row);

            row = CreateRowMoreAttribute(xmlDocument, new[] { AttributeExcel.Index, AttributeExcel.Height }, new[] { "5", "38.25" }); //row 7
            XmlElement[] cells =
                {
                    //1											
                    CreateCell( xmlDocument, Resources.protocol104_numberSignN, AttributeExcel.StyleID, "s63"),
                    //2
                    CreateCell( xmlDocument, Resources.protocol104_discreteSignals_eventName, AttributeExcel.StyleID, "s63"),
                    //3
                    CreateCell( xmlDocument, Resources.protocol104_discreteSignals_adressInfoObject, AttributeExcel.StyleID, "s64"),
                    //4
                    CreateCell( xmlDocument, Resources.protocol104_discreteSignals_note, AttributeExcel.StyleID, "s63"),
                };
            foreach (var cType in cells) row.AppendChild(cType);

            table.AppendChild(row);

            row = CreateRow(xmlDocument, AttributeExcel.Height, "15.9375".ToString()); //row 8
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_discreteSignals_groupOne,
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s103" });
            row.AppendChild(cell);

            table.AppendChild(row);

            // With the newer core and IEC 104 present with parameters 7 and 8, discrete addresses start at the configured
            // base in parameter 7; otherwise they start at the fixed StartInfNumber.
            int addressForCount = newMek104 ? startInfNumDiscr : StartInfNumber;
            // inputSignalNumber counts written rows across both groups, starting at 1; the output
            // loop compares it with a per-block snapshot. parametrNumber is the displayed signal
            // number; unlike the address, it skips non-transferred signals.
            int inputSignalNumber = 1;
            int parametrNumber = 1;
            // Trace with base 257: A is sent, B is not sent, C is sent but filtered, D is sent. A
            // is number 1 at 257. B writes nothing but uses 258. C writes nothing but uses number
            // 2 and address 259. D is number 3 at 260.
            foreach (CzgImos2 imos in _config.Matrix.ImosList)
            {
                // A signal that is not transferred keeps its address slot but not a signal number,
                // so addresses stay tied to positions in the matrix list.
                if (!imos.TransferingToAsu)
                {
                    addressForCount++;
                    continue;
                }
				// A filtered event uses up both a signal number and an address, leaving gaps in
				// both columns.
				if (CzgVersion4503 && SkipEventForReport(imos))
				{
					parametrNumber ++;
					addressForCount ++;
					continue;
				}

                row = CreateRow(xmlDocument, AttributeExcel.None, null);
                // The event name is written with a leading apostrophe, and the note cell comes
                // from GetSignalDescription.
                cells = new[]{
											//1
											CreateCell(xmlDocument,parametrNumber.ToString(),AttributeExcel.StyleID,"s119"),
											//2
											CreateCell(xmlDocument,"'"+imos.Name,AttributeExcel.StyleID,"s119"),
											//3
											CreateCell(xmlDocument,addressForCount.ToString(),AttributeExcel.StyleID,"s119"),
											//4
											CreateCell(xmlDocument,GetSignalDescription(imos),AttributeExcel.StyleID,"s121")
										};
                foreach (XmlElement cType in cells)
                    row.AppendChild(cType);

                table.AppendChild(row);

                _countRowDiscrete++;
                inputSignalNumber++;
                parametrNumber++;
                addressForCount++;
            }

            // Title row of the output group. It is appended before any output row, so it never
            // falls among the rows a block's merge counts back over.
            row = CreateRow(xmlDocument, AttributeExcel.Height, "15.9375".ToString()); //row 18+МНОГО
            cell = CreateCellMoreAttribute(xmlDocument, Resources.protocol104_discreteSignals_groupTwo,
				new[] { AttributeExcel.MergeAcross, AttributeExcel.StyleID }, new[] { "3", "s120" });
            row.AppendChild(cell);

            table.AppendChild(row);

            // Output addresses restart at parameter 8 or 0x401 (1025), while signal numbers
            // continue from the input group.
            addressForCount = newMek104 ? startInfNumDiscrOnly : StartInfNumberOut;

            // Blocks are walked in matrix order, and each block's rows are appended contiguously,
            // which the merge step after the inner loop relies on.
            foreach (CzgDigitalBlock outBlock in _config.Matrix.OutputBlocks)
            {
                // count records inputSignalNumber at the block's start. count == inputSignalNumber
                // means no row has been written for this block yet, and inputSignalNumber - count
                // is the number written so far.
                var count = inputSignalNumber;
                int needForeach = 0;
                // needForeach is raised only under CzgVersion4503, so the test CzgVersion4503 ||
                // needForeach > 0 used below always equals CzgVersion4503 alone.
                if (CzgVersion4503) needForeach += outBlock.Circuits.OfType<CzgDigitalOutputBlockCircuit>().Count(c => c.RegistratratorEvent.RegistrationState.GetRegistration());

                foreach (CzgDigitalBlockCircuit circuit in outBlock.Circuits)
                {
                    // Input circuits of an output block are passed over without using a number or
                    // an address.
                    if (circuit is CzgDigitalInputBlockCircuit) continue;
                    if (CzgVersion4503 && circuit is CzgDigitalOutputBlockCircuit outCircuit && (CzgVersion4511AndHigher ? !outCircuit.RegistratratorEvent.RegistrationState.GetAnyValueTrueJournal() :  !outCircuit.RegistratratorEvent.RegistrationState.GetRegistration()))
                    {
                        parametrNumber ++;
                        addressForCount++;
                        continue;
                    }
                    
                    // Indication blocks put the resource note on every row. Other blocks show
                    // Name(LzgName) only on their first written row; later rows get an empty note.
                    string desription = string.Empty;
                    if (outBlock.BlockType == LzgBlockType2.Module_Indication)
                        desription = Resources.ProtocolData103_104Field_ind;
                    else if(count == inputSignalNumber)
                        desription = $"{outBlock.Name}({outBlock.LzgName})";

                    row = CreateRow(xmlDocument, AttributeExcel.None, null);
                    if (outBlock.BlockType != LzgBlockType2.Module_Indication && (CzgVersion4503 || needForeach > 0) && count != inputSignalNumber)
                    {
                        cells = new[]{
						                              //1
														CreateCell(xmlDocument,parametrNumber.ToString(),AttributeExcel.StyleID,"s121"),
                                                      //2
                                                      CreateCell(xmlDocument,circuit.Name,AttributeExcel.StyleID,"s121"),
                                                      //2-1
                                                      CreateCell(xmlDocument,addressForCount.ToString(),AttributeExcel.StyleID,"s121"),
                                                  };
                    }
                    else
                        cells = new[]{
													//1
													CreateCell(xmlDocument,parametrNumber.ToString(),AttributeExcel.StyleID,"s121"),
													//2
													CreateCell(xmlDocument,circuit.Name,AttributeExcel.StyleID,"s121"),
													//2-1
													CreateCell(xmlDocument,addressForCount.ToString(),AttributeExcel.StyleID,"s121"),
													//3-1
													CreateCell(xmlDocument,desription,AttributeExcel.StyleID,"s123")
												};
                    foreach (XmlElement cType in cells)
                        row.AppendChild(cType);

                    table.AppendChild(row);

                    _countRowDiscrete++;
                    inputSignalNumber++;
                    parametrNumber ++;
                    addressForCount++;
                }

				// Merging applies to exactly the blocks whose later rows were written with three
				// cells. Indication blocks keep a separate note in every row.
				if (outBlock.BlockType != LzgBlockType2.Module_Indication && (CzgVersion4503 || needForeach > 0))
				{
					// The block's rows are the table's last inputSignalNumber - count children, so
					// its first row sits at ChildNodes.Count minus that number. Its fourth cell
					// always exists because the first row uses the four-cell branch. Example:
					// three rows move inputSignalNumber from 10 to 13, so MergeDown is 2. With no
					// rows written, the index equals Count, the indexer returns null and nothing
					// is set.
					XmlAttributeCollection attributes = table.ChildNodes[table.ChildNodes.Count - inputSignalNumber + count]?.ChildNodes[3]?.Attributes;
					if (attributes != null)
					{
						XmlAttribute attr = xmlDocument.CreateAttribute(PrefixNamespace.ss.ToString(), AttributeDictionary[AttributeExcel.MergeDown],
							NamespaceXmlnsDictionary[PrefixNamespace.ss]);
						attr.Value = (inputSignalNumber - count - 1).ToString();//кол-во строк сзади
						attributes.SetNamedItem(attr);
					}
				}
            }
        }

        /// <summary>
        /// Rejects a null or empty path by throwing NullReferenceException with "fileName" as its
        /// message. It must be called before GenerateXmlReport, which writes to this path.
        /// </summary>
        public void SetFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) throw new NullReferenceException("fileName");
            _fileName = fileName;
        }

        /// <summary>
        /// Each Load method appends one table to its sheet. Right after it, the second attribute of
        /// that sheet's first child is set to 6 plus the sheet's counter, reached through fixed
        /// child indexes that depend on the order in which nodes are appended here.
        /// </summary>
        protected override void GenerateXmlReport(CzgConfig2 czgConfig)
        {
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            // Stored before any sheet is built, because every property and Load method reads
            // _config.
            _config = czgConfig;
            //Create document.
            var xmlDocument = new XmlDocument();
            // The declaration becomes document child 0, which is why the workbook is addressed as
            // ChildNodes[1] below.
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));

            SetXmlNamespace(xmlDocument.NameTable);

            //Create Workbook
            XmlElement worksheet1 = CreateWorkbook(xmlDocument);
            //Style
            worksheet1.InnerXml = WorkbookStyle;
            // The InnerXml assignment above replaces any children the workbook had with the Styles
            // block. Styles is therefore workbook child 0 and the four sheets follow at 1 to 4.
            // The ss and x prefixes in the style text must resolve against namespaces in scope on
            // the workbook element, and every StyleID used by cells must exist in that block.
            xmlDocument.AppendChild(worksheet1);

            //создаем лист с бинарными сигналами
            XmlElement binarySheet = CreateWorksheet(xmlDocument, Resources.ProtocolData103_104SheetName_BinarySignals);
            worksheet1.AppendChild(binarySheet);
            LoadBinarySignals(xmlDocument, binarySheet);
            // Path: document child 1 (workbook), its child 1 (the discrete sheet), that sheet's
            // child 0 (the table LoadBinarySignals appended). Index 1 relies on the attribute
            // order CreateTable produces. With 12 signal rows the counter is 13 and 19 is written.
            XmlAttributeCollection attrCol = xmlDocument.ChildNodes[1].ChildNodes[1].ChildNodes[0].Attributes;
            if (attrCol != null) attrCol[1].Value = (6 + _countRowDiscrete).ToString();

            //создаем лист с аналоговыми сигналами 
            XmlElement analogSheet = CreateWorksheet(xmlDocument, Resources.ProtocolData103_104SheetName_AnalogMeasurements);
            worksheet1.AppendChild(analogSheet);
            LoadAnalogSignals(xmlDocument, analogSheet);
            // Same patch for the analog sheet at workbook child 2. Its counter includes heading
            // and spacer rows, while the discrete counter does not.
            attrCol = xmlDocument.ChildNodes[1].ChildNodes[2].ChildNodes[0].Attributes;
            if (attrCol != null) attrCol[1].Value = (6 + _countRowAnalog).ToString();

            //создаем лист с командами
            XmlElement sheetWithCommands = CreateWorksheet(xmlDocument, Resources.ProtocolData103_104SheetName_Commands);
            worksheet1.AppendChild(sheetWithCommands);
			LoadCommands(xmlDocument, sheetWithCommands);
			// Commands sheet at workbook child 3. Only switch rows were counted, so two switches
			// give 6 + 3 = 9.
			attrCol = xmlDocument.ChildNodes[1].ChildNodes[3].ChildNodes[0].Attributes;
			if (attrCol != null) attrCol[1].Value = (6 + _countRowCommands).ToString();

			//создаем лист с аналоговыми канадлами
			XmlElement sheetWithAnalog = CreateWorksheet(xmlDocument, Resources.protocol104_analogChannels);
			worksheet1.AppendChild(sheetWithAnalog);
			LoadAnalogChannels(xmlDocument, sheetWithAnalog);
			// Analog-channels sheet at workbook child 4. Only its data rows were counted.
			attrCol = xmlDocument.ChildNodes[1].ChildNodes[4].ChildNodes[0].Attributes;
			if (attrCol != null) attrCol[1].Value = (6 + _countRowAnalogChannels).ToString();

			// Same version window and query as in LoadAnalogChannels, so the list matches what
			// that sheet displayed.
			if (_config.VerCore >= "7.1.0.9" && _config.VerCore != "8.0.0.0")
				ImosList = _config.ChainList.Where(chain => chain.Oscillography).Select(ch => ch.FullName)
					.Concat(_config.CalculatedMeasuringList.Where(calc => calc.Oscillography).Select(clc => clc.Name)).ToList();

			// With no oscillography names, a WorksheetOptions element whose Visible is SheetHidden
			// is appended to the channels sheet so it opens hidden. The sheet and its count patch
			// are still written.
			if (ImosList == null || ImosList.IsEmpty())
			{
				XmlElement excelWorksheetOption = xmlDocument.CreateElement("WorksheetOptions");
				excelWorksheetOption.SetAttribute("xmlns", "urn:schemas-microsoft-com:office:excel");

				XmlElement visible = xmlDocument.CreateElement("Visible");
				visible.InnerText = "SheetHidden";
				excelWorksheetOption.AppendChild(visible);

				sheetWithAnalog.AppendChild(excelWorksheetOption);
			}

			//сохраняем отчет в файл				
			using (StringWriter stringWriter = new StringWriter())
			{
				// Saved to a StringWriter first so the text can be post-processed before it
				// reaches the file.
				xmlDocument.Save(stringWriter);
				// The serializer escapes the ampersand of character references placed in cell
				// text, so "&#13;&#10;" becomes "&amp;#13;&amp;#10;". These replacements restore
				// the pair first, then lone line-feed and carriage-return references.
				var text = stringWriter.ToString().Replace("&amp;#13;&amp;#10;", "&#13;&#10;").Replace("&amp;#10;", "&#10;").Replace("&amp;#13;", "&#13;");
				// File.WriteAllText creates or overwrites the file. A null _fileName, left when
				// SetFileName was never called, makes it throw here after all sheets have been
				// built.
				File.WriteAllText(_fileName, text);
			}
			
            // A modal message box reports the written path, so this method returns only after the
            // user closes it.
            MessageBox.Show(string.Format(Resources.FileIs, _fileName), Resources.FileReady, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion
    }
}
