/*
 * Extends a text box with focus and disabled colours, a painted border, a key filter and helpers
 * that format dates and numbers into Text. Enter saves the normal colours into fields only when
 * none are saved, and Leave restores and clears them. OnEnabledChanged uses the same backColor
 * field for the disabled swap, so a colour saved by one path is restored by whichever of Leave or
 * re-enable runs next. OnKeyPress drops a typed character whose text equals IgnoreKey's enum name.
 * DateFormat and DecimalType shape the output of SetDateFormatText and SetNumberFormatText.
 */
namespace RenveVel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>テキストBOXクラスに機能を追加したコントロールクラス。</summary>
    public class TorvoDexTextBox : TextBox
    {
        /// <summary>少数表示形式。</summary>
        private DecimalType decimalType = DecimalType.ShowDecimal;

        /// <summary>日付表示形式。</summary>
        private string dateFormat = string.Empty;

        /// <summary>無効キー。</summary>
        private Keys ignoreKey = Keys.None;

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

        /// <summary>無効時背景色。</summary>
        private Color enabledBackColor = Color.Empty;

        /// <summary>輪郭色。</summary>
        private Color borderColor = Color.Empty;

        /// <summary>コントロール名。</summary>
        private string previousName = string.Empty;

        /// <summary>テキストを全選択するかどうかのフラグ（TRUE:する）。</summary>
        private bool selectAllFlg = false;

        /// <summary>タブ押下時にTRUEをセットするフラグ。</summary>
        private bool tabFlg = false;

        /// <summary>使用中のコンポーネントを一覧表示します。</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>コンストラクタです。</summary>
        public TorvoDexTextBox()
        {
            this.InitializeComponent();
        }

        /// <summary>描画を制御します。</summary>
        /// <param name="pe">描画引数です。</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Defers to the base; the border is added in WndProc.
            base.OnPaint(pe);
        }

        /// <summary>キー押下イベント時の動作を制御します。</summary>
        /// <param name="e">キー押下イベント引数です。</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // GetName gives the member name, for example "A" for Keys.A; a value without a single
            // member name, such as a modifier combination, gives null and matches nothing.
            string name = Enum.GetName(typeof(Keys), this.ignoreKey);
            string key = e.KeyChar.ToString();

            // The name is compared with the typed character as typed and uppercased, so Keys.A
            // blocks both 'a' and 'A'.
            if ((this.ignoreKey != Keys.None) && ((name == key.ToUpper()) || (name == key)))
            {
                // Handled stops the character from being inserted; the base still runs, so
                // KeyPress subscribers see Handled already true.
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        /// <summary>入力受付時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param>
        protected override void OnEnter(EventArgs e)
        {
            // The original colour is saved only while nothing is saved yet. On an entry with no
            // Leave before it the control already shows the selection colour, and saving again
            // would lose the original.
            if (this.selectionForeColor != Color.Empty)
            {
                if (this.foreColor == Color.Empty)
                {
                    this.foreColor = this.ForeColor;
                }

                this.ForeColor = this.selectionForeColor;
            }

            if (this.selectionBackColor != Color.Empty)
            {
                if (this.backColor == Color.Empty)
                {
                    this.backColor = this.BackColor;
                }

                this.BackColor = this.selectionBackColor;
            }

            // Selecting all happens on every entry, before the base raises Enter.
            if (this.selectAllFlg == true)
            {
                this.SelectAll();
            }

            base.OnEnter(e);
        }

        /// <summary>入力終了時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param>
        protected override void OnLeave(EventArgs e)
        {
            // Leave writes back only the saved colours that Enter replaced, under the same
            // conditions, and drops them, so the next Enter saves the colours set since.
            if (this.selectionForeColor != Color.Empty && this.foreColor != Color.Empty)
            {
                this.ForeColor = this.foreColor;
                this.foreColor = Color.Empty;
            }

            if (this.selectionBackColor != Color.Empty && this.backColor != Color.Empty)
            {
                this.BackColor = this.backColor;
                this.backColor = Color.Empty;
            }

            this.previousName = string.Empty;

            // Leave subscribers run after the colours are restored.
            base.OnLeave(e);
        }

        /// <summary>EnabledChanged時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param> 
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Base first, so EnabledChanged subscribers see the colour from before the swap.
            base.OnEnabledChanged(e);

            // Without a disabled colour, nothing is saved or restored on Enabled changes.
            if (this.enabledBackColor != Color.Empty)
            {
                // An enabled control gets its normal background back only when one has been
                // saved. The saved colour is then dropped, so the next disable saves the colour
                // set since.
                if (this.Enabled == true)
                {
                    if (this.backColor != Color.Empty)
                    {
                        this.BackColor = this.backColor;
                        this.backColor = Color.Empty;
                    }
                }
                else
                {
                    // backColor is shared with the focus colours: if Enter already saved a colour,
                    // that one is kept, and it is what re-enabling or Leave restores.
                    if (this.backColor == Color.Empty)
                    {
                        this.backColor = this.BackColor;
                    }

                    if (this.enabledBackColor != Color.Empty)
                    {
                        this.BackColor = this.enabledBackColor;
                    }
                }
            }
        }

        /// <summary>クリック時の動作を制御します。</summary>
        /// <param name="e">イベント引数です。</param> 
        protected override void OnClick(EventArgs e)
        {
            // Only defers to the base; SelectAllText is applied in OnEnter, not on click.
            base.OnClick(e);
        }

        /// <summary>メッセージ制御を行います。</summary>
        /// <param name="m">メッセージです。</param>
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1406:ElementsMustBeSealed", Justification = "アクセス性は、devenv.exe.configに依存します。")]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Same border pass as RenveVel: base painting first, then a one-pixel solid line in
            // BorderColor over the outer edge.
            if (m.Msg == DCUtility.WM_NCPAINT || m.Msg == DCUtility.WM_ERASEBKGND || m.Msg ==DCUtility.WM_PAINT)
            {
                IntPtr hdc = DCUtility.GetDCEx(m.HWnd, new IntPtr(1), 33);

                if (hdc != IntPtr.Zero)
                {
                    Graphics g = Graphics.FromHdc(hdc);
                    Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                    ControlPaint.DrawBorder(g, rect, this.borderColor, ButtonBorderStyle.Solid);
                    // Disposed before ReleaseDC so the Graphics releases the handle first.
                    g.Dispose();
                    m.Result = new IntPtr(1);
                    DCUtility.ReleaseDC(m.HWnd, hdc);
                }
            }
        }

        /// <summary>時間値のテキストを設定します。</summary>
        /// <param name="value">値。</param>
        /// <param name="defValue">既定値。</param>
        public void SetDateFormatText(DateTime? value, string defValue)
        {
            // A null value writes defValue unchanged, whatever DateFormat holds.
            if (!value.HasValue)
            {
                this.Text = defValue;
            }
            else
            {
                // A null or empty DateFormat uses DateTime's default ToString under the current
                // culture; otherwise a custom format such as yyyy/MM/dd is used, where '/' becomes
                // the culture's date separator.
                if (string.IsNullOrEmpty(this.dateFormat))
                {
                    this.Text = value.Value.ToString();
                }
                else
                {
                    this.Text = value.Value.ToString(this.dateFormat);
                }
            }
        }

        /// <summary>数値値のテキストを設定します。</summary>
        /// <param name="value">値。</param>
        /// <param name="defValue">既定値。</param>
        public void SetNumberFormatText(decimal? value, string defValue)
        {
            if (!value.HasValue)
            {
                this.Text = defValue;
            }
            else
            {
                // Any DecimalType other than the two handled cases writes defValue, even for a
                // non-null value.
                switch (this.decimalType)
                {
                    case DecimalType.ShowDecimal:
                        // N uses the current culture's grouping and two decimals by default, so
                        // 1234.567 gives "1,234.57" where ',' and '.' are the separators.
                        this.Text = string.Format("{0:N}", value);
                        break;
                    case DecimalType.HideDecimal:
                        // Ceiling rounds toward positive infinity, so 1234.2 becomes 1235 and
                        // -1234.7 becomes -1234.
                        decimal roundedValue = decimal.Ceiling(value.Value);
                        string temp = string.Format("{0:N}", roundedValue);
                        // With two default decimals the rounded value ends in ".00", so "1,235.00"
                        // becomes "1,235"; this needs '.' to be the culture's decimal separator.
                        this.Text = temp.Replace(".00", string.Empty);
                        break;
                    default:
                        this.Text = defValue;
                        break;
                }
            }
        }

        /// <summary>文字列が空かどうかを返却します。</summary>
        /// <param name="trimFlg">トリムフラグ。</param>
        /// <returns>評価結果。</returns>
        public bool IsTextEmpty(bool trimFlg)
        {
            string value = this.Text;

            if (trimFlg)
            {
                // Trim removes leading and trailing white space, so "  " counts as empty only when
                // trimFlg is true.
                value = value.Trim();
            }

            return string.IsNullOrEmpty(value);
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
                // Does not invalidate; the colour shows at the next paint-related message.
                this.borderColor = value;
            }
        }

        /// <summary>日付変換編集形式を示します。</summary>
        [Description("日付変換編集形式を示します。SetDateFormatTextメソッドで利用されます。")]
        public string DateFormat
        {
            get
            {
                return this.dateFormat;
            }

            set
            {
                // Read only by SetDateFormatText; text already shown is not reformatted.
                this.dateFormat = value;
            }
        }

        /// <summary>小数点表示タイプを示します。</summary>
        [Description("小数点表示タイプを示します。SetNumberFormatTextメソッドで利用されます。")]
        public DecimalType DecimalType
        {
            get
            {
                return this.decimalType;
            }

            set
            {
                // Read only by SetNumberFormatText; text already shown is not reformatted.
                this.decimalType = value;
            }
        }

        /// <summary>入力無効キーを示します。</summary>
        [DefaultValue(Keys.None)]
        [Description("入力無効キーを示します。KeyPressイベントで評価されます。")]
        public Keys IgnoreKey
        {
            get
            {
                return this.ignoreKey;
            }

            set
            {
                // Checked on each KeyPress; Keys.None turns the filter off.
                this.ignoreKey = value;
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
                // Read in OnEnter and OnLeave, so a change made while focused takes effect from
                // the next Enter.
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
                this.selectionBackColor = value;
            }
        }

        /// <summary>無効時背景色を示します。</summary>
        [Description("無効時の背景色を示します。EnabledChangedイベントで評価されます。")]
        public Color EnabledBackColor
        {
            get
            {
                return this.enabledBackColor;
            }

            set
            {
                // Read only in OnEnabledChanged, so it applies from the next Enabled change.
                this.enabledBackColor = value;
            }
        }

        /// <summary>AllSelectを行うかどうかを示します。</summary>
        [DefaultValue(false)]
        [Description("テキストを全選択するかどうかを示します。")]
        public bool SelectAllText
        {
            get
            {
                return this.selectAllFlg;
            }

            set
            {
                // Read in OnEnter, where it selects the whole text on each entry.
                this.selectAllFlg = value;
            }
        }

        /// <summary>tabフラグを示します。</summary>
        [DefaultValue(false)]
        [Description("タブ押下時にTrueを設定してください。SelectAllTextがTrueの際に、Tabで遷移してきたかを判定するために用います。")]
        public bool TabFlg
        {
            set
            {
                this.tabFlg = value;
            }
        }

        /// <summary>使用中のリソースをすべてクリーンアップします。</summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param> 
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the container; on the finalizer path other managed
            // objects are not touched.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容を変更しないでください。</summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Microsoftコード踏襲")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1404:CodeAnalysisSuppressionMustHaveJustification", Justification = "Microsoftコード踏襲")]
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.ResumeLayout(false);
        }
    }
}
