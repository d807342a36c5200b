/*
 * Checks the form's confirmation on close, its nested FindControl search, and its transparency-key
 * constructor. CloseAnswering drives the modal message box with a WinForms timer. It starts the
 * timer and calls Close. While the box runs its own message loop, the timer ticks on the same
 * thread, finds the box among Application.OpenForms, and clicks the button whose text matches the
 * DialogResult name.
 */
namespace RenveVel.Tests
{
    using System.Drawing;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>TorvoDexFormのテスト。</summary>
    public class TorvoDexFormTests
    {
        /// <summary>閉じる際の確認で、ClosingResultTypeのボタンを押すとフォームが残ることを確認します。</summary>
        [Fact]
        public void ClosingMessageKeepsTheFormOpenOnItsButton()
        {
            using (TorvoDexForm form = Ui.Show())
            {
                form.ShowClosingMessage = true;
                form.ClosingType = ClosingType.Question;
                form.ClosingResultType = ClosingResultType.No;
                form.ClosingTitle = "Title";
                form.ClosingMessage = "Close?";

                // Pressing No, the ClosingResultType button, keeps the form visible. Pressing Yes
                // afterwards lets the close go ahead and hides the form.
                Assert.Equal("Title", this.CloseAnswering(form, DialogResult.No));
                Assert.True(form.Visible);
                Assert.Equal("Title", this.CloseAnswering(form, DialogResult.Yes));
                Assert.False(form.Visible);
            }
        }

        /// <summary>ClosingTypeとClosingResultTypeの各組み合わせと、確認なしで閉じることを確認します。</summary>
        [Fact]
        public void ClosingResultTypeDecidesWhichButtonKeepsTheForm()
        {
            // Each case gives the box type, the ClosingResultType, the button pressed, and whether
            // the form must stay visible. With ClosingResultType.None, the pressed button keeps
            // the form open for both box types. With Yes as the result type, pressing No (Warning)
            // or OK (None) lets the form close.
            var cases = new[]
            {
                new { Type = ClosingType.Warning, Result = ClosingResultType.None, Button = DialogResult.Yes, Open = true },
                new { Type = ClosingType.Warning, Result = ClosingResultType.Yes, Button = DialogResult.Yes, Open = true },
                new { Type = ClosingType.Warning, Result = ClosingResultType.Yes, Button = DialogResult.No, Open = false },
                new { Type = ClosingType.None, Result = ClosingResultType.None, Button = DialogResult.OK, Open = true },
                new { Type = ClosingType.None, Result = ClosingResultType.Yes, Button = DialogResult.OK, Open = false },
            };

            foreach (var c in cases)
            {
                using (TorvoDexForm form = Ui.Show())
                {
                    form.ShowClosingMessage = true;
                    form.ClosingType = c.Type;
                    form.ClosingResultType = c.Result;
                    Assert.NotNull(this.CloseAnswering(form, c.Button));
                    Assert.Equal(c.Open, form.Visible);
                    // Turned off before the using block ends, so no further confirmation is asked
                    // for this form.
                    form.ShowClosingMessage = false;
                }
            }

            using (TorvoDexForm form = Ui.Show())
            {
                // Without ShowClosingMessage no box appears, so no title is captured and the form
                // closes.
                Assert.Null(this.CloseAnswering(form, DialogResult.Yes));
                Assert.False(form.Visible);
            }
        }

        /// <summary>入れ子のコントロールが名前で見つかり、ない名前ではnullが返ることを確認します。</summary>
        [Fact]
        public void FindControlSearchesNestedControls()
        {
            Panel outer = new Panel();
            Panel inner = new Panel();
            TextBox textBox = new TextBox { Name = "Target" };
            inner.Controls.Add(textBox);
            outer.Controls.Add(inner);

            using (TorvoDexForm form = Ui.Show(outer))
            {
                Assert.Same(textBox, form.FindControl("Target"));
                Assert.Null(form.FindControl("Missing"));
            }
        }

        /// <summary>色を渡したコンストラクタで透過キーが設定されることを確認します。</summary>
        [Fact]
        public void ColorConstructorSetsTheTransparencyKey()
        {
            using (TorvoDexForm keyed = new TorvoDexForm(Color.Fuchsia))
            using (TorvoDexForm plain = new TorvoDexForm(Color.Empty))
            {
                keyed.Show();
                plain.Show();
                Ui.Pump();
                Assert.True(keyed.AllowTransparency);
                Assert.Equal(Color.Fuchsia, keyed.TransparencyKey);
                Assert.False(plain.AllowTransparency);
            }
        }

        /// <summary>フォームを閉じ、表示されたメッセージボックスのボタンを押します。</summary>
        /// <param name="form">フォーム。</param>
        /// <param name="button">押すボタン。</param>
        /// <returns>メッセージボックスのタイトル。表示されなかった場合はnull。</returns>
        private string CloseAnswering(TorvoDexForm form, DialogResult button)
        {
            string title = null;
            // ticks counts sightings of open forms other than the one under test. The first 20
            // sightings search for the button. On the 21st, an unanswered box is closed so the
            // test cannot hang.
            int ticks = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // OpenForms also holds the form under test, which the box != form checks skip.
                foreach (Form box in Application.OpenForms)
                {
                    if (box != form && ++ticks > 20)
                    {
                        timer.Stop();
                        box.Close();
                        return;
                    }

                    foreach (Control control in box.Controls)
                    {
                        // Only direct children of the box are searched. The timer is stopped
                        // before the click so the answer is given once, and the box caption is
                        // kept as the title.
                        Button answer = control as Button;
                        if (box != form && answer != null && answer.Text == button.ToString())
                        {
                            timer.Stop();
                            title = box.Text;
                            answer.PerformClick();
                            return;
                        }
                    }
                }
            };

            // When a confirmation is shown, Close blocks inside the modal box until it is answered
            // or closed, so the timer must be running first. Pump afterwards lets the close
            // finish.
            timer.Start();
            form.Close();
            timer.Dispose();
            Ui.Pump();
            return title;
        }
    }
}
