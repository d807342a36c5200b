/*
 * Checks two behaviours shared by the base panel and several derived controls: a border painted in
 * BorderColor on the outer edge pixels, and EnabledBackColor swapped in while a control is
 * disabled. The border test reads real screen pixels through Ui.ScreenArgb, so the form must be
 * shown and its messages pumped before reading. The colour tests toggle Enabled and compare
 * BackColor after each step.
 */
namespace RenveVel.Tests
{
    using System.Drawing;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>輪郭と無効時背景色のテスト。</summary>
    public class RenveVelTests
    {
        /// <summary>四つのコントロールが外周に輪郭色を描き、新しい色を再描画で示すことを確認します。</summary>
        [Fact]
        public void BorderIsDrawnOnTheOuterEdgeInBorderColor()
        {
            RenveVel panel = new RenveVel { Bounds = new Rectangle(10, 10, 100, 30), BorderColor = Color.Red };
            TorvoDexTextBox textBox = new TorvoDexTextBox { Bounds = new Rectangle(120, 10, 100, 20), BorderColor = Color.Red };
            TorvoDexComboBox comboBox = new TorvoDexComboBox { Bounds = new Rectangle(230, 10, 100, 20), BorderColor = Color.Red };
            TorvoDexDataGridView grid = new TorvoDexDataGridView { Bounds = new Rectangle(10, 60, 200, 100), BorderColor = Color.Red };
            Control[] controls = { panel, textBox, comboBox, grid };

            using (TorvoDexForm form = Ui.Show(controls))
            {
                this.AssertBorder(controls, Color.Red);

                panel.BorderColor = textBox.BorderColor = comboBox.BorderColor = grid.BorderColor = Color.Blue;
                foreach (Control control in controls)
                {
                    // Changing BorderColor is not relied on to repaint. Invalidate queues a paint,
                    // and Ui.Pump on the next step lets it run before the pixels are read.
                    control.Invalidate();
                }

                Ui.Pump();
                this.AssertBorder(controls, Color.Blue);
            }
        }

        /// <summary>無効時背景色が無効の間だけ示され、有効の間に設定した色に戻ることを確認します。</summary>
        [Fact]
        public void EnabledBackColorShowsWhileDisabled()
        {
            // EnabledBackColor is set before disabling. The third test shows that setting it only
            // after disabling leaves White in place.
            RenveVel panel = new RenveVel { BackColor = Color.White, EnabledBackColor = Color.Gray };
            TorvoDexTextBox textBox = new TorvoDexTextBox { BackColor = Color.White, EnabledBackColor = Color.Gray };

            using (TorvoDexForm form = Ui.Show(panel, textBox))
            {
                form.BackColor = Color.White;
                form.EnabledBackColor = Color.Gray;
                // The form gets the same two colours after being shown, so all three controls go
                // through the same sequence.
                foreach (Control control in new Control[] { panel, textBox, form })
                {
                    control.Enabled = false;
                    Assert.Equal(Color.Gray, control.BackColor);
                    control.Enabled = true;
                    Assert.Equal(Color.White, control.BackColor);
                    // A BackColor changed while enabled must replace the saved normal colour, so
                    // the next disable/enable cycle ends on Yellow, not White.
                    control.BackColor = Color.Yellow;
                    control.Enabled = false;
                    control.Enabled = true;
                    Assert.Equal(Color.Yellow, control.BackColor);
                }
            }
        }

        /// <summary>無効時背景色がない場合と、無効にした後で設定した場合に通常色が保たれることを確認します。</summary>
        [Fact]
        public void BackColorStaysWithoutADisabledColourSavedOrSet()
        {
            RenveVel panel = new RenveVel { BackColor = Color.White };
            TorvoDexTextBox textBox = new TorvoDexTextBox { BackColor = Color.White };

            using (TorvoDexForm form = Ui.Show(panel, textBox))
            {
                // With no EnabledBackColor set yet, disabling keeps White.
                panel.Enabled = textBox.Enabled = false;
                Assert.Equal(Color.White, panel.BackColor);
                Assert.Equal(Color.White, textBox.BackColor);

                // Set while already disabled, the colour is expected to change nothing now, and
                // re-enabling still gives White.
                panel.EnabledBackColor = textBox.EnabledBackColor = Color.Gray;
                panel.Enabled = textBox.Enabled = true;
                Assert.Equal(Color.White, panel.BackColor);
                Assert.Equal(Color.White, textBox.BackColor);
            }
        }

        /// <summary>各コントロールの外周の左上と右下が指定色であることを確認します。</summary>
        /// <param name="controls">コントロール。</param>
        /// <param name="color">輪郭色。</param>
        private void AssertBorder(Control[] controls, Color color)
        {
            foreach (Control control in controls)
            {
                // Location is in the parent's client coordinates, so it is converted to screen
                // coordinates for the pixel read.
                Point topLeft = control.Parent.PointToScreen(control.Location);
                Assert.Equal(color.ToArgb(), Ui.ScreenArgb(topLeft));
                // Size minus one gives the last pixel. For the 100x30 panel whose top-left is at
                // screen point p, the bottom-right pixel is p + (99, 29).
                Assert.Equal(color.ToArgb(), Ui.ScreenArgb(topLeft + control.Size - new Size(1, 1)));
            }
        }
    }
}
