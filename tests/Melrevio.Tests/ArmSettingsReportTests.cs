/*
 * Exercises three settings-report generators end to end: each test builds a config, subscribes to
 * Completed where needed, calls GenerateReport once and then checks either the written file or the
 * reported error. The full report is opened as a .docx through the Open XML SDK and the summary is
 * read as plain text. A null config checks that a failure arrives as an event argument rather than
 * as an exception.
 */
using System;
using System.ComponentModel;
using System.IO;
using Melrevio.CzgServices.Reports;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>011 MainForm_Syctem's settings report: the generators it runs write the file named and raise Completed.</summary>
    public class ArmSettingsReportTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID-named folder per instance; xUnit builds a new instance for each test, so
        /// the constructor and Dispose bracket every test with its own empty folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ArmSettingsReportTests_" + Guid.NewGuid().ToString("N"));

        public ArmSettingsReportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FullReportWritesTheNamedDocxWithTheClientAndServerVersion()
        {
            var config = ReportsTests.CreateConfig();
            config.Client.Name = "Bay 7";
            var path = Path.Combine(dir, "Отчет по уставкам - Bay 7.docx");
            var generator = new CzgConfigFullReportGenerator(config, "7.1.2", path, false);
            AsyncCompletedEventArgs completed = null;
            generator.Completed += (_, e) => completed = e;

            // Completed is already set when this call returns, so generation here runs to the end
            // before GenerateReport comes back.
            generator.GenerateReport(path, ConfigReportTypes.Full);

            Assert.NotNull(completed);
            Assert.Null(completed.Error);
            Assert.Equal(path, generator.FileName);
            using (var doc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(path, false))
            {
                var text = doc.MainDocumentPart.Document.Body.InnerText;
                Assert.Contains("Bay 7", text);
                Assert.Contains("7.1.2", text);
            }
        }

        [Fact]
        public void AdvancedReportToATxtNameWritesText()
        {
            var config = ReportsTests.CreateConfig();
            config.Client.DeliveryName = "Substation North";
            var path = Path.Combine(dir, "settings.txt");
            var generator = new CzgConfigAdvancedReportGenerator(config);

            generator.GenerateReport(path, ConfigReportTypes.Summary);

            // The .txt name selects plain text; lines are read in the system default encoding, and
            // one of them must end with the delivery name after a colon.
            Assert.Contains(File.ReadAllLines(path, System.Text.Encoding.Default), l => l.EndsWith(": Substation North"));
        }

        [Fact]
        public void AFailedReportRaisesCompletedWithTheErrorInsteadOfThrowing()
        {
            var generator = new CzgConfigUstavkaReportGenerator(null);
            AsyncCompletedEventArgs completed = null;
            generator.Completed += (_, e) => completed = e;

            generator.GenerateReport(Path.Combine(dir, "old.txt"), ConfigReportTypes.Full);

            Assert.IsType<ArgumentNullException>(completed.Error);
        }
    }
}
