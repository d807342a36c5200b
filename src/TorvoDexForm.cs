/*
 * Extends the WinForms Form with an optional confirmation box on closing, a substitute background
 * colour while the form is disabled, a transparency-key constructor and a recursive lookup of
 * child controls by name. The closing settings are plain properties read only inside
 * OnFormClosing, where the message box answer and ClosingResultType together decide whether the
 * close is cancelled. The background swap keeps the normal colour in a private field between a
 * disable and the next enable. HideValue is an untyped slot that the form never reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenveVel
{
    /// <summary>
    /// フォームを閉じる際の表示メッセージタイプを表します。
    /// </summary>
    public enum ClosingType
    {
        /// <summary>
        /// Shows a plain message box with only an OK button and no icon, so the Yes and No result
        /// types never match.
        /// </summary>
        None = 0,
        /// <summary>
        /// Shows a Yes/No box with the warning icon.
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Shows a Yes/No box with the question icon.
        /// </summary>
        Question = 2,
    }

    /// <summary>
    /// フォーム表示メッセージ後の処理続行判定を表します。
    /// </summary>
    public enum ClosingResultType
    {
        /// <summary>
        /// Cancels every close while ShowClosingMessage is on, whatever button is pressed.
        /// </summary>
        None = 0,
        /// <summary>
        /// Cancels the close when the user answers Yes.
        /// </summary>
        Yes = 1,
        /// <summary>
        /// Cancels the close when the user answers No.
        /// </summary>
        No = 2,
    }

    /// <summary>
    /// 独自フォーム
    /// </summary>
    public class TorvoDexForm : Form
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 閉じる際にメッセージボックスを表示するか否かを取得および設定します。
        /// </summary>
        private bool showClosingMessage = false;

        /// <summary>
        /// 画面を閉じる際にメッセージボックスを表示する場合のタイプを取得および設定します。
        /// </summary>
        private ClosingType closingType = ClosingType.None;

        /// <summary>
        /// 画面を閉じる際にメッセージボックスを表示する場合の「DialogResult.Yes」「DialogResult.No」
        /// 直後の処理続行還ボタンを取得および設定します。
        /// </summary>
        private ClosingResultType closingResultType = ClosingResultType.None;

        /// <summary>
        /// 閉じる際に表示するメッセージを取得および設定する。
        /// </summary>
        private string closingMessage;

        /// <summary>
        /// 閉じる際に表示されるメッセージボックスのタイトルを取得および設定します。
        /// </summary>
        private string closingTitle;

        /// <summary>
        /// フォームが無効の場合の背景色を取得および設定します。
        /// </summary>
        private Color enabledBackColor = Color.Empty;

        /// <summary>
        /// 通常時（有効）背景色を取得および設定します。
        /// </summary>
        private Color backColor = Color.Empty;

        /// <summary>
        /// 隠し値設定プロパティを取得および設定します。
        /// </summary>
        private object hideValue = null;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public TorvoDexForm()
        {
            // This constructor leaves AllowTransparency and TransparencyKey at the Form defaults.
            InitializeComponent();
        }

        /// <summary>
        /// オーバーロードコンストラクタ
        /// </summary>
        public TorvoDexForm(Color color)
        {
            // InitializeComponent runs first, so the transparency settings below are applied after
            // the designer's layout values.
            InitializeComponent();

            // Color.Empty means no transparency. Any other colour becomes the TransparencyKey, so
            // areas painted in that colour show through.
            if (color == Color.Empty)
            {
                this.AllowTransparency = false;
            }
            else
            {
                this.AllowTransparency = true;
                this.TransparencyKey = color;
            }
        }

        /// <summary>
        /// 後始末
        /// <para>使用中のリソースをすべてクリーンアップします。</para>
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。アンマネージ リソースのみを破棄する場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// コンストラクター サポートに必要なメソッドです。
        /// </summary>
        /// <remarks>
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </remarks>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TorvoDexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "TorvoDexForm";
            this.Text = "TorvoDexForm";
            this.ResumeLayout(false);

        }

        #endregion

        #region オーバーライドメソッド

        /// <summary>
        /// 表示状態が変更されたことを通知します。
        /// </summary>
        /// <param name="e">イベント データを格納している <see cref="System.EventArgs"/>。</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The base runs first, so EnabledChanged handlers see the colour as it was before the
            // swap below.
            base.OnEnabledChanged(e);

            // On re-enable with a saved colour, the colour is restored and the field is cleared so
            // the next disable captures afresh. For example, with BackColor White and
            // EnabledBackColor Gray, disabling saves White and shows Gray, and enabling shows
            // White and empties the field.
            if (this.Enabled && this.backColor != Color.Empty)
            {
                this.BackColor = this.backColor;
                this.backColor = Color.Empty;
            }
            else
            {
                // The colour is captured at each disable and dropped at the re-enable, so a
                // BackColor assigned while enabled is the one restored.
                if (this.backColor == Color.Empty)
                {
                    this.backColor = this.BackColor;
                }
                // With EnabledBackColor left Empty, the form keeps its colour when disabled,
                // although the current colour is still saved.
                if (this.enabledBackColor != Color.Empty)
                {
                    this.BackColor = this.enabledBackColor;
                }
            }
        }

        /// <summary>
        /// フォームが閉じられる前に実行されます。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // result is assigned only when the box is shown, and it is not read otherwise.
            DialogResult result;

            if (this.showClosingMessage)
            {
                result = DialogResult.None;

                if (this.closingType == ClosingType.Question)
                {
                    result = MessageBox.Show(closingMessage, closingTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else if (this.closingType == ClosingType.Warning)
                {
                    result = MessageBox.Show(closingMessage, closingTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                }
                else
                {
                    // This box returns OK, so with ClosingType None only ClosingResultType.None
                    // can cancel the close.
                    result = MessageBox.Show(closingMessage, closingTitle);
                }

                // noneの場合は処理をキャンセルする
                if (this.closingResultType == ClosingResultType.None)
                {
                    // The checks are independent, so any one that matches sets Cancel, and none of
                    // them ever sets it back to false.
                    e.Cancel = true;
                }

                // yesの場合、yesならキャンセルする
                if (this.closingResultType == ClosingResultType.Yes &&
                    result == DialogResult.Yes)
                {
                    e.Cancel = true;
                }

                // noの場合、noならキャンセルする
                if (this.closingResultType == ClosingResultType.No &&
                    result == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }

            // The base is called after Cancel is set, so FormClosing handlers see this decision
            // and can still change it.
            base.OnFormClosing(e);
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// 再帰的にフォーム内のコントロールを探索し、コントロール名を検索します。
        /// </summary>
        /// <returns>コントロールが見つかった場合はコントロールオブジェクト、それ以外はnullを返却。</returns>
        public Control FindControl(string ctrlName)
        {
            // Passing true makes Find search nested containers as well, matching on each control's
            // Name.
            var list = this.Controls.Find(ctrlName, true);

            Control result = null;

            if (list != null && list.Length > 0)
            {
                // When several controls share the name, the first one Find returns is taken, and
                // no match leaves the result null.
                result = list.First();
            }
            return result;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 閉じる際にメッセージボックスを表示するか否かを示します。
        /// </summary>
        [Description("フォームを閉じる際にメッセージボックスを表示するか否かを示します。")]
        public bool ShowClosingMessage
        {
            // Read only by OnFormClosing. When it is false, ClosingType, ClosingResultType,
            // ClosingMessage and ClosingTitle have no effect.
            get { return showClosingMessage; }
            set { showClosingMessage = value; }
        }

        /// <summary>
        /// 閉じる際に表示するメッセージを取得および設定する。
        /// </summary>
        [Description("フォームを閉じる際に表示するメッセージです。")]
        public string ClosingMessage
        {
            // Passed to MessageBox.Show as the message text, whichever ClosingType is chosen.
            get { return closingMessage; }
            set { closingMessage = value; }
        }

        /// <summary>
        /// 閉じる際に表示されるメッセージボックスのタイトルを取得および設定します。
        /// </summary>
        [Description("フォームを閉じる際に表示されるメッセージボックスのタイトルです。")]
        public string ClosingTitle
        {
            // Passed to MessageBox.Show as the caption, whichever ClosingType is chosen.
            get { return closingTitle; }
            set { closingTitle = value; }
        }

        /// <summary>
        /// 画面を閉じる際にメッセージボックスを表示する場合のタイプを取得および設定します。
        /// </summary>
        [Description("メッセージボックス表示タイプを示します。")]
        public ClosingType ClosingType
        {
            get { return this.closingType; }
            // Only Question and Warning give a Yes/No box, and any other value falls back to the
            // OK-only box.
            set { this.closingType = value; }
        }

        /// <summary>
        /// 画面を閉じる際にメッセージボックスを表示する場合の「DialogResult.Yes」「DialogResult.No」
        /// 直後の処理続行還ボタンを取得および設定します。
        /// </summary>
        [Description("メッセージボックスでボタン押下した際の処理続行ボタンの種類を示します。Yesは「はい」、Noは「いいえ」、Noneは全ての場合でフォームを閉じず、処理を続行します。")]
        public ClosingResultType ClosingResultType
        {
            get { return this.closingResultType; }
            // Compared with the dialog answer in OnFormClosing, where a match, or None, cancels
            // the close.
            set { this.closingResultType = value; }
        }

        /// <summary>
        /// フォームが無効の場合の背景色を取得および設定します。
        /// </summary>
        [Description("無効時の背景色を示します。")]
        public Color EnabledBackColor
        {
            get { return this.enabledBackColor; }
            // Applied when the form becomes disabled, not while it is enabled, and Empty leaves
            // the colour unchanged.
            set { this.enabledBackColor = value; }
        }

        /// <summary>
        /// 隠し値設定プロパティを取得および設定します。
        /// </summary>
        [Description("隠し値設定用プロパティです。")]
        public object HideValue
        {
            get { return this.hideValue; }
            set { this.hideValue = value; }
        }

        #endregion
    }
}
