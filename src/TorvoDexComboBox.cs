/*
 * Extends a combo box with focus colours, a painted border and helpers that copy items in. OnEnter
 * stores the current foreground and background in fields and applies the selection colours, and
 * OnLeave writes the stored colours back. The two handlers therefore rely on Enter and Leave
 * alternating. WndProc draws a solid border after each paint-related message, as RenveVel does.
 * AddItems appends items and can put an empty, selected entry in front of them.
 */
namespace RenveVel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    
    /// <summary>コンボボックスクラスに機能を追加したコントロールクラス。</summary>
    public class TorvoDexComboBox : ComboBox
    {
        /// <summary>使用中のコンポーネントを一覧表示します。</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>隠し値。</summary>
        private object hideValue = null;
        
        /// <summary>選択時前景色。</summary>
        private Color selectionForeColor = Color.Empty;

        /// <summary>前景色。</summary>
        private Color foreColor = Color.Empty;

        /// <summary>選択時背景色。</summary>
        private Color selectionBackColor = Color.Empty;

        /// <summary>背景色。</summary>
        private Color backColor = Color.Empty;

        /// <summary>輪郭色。</summary>
        private Color borderColor = Color.Empty;

        /// <summary>先頭に空エントリを設定する。</summary>
        private bool setTopBlank = false;

        /// <summary>コンストラクタです。</summary>
        public TorvoDexComboBox()
        {
            // Creates the component container released in Dispose.
            this.InitializeComponent();
        }

        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>描画を制御します。</summary>
        /// <param name="pe">描画引数です。</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Defers to the base; the border comes from WndProc.
            base.OnPaint(pe);
        }

        /// <summary>入力受付時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param>
        protected override void OnEnter(EventArgs e)
        {
            // With SelectionForeColor left as Color.Empty, the foreground is neither saved nor
            // replaced.
            if (this.selectionForeColor != Color.Empty)
            {
                // The saved colour is overwritten on each Enter, so the value ForeColor holds at
                // that moment is what Leave restores.
                this.foreColor = this.ForeColor;
                this.ForeColor = this.selectionForeColor;
            }

            if (this.selectionBackColor != Color.Empty)
            {
                // Same save-and-replace step for the background, guarded by SelectionBackColor.
                this.backColor = this.BackColor;
                this.BackColor = this.selectionBackColor;
            }

            // Colours change before the base raises Enter, so Enter subscribers already see the
            // selection colours.
            base.OnEnter(e);
        }

        /// <summary>入力終了時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param>
        protected override void OnLeave(EventArgs e)
        {
            // Leave writes back only the colours that Enter replaced, under the same conditions.
            if (this.selectionForeColor != Color.Empty)
            {
                this.ForeColor = this.foreColor;
            }

            if (this.selectionBackColor != Color.Empty)
            {
                this.BackColor = this.backColor;
            }

            // Leave subscribers run after the saved colours are back.
            base.OnLeave(e);
        }

        /// <summary>メッセージ制御を行います。</summary>
        /// <param name="m">メッセージです。</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1406:ElementsMustBeSealed", Justification = "アクセス性は、devenv.exe.configに依存します。")]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Same border pass as RenveVel: the base paints first, then a one-pixel solid line in
            // BorderColor goes over the outer edge.
            if (m.Msg == DCUtility.WM_NCPAINT || m.Msg == DCUtility.WM_ERASEBKGND || m.Msg == DCUtility.WM_PAINT)
            {
                IntPtr hdc = DCUtility.GetDCEx(m.HWnd, new IntPtr(1), 33);

                if (hdc != IntPtr.Zero)
                {
                    Graphics g = Graphics.FromHdc(hdc);
                    Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                    ControlPaint.DrawBorder(g, rect, this.borderColor, ButtonBorderStyle.Solid);
                    // Disposed before ReleaseDC so the Graphics lets go of the handle first.
                    g.Dispose();
                    m.Result = new IntPtr(1);
                    DCUtility.ReleaseDC(m.HWnd, hdc);
                }
            }
        }

        /// <summary>アイテムをリストに追加します。</summary>
        /// <param name="items">アイテムリスト。</param>
        public void AddItems(List<object> items)
        {
            // Items are appended after any already in the list; a null list throws at the foreach
            // before anything changes.
            foreach (object item in items)
            {
                this.Items.Add(item);
            }

            if (this.setTopBlank == true)
            {
                // The blank goes in after the copy, so ["A","B"] becomes ["", "A", "B"] with index
                // 0 selected and the blank showing.
                this.Items.Insert(0, string.Empty);
                this.SelectedIndex = 0;
            }
        }

        /// <summary>アイテムをリストに追加します。</summary>
        /// <param name="items">アイテムリスト。</param>
        public void AddItems(ComboBox.ObjectCollection items)
        {
            // Same steps as the List overload, for items taken from another combo box's
            // collection.
            foreach (object item in items)
            {
                this.Items.Add(item);
            }

            if (this.setTopBlank == true)
            {
                this.Items.Insert(0, string.Empty);
                this.SelectedIndex = 0;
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
                // Does not invalidate; the colour appears with the next paint-related message.
                this.borderColor = value;
            }
        }

        /// <summary>隠し値を示します。</summary>
        [Description("隠し値用のプロパティです。")]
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

        /// <summary>選択時前景色を示します。</summary>
        [Description("選択時前景色を示します。Enter、Leaveイベントで評価されます。")]
        public Color SelectionForeColor
        {
            get
            {
                return this.selectionForeColor;
            }

            set
            {
                // Read only in OnEnter and OnLeave, so a change made while focused shows from the
                // next Enter.
                this.selectionForeColor = value;
            }
        }

        /// <summary>選択時背景色を示します。</summary>
        [Description("選択時背景色を示します。Enter、Leaveイベントで評価されます。")]
        public Color SelectionBackColor
        {
            get
            {
                return this.selectionBackColor;
            }

            set
            {
                // Read only in OnEnter and OnLeave, like SelectionForeColor.
                this.selectionBackColor = value;
            }
        }

        /// <summary>先頭に空要素を設定するかどうかを示します。</summary>
        [Description("先頭に空要素を設置するか否かを示します。AddItemsメソッドを利用した場合にのみ有効です。")]
        public bool SetTopBlank
        {
            get
            {
                return this.setTopBlank;
            }

            set
            {
                // Changing it does not add or remove a blank already in the list; it only affects
                // later AddItems calls.
                this.setTopBlank = value;
            }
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
