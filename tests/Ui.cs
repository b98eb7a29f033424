using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SM_GPS_Konverter.Tests
{
    /// <summary>
    /// Runs test code on its own STA thread, as the program's UI thread, and pumps its messages.
    /// </summary>
    static class Ui
    {
        public static void Run(Action test, string culture = "de-DE")
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { test(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.CurrentCulture = new CultureInfo(culture);
            thread.Start();
            Assert.True(thread.Join(60000), "UI thread hangs");
            if (failure != null)
            {
                throw new Exception("on the UI thread", failure);
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds, at most five seconds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }
    }
}
