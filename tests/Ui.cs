/*
 * Gives the tests a shown TorvoDexForm hosting the given controls, a way to run pending window
 * messages, a direct WndProc call for simulated input, and a one-pixel screen read. Show pumps
 * messages before returning, so handles exist and the first paint has run.
 */
namespace RenveVel.Tests
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>テストでフォームを表示し、メッセージを送る補助クラス。</summary>
    internal static class Ui
    {
        /// <summary>WM_KEYDOWN値。</summary>
        public const int WM_KEYDOWN = 0x0100;

        /// <summary>WM_CHAR値。</summary>
        public const int WM_CHAR = 0x0102;

        /// <summary>コントロールを載せたフォームを表示します。</summary>
        /// <param name="controls">コントロール。</param>
        /// <returns>表示したフォーム。</returns>
        public static TorvoDexForm Show(params Control[] controls)
        {
            TorvoDexForm form = new TorvoDexForm();
            form.ClientSize = new Size(400, 300);
            form.Controls.AddRange(controls);
            form.Show();
            Pump();
            return form;
        }

        /// <summary>溜まったメッセージを処理します。</summary>
        public static void Pump()
        {
            // Ten rounds of DoEvents with 10 ms sleeps, about 100 ms in all, give queued paints
            // and posted messages time to be handled.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>コントロールのWndProcにメッセージを渡します。</summary>
        /// <param name="control">コントロール。</param>
        /// <param name="msg">メッセージ。</param>
        /// <param name="wParam">パラメータ。</param>
        public static void Send(Control control, int msg, int wParam)
        {
            Message m = Message.Create(control.Handle, msg, new IntPtr(wParam), IntPtr.Zero);
            // WndProc is protected, so it is invoked by reflection. The message skips the queue
            // and PreProcessMessage, which is why key previews need a separate
            // PreProcessControlMessage call.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { m });
        }

        /// <summary>画面上の一点の色を返します。</summary>
        /// <param name="point">画面座標。</param>
        /// <returns>ARGB値。</returns>
        public static int ScreenArgb(Point point)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // Copies the one screen pixel at point into the bitmap, so the result is
                    // whatever is visible there, including any window on top.
                    g.CopyFromScreen(point, Point.Empty, new Size(1, 1));
                }

                return bitmap.GetPixel(0, 0).ToArgb();
            }
        }
    }
}
