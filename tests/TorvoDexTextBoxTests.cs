/*
 * Checks input and display behaviour of the text box, and of the combo box for the colour cases.
 * Select moves focus between a control and a plain TextBox so that focus enters and leaves the
 * control. Characters are fed through Ui.Send. The number test pins the thread culture to en-US
 * and restores it in finally, because the expected strings depend on its separators.
 */
namespace RenveVel.Tests
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>TorvoDexTextBoxとTorvoDexComboBoxの入力と表示のテスト。</summary>
    public class TorvoDexTextBoxTests
    {
        /// <summary>選択時の色が入力中だけ示され、Leaveでその入力前の色に戻ることを確認します。</summary>
        [Fact]
        public void SelectionColorsShowWhileFocused()
        {
            TorvoDexTextBox textBox = new TorvoDexTextBox { ForeColor = Color.Black, BackColor = Color.White, SelectionForeColor = Color.Red, SelectionBackColor = Color.Yellow };
            TorvoDexComboBox comboBox = new TorvoDexComboBox { ForeColor = Color.Black, BackColor = Color.White, SelectionForeColor = Color.Red, SelectionBackColor = Color.Yellow };
            TextBox other = new TextBox();

            using (TorvoDexForm form = Ui.Show(textBox, comboBox, other))
            {
                foreach (Control control in new Control[] { textBox, comboBox })
                {
                    control.Select();
                    Assert.Equal(Color.Red, control.ForeColor);
                    Assert.Equal(Color.Yellow, control.BackColor);
                    other.Select();
                    Assert.Equal(Color.Black, control.ForeColor);
                    Assert.Equal(Color.White, control.BackColor);
                    // A BackColor set while the control is unfocused becomes the colour restored
                    // after the next visit. Leave therefore returns to the colour from just before
                    // that entry.
                    control.BackColor = Color.Pink;
                    control.Select();
                    other.Select();
                    Assert.Equal(Color.Pink, control.BackColor);
                }
            }
        }

        /// <summary>選択時の色がない場合、入力の前後で設定した色が保たれることを確認します。</summary>
        [Fact]
        public void ColorsStayWithoutSelectionColors()
        {
            TorvoDexTextBox textBox = new TorvoDexTextBox { ForeColor = Color.Navy, BackColor = Color.LightYellow };
            TorvoDexComboBox comboBox = new TorvoDexComboBox { ForeColor = Color.Navy, BackColor = Color.LightYellow };
            TextBox other = new TextBox();

            using (TorvoDexForm form = Ui.Show(textBox, comboBox, other))
            {
                foreach (Control control in new Control[] { textBox, comboBox })
                {
                    // With no selection colours set, focusing and leaving must not replace Navy
                    // and LightYellow with defaults.
                    control.Select();
                    other.Select();
                    Assert.Equal(Color.Navy, control.ForeColor);
                    Assert.Equal(Color.LightYellow, control.BackColor);
                }
            }
        }

        /// <summary>無効キーが大文字と小文字のどちらでも入力されないことを確認します。</summary>
        [Fact]
        public void IgnoreKeyBlocksThatLetter()
        {
            TorvoDexTextBox textBox = new TorvoDexTextBox { IgnoreKey = Keys.A };

            using (TorvoDexForm form = Ui.Show(textBox))
            {
                foreach (char key in "aBA1b")
                {
                    // Of a, B, A, 1 and b, both a and A are dropped, leaving B1b.
                    Ui.Send(textBox, Ui.WM_CHAR, key);
                }

                Assert.Equal("B1b", textBox.Text);
            }
        }

        /// <summary>SelectAllTextの場合だけ、入力開始時にテキスト全体が選択されることを確認します。</summary>
        [Fact]
        public void SelectAllTextSelectsTheWholeTextOnEntry()
        {
            TorvoDexTextBox selectAll = new TorvoDexTextBox { Text = "hello", SelectAllText = true };
            TorvoDexTextBox plain = new TorvoDexTextBox { Text = "hello" };

            using (TorvoDexForm form = Ui.Show(selectAll, plain))
            {
                // The caret is placed at 2 with nothing selected before each control gains focus,
                // so any later selection comes from the control itself.
                selectAll.Select(2, 0);
                plain.Select(2, 0);
                plain.Select();
                Assert.Equal(0, plain.SelectionLength);
                selectAll.Select();
                Assert.Equal(0, selectAll.SelectionStart);
                // Selecting all of hello gives start 0 and length 5.
                Assert.Equal(5, selectAll.SelectionLength);
            }
        }

        /// <summary>日付のテキストが既定値、DateFormat、日付自身の書式で示されることを確認します。</summary>
        [Fact]
        public void SetDateFormatTextShowsTheDate()
        {
            TorvoDexTextBox textBox = new TorvoDexTextBox();
            DateTime date = new DateTime(2026, 12, 13, 8, 30, 0);

            using (TorvoDexForm form = Ui.Show(textBox))
            {
                // Null shows the second argument. A date without DateFormat shows
                // DateTime.ToString() in the current culture. Once DateFormat is set, that pattern
                // is used.
                textBox.SetDateFormatText(null, "-");
                Assert.Equal("-", textBox.Text);
                textBox.SetDateFormatText(date, "-");
                Assert.Equal(date.ToString(), textBox.Text);
                textBox.DateFormat = "yyyy/MM/dd";
                textBox.SetDateFormatText(date, "-");
                Assert.Equal(date.ToString("yyyy/MM/dd"), textBox.Text);
            }
        }

        /// <summary>数値のテキストが小数点表示タイプに従って示されることを確認します。</summary>
        [Fact]
        public void SetNumberFormatTextFollowsDecimalType()
        {
            TorvoDexTextBox textBox = new TorvoDexTextBox();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US makes the group separator a comma and the decimal point a period, matching the
            // expected strings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            try
            {
                using (TorvoDexForm form = Ui.Show(textBox))
                {
                    // The default DecimalType shows two decimals, so 1234.5 becomes 1,234.50.
                    textBox.SetNumberFormatText(1234.5m, "-");
                    Assert.Equal("1,234.50", textBox.Text);
                    textBox.DecimalType = DecimalType.HideDecimal;
                    textBox.SetNumberFormatText(1234.1m, "-");
                    // HideDecimal shows no fraction, and the test expects 1234.1 to give 1,235, so
                    // the fraction is raised to the next whole number rather than rounded to the
                    // nearest one.
                    Assert.Equal("1,235", textBox.Text);
                    textBox.SetNumberFormatText(null, "-");
                    Assert.Equal("-", textBox.Text);
                }
            }
            finally
            {
                // Restored even if an assertion fails, so later tests run in the original culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>空白だけのテキストがトリムの有無で判定されることを確認します。</summary>
        [Fact]
        public void IsTextEmptyTrimsOnlyWhenAsked()
        {
            TorvoDexTextBox textBox = new TorvoDexTextBox { Text = "   " };

            using (TorvoDexForm form = Ui.Show(textBox))
            {
                // Three spaces count as empty only when trimming is asked for. An empty string is
                // empty either way.
                Assert.True(textBox.IsTextEmpty(true));
                Assert.False(textBox.IsTextEmpty(false));
                textBox.Text = string.Empty;
                Assert.True(textBox.IsTextEmpty(false));
            }
        }
    }
}
