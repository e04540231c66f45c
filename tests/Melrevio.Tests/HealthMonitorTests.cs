using HealthMonitor.View;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 034 HealthMonitor: the mail of downloaded oscillograms (what builds of it without 012's terminal model).
    /// </summary>
    public class HealthMonitorTests
    {
        [Fact]
        public void MailSubjectTagsAreReplaced()
        {
            string subject = OscMailSettings.ReplaceTag("<Object>/<Device>: <Osc> <Date> <Time> <Object>",
                "PS-110", "Bay 2", "T200", "2026-12-13", "10:15", "osc_0001.cfg");
            Assert.Equal("PS-110/T200: osc_0001.cfg 2026-12-13 10:15 PS-110", subject);
        }

        [Fact]
        public void MailRecipientsAndServerAreChecked()
        {
            Assert.True(OscMailSettings.ValidateEmailTo(" a@b.ru, c@d.org ,", out var err));
            Assert.Equal(string.Empty, err);
            Assert.True(OscMailSettings.ValidateServerAddress("smtp.mail.local", out _));
            Assert.True(OscMailSettings.ValidateServerAddress("127.0.0.1", out _));
            Assert.False(OscMailSettings.IsValidEmail("no-at-sign"));
            Assert.True(OscMailSettings.ValidatePort("587", out _));
        }
    }
}
