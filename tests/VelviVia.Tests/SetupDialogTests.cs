/*
 * Tests that drive the plug-in's advanced setup dialog through the same call the host makes,
 * scripting it with a timer that runs queued steps against the open dialog and dismisses any
 * message box while recording its text. Each test then checks the dialog's result, the recorded
 * messages, and what the settings store holds after a reload. The settings are reset both before
 * and after every test, so each one starts from the defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MapShots.COM.FODM;
using Xunit;

namespace VelviVia.Tests
{
    public class SetupDialogTests : IDisposable
    {
        // The plug-in's settings class is internal: reached by reflection, reset before and after each
        // test, so that no test here or elsewhere sees another's settings.
        private static readonly Type SettingsType = typeof(Reader).Assembly.GetType("VelviVia.Properties.Settings");
        /// <summary>
        /// Shared by every test in the class, since it is the settings class's single Default
        /// instance.
        /// </summary>
        private static readonly object Settings = SettingsType.GetProperty("Default").GetValue(null);
        /// <summary>
        /// Message box texts in the order they appeared; xUnit builds a new instance per test, so
        /// each test sees only its own.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public SetupDialogTests()
        {
            // Resetting here as well as in Dispose clears values left saved by an earlier run or
            // another test class before this test reads anything.
            Dispose();
        }

        public void Dispose()
        {
            SettingsType.GetMethod("Reset").Invoke(Settings, null);
        }

        // What the store holds after the dialog closed.
        private static object Stored(string name)
        {
            // Reload rereads the persisted values and drops the in-memory ones, so the test sees
            // only what the dialog actually saved.
            SettingsType.GetMethod("Reload").Invoke(Settings, null);
            return SettingsType.GetProperty(name).GetValue(Settings);
        }

        private static T Find<T>(Form dialog, string name) where T : Control
        {
            // Searches nested containers too; Single throws if the name matches no control or
            // several.
            return (T)dialog.Controls.Find(name, true).Single();
        }

        // Opens the dialog as the host does; a timer on this thread posts each step to the open dialog
        // (posted, since Mono runs no tick while one is in a message box) and answers each message box
        // (a Form under Mono) with its first button (OK, Yes), keeping its text.
        private bool ShowAdvanced(params Action<Form>[] steps)
        {
            IfoFODD reader = new FODDDescriptions().InstantiateFODD("Reader");
            var queue = new Queue<Action<Form>>(steps);
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // Any open form that is not the setup dialog is taken as a message box and
                    // answered first, so a queued step never runs while a box is waiting.
                    List<Form> open = Application.OpenForms.Cast<Form>().ToList();
                    Form box = open.FirstOrDefault(f => !(f is AdvancedSetupForm));
                    if (box != null)
                    {
                        // Reads the box's non-public instance field msgbox_text; this throws if
                        // the box's type has no such field.
                        messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Controls.OfType<Button>().First().PerformClick();
                    }
                    else if (open.Count > 0 && queue.Count > 0)
                        open[0].BeginInvoke(queue.Dequeue(), open[0]);
                };
                timer.Start();
                // Blocks in the dialog's modal loop while the timer keeps ticking, and returns
                // once the dialog closes.
                bool result = reader.ShowAdvanced();
                // A dialog that closed before every step ran leaves steps in the queue and fails
                // here.
                Assert.Empty(queue);
                return result;
            }
        }

        private static void Click(Form dialog, string button)
        {
            Find<Button>(dialog, button).PerformClick();
        }

        [Fact]
        public void OkSavesTheAreaInSquareMetresWithItsUnitAndTheFlags()
        {
            Assert.True(ShowAdvanced(dialog =>
            {
                Assert.Equal("0.1", Find<TextBox>(dialog, "tboxAreaFilter").Text);
                Find<CheckBox>(dialog, "chkDebug").Checked = false;
                Find<CheckBox>(dialog, "chkAdvancedPlanting").Checked = false;
                Find<CheckBox>(dialog, "chkSkipSync").Checked = true;
                Find<ComboBox>(dialog, "cbAreaFilterUnits").SelectedIndex = 2;
                Find<TextBox>(dialog, "tboxAreaFilter").Text = "2";
                Click(dialog, "btnOK");
            }));
            // The first message must be the skip-sync warning; the second is counted but its text
            // is not checked.
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("Warning: Skipping synchronization", messages[0]);
            // 2 ac at the dialog's 0.000247105163015276 ac per m².
            Assert.Equal(8093.72, (double)Stored("AreaFilter"), 6);
            // The stored unit equals the selected combo index, 2.
            Assert.Equal(2L, Stored("AreaFilterDisplayUnits"));
            Assert.Equal(new object[] { false, false, true }, new[] { Stored("LogDebug"), Stored("ImportAdvancedPlanting"), Stored("NoSynchronize") });
        }

        [Fact]
        public void OkWithTheStoredAreaAsksForNoReload()
        {
            Assert.True(ShowAdvanced(dialog => Click(dialog, "btnOK")));
            // An OK with nothing changed raises no message box at all.
            Assert.Empty(messages);
        }

        [Fact]
        public void CancelSavesNothing()
        {
            Assert.False(ShowAdvanced(dialog =>
            {
                Find<CheckBox>(dialog, "chkDebug").Checked = false;
                Find<TextBox>(dialog, "tboxAreaFilter").Text = "0.5";
                Click(dialog, "btnCancel");
            }));
            Assert.Empty(messages);
            Assert.Equal(1000.0, Stored("AreaFilter"));
            Assert.Equal(true, Stored("LogDebug"));
        }

        [Fact]
        public void ABlankOrNonNumericAreaIsRefusedAndNothingSaved()
        {
            Assert.False(ShowAdvanced(
                dialog => { Find<TextBox>(dialog, "tboxAreaFilter").Text = ""; Click(dialog, "btnOK"); },
                dialog => { Find<TextBox>(dialog, "tboxAreaFilter").Text = "abc"; Click(dialog, "btnOK"); },
                dialog => Click(dialog, "btnCancel")));
            // Each refused OK shows the same message and leaves the dialog open for the next step;
            // the final Cancel makes the result false, so the stored area keeps its default.
            Assert.Equal(new[] { "Enter a valid value for the minimum job area.", "Enter a valid value for the minimum job area." }, messages);
            Assert.Equal(1000.0, Stored("AreaFilter"));
        }
    }
}
