/*
 * Extends a bare WinForms control with two visual behaviours: a one-pixel solid border painted
 * over the window after each paint-related message, and a switch to a separate background colour
 * while disabled. On disable the normal background is stored in a field, and on re-enable it is
 * written back, so the colour round-trips only through OnEnabledChanged. BorderColor and
 * EnabledBackColor are plain stored values that the message handler and the enabled handler read
 * when they run.
 */
namespace RenveVel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>コントロールクラスに機能を追加したコントロールクラス。</summary>
    public class RenveVel : Control
    {
        /// <summary>輪郭色。</summary>
        private Color borderColor = Color.Empty;

        /// <summary>無効時背景色。</summary>
        private Color enabledBackColor = Color.Empty;

        /// <summary>背景色。</summary>
        private Color backColor = Color.Empty;

        /// <summary>隠し値。</summary>
        private object hideValue = null;

        /// <summary>使用中のコンポーネントを一覧表示します。</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>コンストラクタです。</summary>
        public RenveVel()
        {
            // Creates the component container that Dispose later releases.
            this.InitializeComponent();
        }

        /// <summary>描画を制御します。</summary>
        /// <param name="pe">描画引数です。</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Only defers to the base, so client painting is whatever Control does; the border is
            // added in WndProc instead.
            base.OnPaint(pe);
        }

        /// <summary>EnabledChanged時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The base call comes first, so EnabledChanged subscribers run before the background
            // swap below and still see the old colour.
            base.OnEnabledChanged(e);

            // With no disabled colour set (Color.Empty), BackColor is left alone in both
            // directions and nothing is saved.
            if (this.enabledBackColor != Color.Empty)
            {
                if (this.Enabled == true)
                {
                    // A freshly enabled control gets its normal colour back only if one was saved
                    // while disabled. The saved colour is then dropped, so the next disable saves
                    // the colour set since.
                    if (this.backColor != Color.Empty)
                    {
                        this.BackColor = this.backColor;
                        this.backColor = Color.Empty;
                    }
                }
                else
                {
                    // The normal background is saved only while none is saved, so a repeated
                    // disable does not overwrite it with the disabled colour.
                    if (this.backColor == Color.Empty)
                    {
                        this.backColor = this.BackColor;
                    }

                    // The disabled colour is applied on every disable, including a repeated one.
                    this.BackColor = this.enabledBackColor;
                }
            }
        }

        /// <summary>メッセージ制御を行います。</summary>
        /// <param name="m">メッセージです。</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1406:ElementsMustBeSealed", Justification = "アクセス性は、devenv.exe.configに依存します。")]
        protected override void WndProc(ref Message m)
        {
            // The base handler paints first, so the border drawn afterwards lies on top of
            // whatever it produced.
            base.WndProc(ref m);

            // The border is redrawn after the non-client paint, background erase and client paint
            // messages, because any of these may have painted over the outer edge.
            if (m.Msg == DCUtility.WM_NCPAINT || m.Msg == DCUtility.WM_ERASEBKGND || m.Msg == DCUtility.WM_PAINT)
            {
                // A device context for the window is fetched here instead of using a paint event's
                // Graphics; a zero handle means the request failed and drawing is skipped.
                IntPtr hdc = DCUtility.GetDCEx(m.HWnd, new IntPtr(1), 33);

                if (hdc != IntPtr.Zero)
                {
                    Graphics g = Graphics.FromHdc(hdc);
                    // The rectangle spans the whole control from its corner, so DrawBorder traces
                    // the outermost pixels: a 100x30 control gets lines at x=0 and x=99, y=0 and
                    // y=29.
                    Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                    ControlPaint.DrawBorder(g, rect, this.borderColor, ButtonBorderStyle.Solid);
                    // The Graphics draws through the fetched handle, so it is disposed before
                    // ReleaseDC hands that handle back.
                    g.Dispose();
                    m.Result = new IntPtr(1);
                    DCUtility.ReleaseDC(m.HWnd, hdc);
                }
            }
        }

        /// <summary>輪郭色を示します。</summary>
        [Description("輪郭色を示します。")]
        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }

            set
            {
                // Setting the colour does not invalidate; the new colour shows at the next
                // paint-related message.
                this.borderColor = value;
            }
        }

        /// <summary>無効時背景色を示します。</summary>
        [Description("無効時背景色を示します。")]
        public Color EnabledBackColor
        {
            get
            {
                return this.enabledBackColor;
            }

            set
            {
                // Takes effect only at the next Enabled change; an already disabled control keeps
                // its current background until then.
                this.enabledBackColor = value;
            }
        }

        /// <summary>隠し値を示します。</summary>
        [Description("隠し値を示します。")]
        [Browsable(false)]
        public object HideValue
        {
            get
            {
                return this.hideValue;
            }

            set
            {
                this.hideValue = value;
            }
        }

        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param> 
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the container; on the finalizer path (disposing
            // false) other managed objects are not touched.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容を変更しないでください。</summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Microsoftコード踏襲")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "Microsoftコード踏襲")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
