/*
 * Tests the splash-screen start-up and the progress dialog. TestMainForm raises one progress
 * message during InitializeForm and reads the splash form's control texts to confirm that the
 * message appears there. When the form is first shown, it closes itself, so
 * RunSplashScreenApplication returns. The progress dialog test shows that the dialog returns OK
 * only when its worker calls Ready, and Cancel otherwise.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixdalin.Omneo.Gui;
using Xunit;

public class GuiTests
{
    private class TestMainForm : SplashScreenBaseMainForm
    {
        public string SplashText;
        public bool WasShown;

        public override event EventHandler<ProgressMessageEventArgs> ProgressMessageEvent;

        public override bool InitializeForm()
        {
            // The event is raised without a null check. The test therefore depends on the splash
            // screen subscribing before it calls InitializeForm.
            ProgressMessageEvent(this, new ProgressMessageEventArgs("[1/1] Initializing"));
            Form splash = SplashScreen.SplashForm;
            // Invoke runs the read on the thread that owns the splash form. The texts of all its
            // controls are joined with "|" so one Contains check can find the message.
            SplashText = (string)splash.Invoke(new Func<string>(() => string.Join("|", splash.Controls.Cast<Control>().Select(c => c.Text))));
            // BeginInvoke defers the Close until the Shown handler has returned.
            this.Shown += (s, e) => { WasShown = true; this.BeginInvoke(new MethodInvoker(this.Close)); };
            return true;
        }
    }

    [Fact]
    public void SplashScreenRunsMainFormToItsEnd()
    {
        using (TestMainForm form = new TestMainForm())
        {
            SplashScreen.RunSplashScreenApplication("Test Tool", Assembly.GetExecutingAssembly(), form, 200, new string[0]);

            Assert.Contains("[1/1] Initializing", form.SplashText);
            Assert.True(form.WasShown);
            // Once the run ends, the splash form reference has been cleared.
            Assert.Null(SplashScreen.SplashForm);
        }
    }

    [Fact]
    public void ProgressFormClosesWithOkOnlyAfterReady()
    {
        // The first worker passes its argument 42 back through ReturnValue and calls
        // Ready("done"), whose text later appears as ErrorText. The second worker only calls
        // SetAction and never Ready.
        using (ProgressForm ready = new ProgressForm("t", "x", false, (p, o) => { p.ReturnValue = o[0]; p.Ready("done"); }, new object[] { 42 }))
        using (ProgressForm notReady = new ProgressForm("t", "x", true, (p, o) => p.SetAction("failed"), null))
        {
            Assert.Equal(DialogResult.OK, ready.ShowDialog());
            Assert.Equal(42, ready.ReturnValue);
            Assert.Equal("done", ready.ErrorText);
            Assert.Equal(DialogResult.Cancel, notReady.ShowDialog());
        }
    }
}
