/*
 * Drives KeyTextButton fields through their on-screen keypads and checks the value, text and
 * events that result for numeric, option and IP fields. It then evaluates MATHEDITOR equations
 * over analog sources registered in TSourceManager. UiDriver opens a field's keypad with a click
 * and runs the given steps against the open form in order, and Press turns key captions into such
 * a step. The constructor resets the shared keypads before each test so that their captions are
 * English.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalroVik;

namespace Tests
{
    public class KeyTextButtonTests
    {
        /// <summary>
        /// After English is set, clearing KeyNumeric.K and Keyboard.K makes the next click build
        /// new keypads, whose captions then match the strings the tests press.
        /// </summary>
        public KeyTextButtonTests()
        {
            // The keypads are made once, in the language set at that time.
            TUtils.UtilsLang = TLanguage.langEnglish;
            KeyNumeric.K = null;
            Keyboard.K = null;
        }

        /// <summary>
        /// The click opens the field's keypad; each step then receives the open form, in the given
        /// order.
        /// </summary>
        static void ClickAndDrive(KeyTextButton field, params Action<Form>[] steps)
        {
            UiDriver.Drive(() => UiDriver.Click(field), steps);
        }

        static Action<Form> Press(params string[] keys)
        {
            return UiDriver.Press(keys);
        }

        [Fact]
        public void NumberOutsideLimitsIsRefusedAndDecimalsAreKept()
        {
            // MinValue 0 and MaxValue 100 put 150 out of range, and DP = 1 allows one decimal.
            KeyTextButton field = new KeyTextButton { KType = KeyTextButton.TKeyType.KeyNumeric, MinValue = 0, MaxValue = 100, DP = 1, MaxLen = 6 };
            field.NumValue = 5;
            // The decimal key is pressed with the current culture's separator, the same culture
            // that ToString uses for the expected text.
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool stayedOpen = false;
            int handled = 0;
            field.TextChanged += (s, e) => handled++;
            field.MouseDown += (s, e) => handled++;
            field.MouseUp += (s, e) => handled++;
            // Calling the protected Control.OnMouseDown and OnMouseUp through reflection raises
            // MouseDown and MouseUp once each, which makes two of the counted events.
            foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(press, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(field, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            // The first entry, 150, is refused, and the keypad must still be visible for the next
            // step. The second entry types 12.34, which must end as 12.3 with DP = 1.
            ClickAndDrive(field,
                Press("CLEAR", "1", "5", "0", "OK"),
                form => stayedOpen = form.Visible,
                Press("CLEAR", "1", "2", sep, "3", "4", "OK"));
            Assert.True(stayedOpen);
            Assert.Equal(12.3, field.NumValue, 6);
            Assert.Equal((12.3).ToString("0.0"), field.Text);
            // Two of the three calls come from the reflected mouse calls, so only one further
            // MouseDown, MouseUp or TextChanged is allowed over both keypad sessions.
            Assert.Equal(3, handled);
        }

        [Fact]
        public void OptionIndexSelectsTheShownText()
        {
            KeyTextButton field = new KeyTextButton { KType = KeyTextButton.TKeyType.KeyOptions, Options = new List<string> { "OFF", "ON" } };
            // The two-item Options list has no entry at index 5, so Text stays empty.
            field.Value = 5;
            Assert.Equal("", field.Text);
            bool raised = false;
            field.SelectionEvent += (s, e) => raised = true;
            // Pressing the ON option sets Value to its index, 1, and raises SelectionEvent.
            ClickAndDrive(field, Press("ON"));
            Assert.Equal(1, field.Value);
            Assert.Equal("ON", field.Text);
            Assert.True(raised);
        }

        [Fact]
        public void IpAddressKeepsOnlyPartsFrom0To255()
        {
            // The last part, 300, exceeds 255, and confirming with OK stores it as 0.
            KeyTextButton field = new KeyTextButton { KType = KeyTextButton.TKeyType.KeyIP, IP = "192.168.1.300" };
            ClickAndDrive(field, Press("OK"));
            Assert.Equal("192.168.1.0", field.IP);

            // The last KeyTextButton on the keypad form is set directly, and OK writes 20 into the
            // fourth part.
            ClickAndDrive(field, form => form.Controls.OfType<KeyTextButton>().Last().NumValue = 20, Press("OK"));
            Assert.Equal("192.168.1.20", field.Text);

            // CANCEL discards the 99 and leaves the earlier address.
            ClickAndDrive(field, form => form.Controls.OfType<KeyTextButton>().Last().NumValue = 99, Press("CANCEL"));
            Assert.Equal("192.168.1.20", field.IP);
        }

        [Fact]
        public void EquationsOfMathChannelsAreEvaluated()
        {
            // One source group is created, and analog slot 0 is filled with both named sources,
            // with CC set to 2 alongside them.
            TSourceManager.CreateSourceGroups(1);
            TAnalogSource a = new TAnalogSource { Name = "AIN_S1C1", PV = 10 };
            TAnalogSource b = new TAnalogSource { Name = "TANK 1", PV = 90 };
            TSourceManager.SourceGroups[(int)TSourceType.srcAIN, 0] = new TSourceGroup("AIN") { Sources = new TSource[] { a, b }, CC = 2 };
            List<double> values = new List<double>();
            bool ok = false;

            // A name that contains a space must be written in brackets. (10 + 90) / 2 gives 50,
            // and values collects the sources' PVs in the order they appear.
            Assert.Equal(50, MATHEDITOR.ParseResult("(AIN_S1C1 + [TANK 1]) / 2", ref values, ref ok));
            Assert.True(ok);
            Assert.Equal(new List<double> { 10, 90 }, values);
            // 90 > 80 is true and 10 >= 20 is false, so its negation is true and the conjunction
            // gives 1.
            Assert.Equal(1, MATHEDITOR.ParseResult("[TANK 1] > 80 & !(AIN_S1C1 >= 20)", ref values, ref ok));
            // 2 - 8 = -6 shows that ^ binds tighter than subtraction.
            Assert.Equal(-6, MATHEDITOR.ParseResult("2 - 2 ^ 3", ref values, ref ok));

            // Each of these must give 0 with ok false: a trailing operator, an unknown name, an
            // unknown name inside the divisor, division by zero and an unclosed parenthesis. ok is
            // set true before each one, so the parser itself must clear it.
            foreach (string bad in new[] { "AIN_S1C1 +", "NOSUCH * 2", "AIN_S1C1 / (TANK_2 - 1)", "AIN_S1C1 / 0", "(1 + 2" })
            {
                ok = true;
                Assert.Equal(0, MATHEDITOR.ParseResult(bad, ref values, ref ok));
                Assert.False(ok, bad);
            }
        }
    }
}
