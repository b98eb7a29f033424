/*
 * Runs the real entry point and ends it from an Application.Idle handler that records the tab
 * titles and clicks Beenden.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SM_GPS_Konverter.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartShowsMainWindowAndExitButtonEndsIt()
        {
            string[] tabs = null;
            Ui.Run(() =>
            {
                EventHandler clickExit = null;
                clickExit = (sender, e) =>
                {
                    // Unsubscribing first keeps the handler from firing again on later idle events
                    // while the form closes.
                    Application.Idle -= clickExit;
                    Form1 shown = (Form1)Application.OpenForms[0];
                    tabs = shown.tabControl.TabPages.Cast<TabPage>().Select(tab => tab.Text).ToArray();
                    shown.btnBeenden.PerformClick();
                };
                Application.Idle += clickExit;

                typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
            });

            Assert.Equal(new[] { "Konverter", "COM" }, tabs);
        }
    }
}
