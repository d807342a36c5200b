/*
 * Extends the WinForms DataGridView with alternating per-column cell styles, a custom border
 * colour and helpers that load rows and columns in bulk. The two column styles live in fields and
 * are pushed onto the columns only when data binding completes, so columns added later through
 * AddColumns keep their own style until the next binding. The border is redrawn after each
 * paint-related window message by drawing straight onto the control's device context. HideValue is
 * an untyped slot that the grid itself never reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenveVel
{
    /// <summary>
    /// 千円単位の小数点以下表示区分
    /// </summary>
    public enum DecimalType
    {
        /// <summary>
        /// 小数点以下を表示
        /// </summary>
        ShowDecimal = 0,

        /// <summary>
        /// 小数点以下は非表示
        /// </summary>
        HideDecimal = 1
    }

    /// <summary>
    /// 独自データグリッドビュー
    /// </summary>
    public class TorvoDexDataGridView : DataGridView
    {
        #region プロパティ

        /// <summary>
        /// 交互行設定をするかどうかを取得および設定します。
        /// </summary>
        [Description("交互行設定をするかどうかを示します。")]
        [DefaultValue(false)]
        public bool AlternateColumnsSetting
        {
            get { return this.alternateColumnsSetting; }
            set
            {
                // Turning the setting off only clears the flag, and styles already given to
                // columns stay until something replaces them.
                this.alternateColumnsSetting = value;
                if (alternateColumnsSetting)
                {
                    // Turning it on replaces the alternating-row style with an empty one, which
                    // discards any alternating row colour set earlier, so only the column styles
                    // vary by position.
                    this.AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle();
                }
            }
        }
        private bool alternateColumnsSetting = false;


        /// <summary>
        /// 偶数列の設定を持ちます。
        /// </summary>
        [Description("偶数列の設定です。AlternateColumnsSettingがTrueの場合に有効になります。")]
        public DataGridViewCellStyle EvenColumnsStyle { get { return this.evenColumnsStyle; } set { this.evenColumnsStyle = value; } }
        /// <summary>
        /// Style given to columns at odd indexes, which are the 2nd, 4th and so on, when
        /// AlternateColumnsSetting is on.
        /// </summary>
        private DataGridViewCellStyle evenColumnsStyle = new DataGridViewCellStyle();

        /// <summary>
        /// 奇数列の設定を持ちます。
        /// </summary>
        [Description("奇数列の設定です。AlternateColumnsSettingがTrueの場合に有効になります。")]
        public DataGridViewCellStyle OddColumnsStyle { get { return this.oddColumnsStyle; } set { this.oddColumnsStyle = value; } }
        /// <summary>
        /// Style given to columns at even indexes, which are the 1st, 3rd and so on, when
        /// AlternateColumnsSetting is on.
        /// </summary>
        private DataGridViewCellStyle oddColumnsStyle = new DataGridViewCellStyle();

        /// <summary>
        /// 輪郭色を取得および設定します。
        /// </summary>
        [Description("輪郭色を示します。")]
        public Color BorderColor
        {
            get { return this.borderColor; }
            set { this.borderColor = value; }
        }
        /// <summary>
        /// Colour passed to the border drawing in WndProc on every paint-related message.
        /// </summary>
        private Color borderColor = Color.Empty;

        /// <summary>
        /// 隠し値設定プロパティを取得および設定します。
        /// </summary>
        [Description("隠し値用プロパティです。")]
        public object HideValue
        {
            get { return this.hideValue; }
            set { this.hideValue = value; }
        }
        /// <summary>
        /// Not read or written anywhere in this class; it only carries whatever a caller stores in
        /// it.
        /// </summary>
        private object hideValue = null;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public TorvoDexDataGridView()
        {

            //初期化
            InitializeComponent();
        }

        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// DataGridView の Paint イベントが発生したときの処理
        /// </summary>
        /// <param name="pe">イベント データを格納している <see cref="System.Windows.Forms.PaintEventArgs"/>。</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// DataGridView の DataBindingComplete イベントが発生したときの処理
        /// </summary>
        /// <param name="e">イベント データを格納している<see cref="System.Windows.Forms.DataGridViewBindingCompleteEventArgs"/></param>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            // The base runs first, so the DataBindingComplete event is raised before the column
            // styles are replaced, and any styles that handlers set on columns are overwritten
            // when the setting is on.
            base.OnDataBindingComplete(e);

            //交互色設定
            for (int i = 0; i < this.Columns.Count; i++)
            {
                // The flag is tested for each column, so when it is off the loop passes over every
                // column without changing it.
                if (alternateColumnsSetting)
                {
                    // Index 0 is the first column, which counts as odd when counting from one.
                    // Indexes 0, 2 and 4 get oddColumnsStyle, and indexes 1, 3 and 5 get
                    // evenColumnsStyle. A grid with three columns ends up odd, even, odd.
                    if (i % 2 == 0)
                    {
                        this.Columns[i].DefaultCellStyle = oddColumnsStyle;
                    }
                    else if (i % 2 == 1)
                    {
                        this.Columns[i].DefaultCellStyle = evenColumnsStyle;
                    }
                }
            }

        }

        /// <summary>オペレーティング システムのメッセージを処理します。</summary>
        /// <param name="m">処理される Windows メッセージを表す System.Windows.Forms.Message。 </param>
        protected override void WndProc(ref Message m)
        {
            //基本クラスのWndProcメソッドを実行
            base.WndProc(ref m);

            //邪魔枠を消す
            if (m.Msg == DCUtility.WM_NCPAINT ||
                m.Msg == DCUtility.WM_ERASEBKGND ||
                m.Msg == DCUtility.WM_PAINT)
            {
                //デバイスコンテキストハンドルの取得
                IntPtr hdc = DCUtility.GetDCEx(m.HWnd, (System.IntPtr)1, 33u);
                // When no handle comes back, nothing is drawn and the message result from the base
                // stays as it was.
                if (hdc != IntPtr.Zero)
                {
                    //オーナードローするための準備
                    Graphics g = Graphics.FromHdc(hdc);
                    // The rectangle is sized from Width and Height starting at the origin, so it
                    // covers the whole control bounds.
                    Rectangle rc = new Rectangle(0, 0, this.Width, this.Height);

                    //配置した当該コントロールの境界線を輪郭処理し、輪郭色を設定
                    ControlPaint.DrawBorder(g, rc, borderColor, ButtonBorderStyle.Solid);
                    // The Graphics is disposed before ReleaseDC, so it no longer uses the handle
                    // when the device context is given back.
                    g.Dispose();

                    //真偽
                    m.Result = (IntPtr)1;

                    //デバイスコンテキストハンドルの解放
                    DCUtility.ReleaseDC(m.HWnd, hdc);
                }
            }
        }
        #endregion

        #region 独自メソッド

        /// <summary>
        /// 行リストの追加
        /// </summary>
        /// <param name="rows">行リスト</param>
        public void AddRows(List<DataGridViewRow> rows, bool clearFlg)
        {
            //クリアをするかしないか
            if (clearFlg)
            {
                // When clearFlg is false, the new rows are appended after the existing ones.
                this.Rows.Clear();
            }

            //追加行分ループし、登録
            foreach (DataGridViewRow row in rows)
            {
                // The row objects themselves are added, unlike the collection overload, which adds
                // copies.
                this.Rows.Add(row);
            }
        }

        /// <summary>
        /// 行リストの追加オーバーロード版
        /// </summary>
        /// <param name="rows">行リスト</param>
        public void AddRows(DataGridViewRowCollection rows, bool clearFlg)
        {
            //クリアをするかしないか
            if (clearFlg)
            {
                this.Rows.Clear();
            }

            //追加行分ループし、登録
            foreach (DataGridViewRow row in rows)
            {
                // A row belongs to one grid only, so a copy with the row's values is added.
                DataGridViewRow copy = (DataGridViewRow)row.Clone();
                // Cell values are read in the source row's cell order and set by position, so the
                // source grid's columns are expected to line up with this grid's columns.
                copy.SetValues(row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray());
                this.Rows.Add(copy);
            }
        }

        /// <summary>
        /// 列リストの追加
        /// </summary>
        /// <param name="columns">列リスト</param>
        public void AddColumns(List<DataGridViewColumn> columns, bool clearFlg)
        {
            //クリアをするかしないか
            if (clearFlg)
            {
                // When clearFlg is false, the columns are appended after the existing ones, and
                // they receive the alternating styles only at the next DataBindingComplete.
                this.Columns.Clear();
            }

            //追加列分ループし、登録
            foreach (DataGridViewColumn column in columns)
            {
                // The column instances themselves are added, unlike the collection overload, which
                // adds clones.
                this.Columns.Add(column);
            }
        }

        /// <summary>
        /// 列リストの追加オーバーロード版
        /// </summary>
        /// <param name="columns">列リスト</param>
        public void AddColumns(DataGridViewColumnCollection columns, bool clearFlg)
        {
            //クリアをするかしないか
            if (clearFlg)
            {
                // Clearing here and then cloning means passing this grid's own Columns collection
                // with clearFlg true adds nothing back.
                this.Columns.Clear();
            }

            //追加列分ループし、登録
            foreach (DataGridViewColumn column in columns)
            {
                // A column belongs to one grid only, so a copy is added.
                this.Columns.Add((DataGridViewColumn)column.Clone());
            }
        }
        #endregion

        #region 後始末

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on the managed path of the Dispose(bool) pattern, before
            // the base disposes the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
