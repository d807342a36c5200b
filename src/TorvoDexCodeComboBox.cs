/*
 * Pairs a code text box with a drop-down list and keeps the two in step in both directions. Typing
 * a code makes TextBoxCodeNo_TextChanged search the list for an item whose value member has the
 * same text and select it; the value member is read from a DataRowView row or by reflection. A
 * selection change then writes the selected value back into the text box. The textChangedFlg field
 * is switched off around that write, so the reverse update neither repeats the search nor raises
 * CodeNoTextChanged. Key and selection events of both inner controls are passed on through public
 * events, with the inner control as sender.
 */
namespace RenveVel
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>コードコンボボックスにコントロールクラス。</summary>
    public class TorvoDexCodeComboBox : UserControl
    {
        /// <summary>コードNo入力テキストボックス。</summary>
        private System.Windows.Forms.TextBox TextBoxCodeNo;

        /// <summary>コード値選択コンボボックス。</summary>
        private System.Windows.Forms.ComboBox ComboBoxCodeValue;

        /// <summary>使用中のコンポーネントを一覧表示します。</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>背景色。</summary>
        private Color codeComboBoxBackColor = Color.Empty;

        /// <summary>前景色。</summary>
        private Color codeComboBoxForeColor = Color.Empty;

        /// <summary>枠色。</summary>
        private Color codeComboBoxBorderColor = Color.Empty;

        /// <summary>テキスト変更イベント制御フラグです。</summary>
        private bool textChangedFlg = true;

        /// <summary>内部コントロールの枠線タイプ。</summary>
        private BorderStyle innerBorderStyle = BorderStyle.FixedSingle;

        /// <summary>コンストラクタです。</summary>
        public TorvoDexCodeComboBox()
        {
            // Builds the two inner controls and wires their events; every handler below depends on
            // this having run.
            this.InitializeComponent();
        }

        /// <summary>すべてのアイテムとコードNoを削除します。</summary>
        public void AllClear()
        {
            // Clearing the items first means clearing the text afterwards finds nothing to match.
            // Bound items can be cleared only once the data source is released. Releasing it
            // empties DisplayMember, so that is set back for the next data source.
            string displayMember = this.DisplayMember;
            this.ComboBoxCodeValue.DataSource = null;
            this.DisplayMember = displayMember;
            this.ComboBoxCodeValue.Items.Clear();
            // This text change still raises CodeNoTextChanged, even though no item is matched.
            this.TextBoxCodeNo.Text = string.Empty;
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

        /// <summary>テキスト変更時の事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void TextBoxCodeNo_TextChanged(object sender, EventArgs e)
        {
            Type type = null;
            // The cast assumes the handler is attached only to a TextBox, as InitializeComponent
            // does.
            TextBox box = (TextBox)sender;

            // While SelectedIndexChanged writes the selected value into the box the flag is false,
            // so that write returns here without searching and without forwarding
            // CodeNoTextChanged.
            if (this.textChangedFlg != true)
            {
                return;
            }

            // Every item is tested and every match assigns SelectedItem, so with duplicate codes
            // the last matching item ends up selected; with no match the current selection stays
            // as it was.
            foreach (object obj in this.ComboBoxCodeValue.Items)
            {
                type = obj.GetType();
                object value = null;
                
                // item内がDataset/Data table格納している場合、Rowと取得する
                if (type == typeof(DataRowView))
                {
                    DataRowView drView = (DataRowView)obj;
                    DataRow row = drView.Row;
                    // Bound table items are read by column name; for example, ValueMember "Code"
                    // on a row holding 12 yields 12.
                    value = row[this.ValueMember];
                }
                else
                {
                    // Propertyを取得
                    PropertyInfo property = type.GetProperty(this.ValueMember);
                    // Without a property of that name the item itself is the value, so a list of
                    // plain strings compares each string with the text.
                    value = property == null ? obj : property.GetValue(obj, null);
                }

                // Null and DBNull values never match. The comparison is ordinal on the ToString
                // output, so an int 7 matches "7" but not "07" or " 7".
                if ((value != null && value != DBNull.Value) && (box.Text == value.ToString()))
                {
                    // The item that matched is selected, so int codes and items without a
                    // ValueMember select as string codes do. Setting SelectedItem fires
                    // SelectedIndexChanged, which writes the code back into the text box with
                    // matching turned off.
                    this.ComboBoxCodeValue.SelectedItem = obj;
                }
            }
            
            // Raised after matching, so subscribers already see the updated list selection; the
            // sender is the inner TextBox, not this control.
            if (this.CodeNoTextChanged != null)
            {
                this.CodeNoTextChanged(sender, e);
            }
        }

        /// <summary>テキストキーダウン時の事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void TextBoxCodeNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwarded with the inner TextBox's own event args, so a subscriber setting Handled
            // or SuppressKeyPress acts on that TextBox.
            if (this.CodeNoKeyDown != null)
            {
                this.CodeNoKeyDown(sender, e);
            }
        }

        /// <summary>PreviewKeyDown時の事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void TextBoxCodeNo_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Forwarded unchanged with the inner TextBox as sender.
            if (this.CodeNoPreviewKeyDown != null)
            {
                this.CodeNoPreviewKeyDown(sender, e);
            }
        }

        /// <summary>選択インデックス変更時の事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void ComboBoxCodeValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            // A null SelectedValue, as when nothing is selected, becomes an empty code.
            string codeValue = combo.SelectedValue == null ? string.Empty : combo.SelectedValue.ToString();
            // The flag brackets the write so the TextChanged it causes skips matching; it is set
            // back right after, so later typing is matched again.
            this.textChangedFlg = false;
            this.TextBoxCodeNo.Text = codeValue;
            this.textChangedFlg = true;

            // Raised after the text box already shows the new code.
            if (this.CodeValueSelectedIndexChanged != null)
            {
                this.CodeValueSelectedIndexChanged(sender, e);
            }
        }

        /// <summary>キーダウン時の事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void ComboBoxCodeValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwarded with the inner ComboBox's event args, so Handled set by a subscriber
            // applies to the list.
            if (this.CodeValueKeyDown != null)
            {
                this.CodeValueKeyDown(sender, e);
            }
        }

        /// <summary>プレビュー時のキーダウン事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void ComboBoxCodeValue_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Forwarded unchanged with the inner ComboBox as sender.
            if (this.CodeValuePreviewKeyDown != null)
            {
                this.CodeValuePreviewKeyDown(sender, e);
            }
        }

        /// <summary>選択確認変更時の事象を制御します。</summary>
        /// <param name="sender">イベント発生元。</param>
        /// <param name="e">イベント引数。</param>
        private void ComboBoxCodeValue_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted comes only from a user choice in the list, so it is not
            // raised when typing a code or setting SelectedIndex selects an item.
            if (this.CodeValueSelectionChangeCommitted != null)
            {
                this.CodeValueSelectionChangeCommitted(sender, e);
            }
        }

        /// <summary>背景色を示します。</summary>
        [Description("背景色を示します。")]
        public Color CodeComboBoxBackColor
        {
            get
            {
                return this.codeComboBoxBackColor;
            }

            set
            {
                // Until set, the getter returns Color.Empty while the inner controls keep their
                // own defaults; the UserControl's own BackColor is not changed.
                this.codeComboBoxBackColor = value;
                this.ComboBoxCodeValue.BackColor = value;
                this.TextBoxCodeNo.BackColor = value;
            }
        }

        /// <summary>前景色を示します。</summary>
        [Description("前景色を示します。")]
        public Color CodeComboBoxForeColor
        {
            get
            {
                return this.codeComboBoxForeColor;
            }

            set
            {
                // Applied to both inner controls; the outer control's ForeColor is untouched.
                this.codeComboBoxForeColor = value;
                this.ComboBoxCodeValue.ForeColor = value;
                this.TextBoxCodeNo.ForeColor = value;
            }
        }

        /// <summary>コードNO読み取り専用属性を示します。</summary>
        [Description("コードNO読み取り専用属性を示します。")]
        public bool CodeNoReadOnly
        {
            get
            {
                // Only the text box becomes read-only; the list stays usable, and a choice there
                // still rewrites the code text.
                return this.TextBoxCodeNo.ReadOnly;
            }

            set
            {
                this.TextBoxCodeNo.ReadOnly = value;                
            }
        }

        /// <summary>コンボボックスで表示するプロパティ値を示します。</summary>
        [Description("表示するプロパティ値を示します。")]
        public string DisplayMember
        {
            get
            {
                return this.ComboBoxCodeValue.DisplayMember;
            }

            set
            {
                // Changes only what the list shows; matching in TextChanged uses ValueMember.
                this.ComboBoxCodeValue.DisplayMember = value;
            }
        }

        /// <summary>コードテキストボックスで使用されるプロパティ値を示します。</summary>
        [Description("実際の値として使用するプロパティ値を示します。")]
        public string ValueMember
        {
            get
            {
                return this.ComboBoxCodeValue.ValueMember;
            }

            set
            {
                // TextChanged reads this same name as a DataRow column or an item property, so it
                // must match how the items expose their codes.
                this.ComboBoxCodeValue.ValueMember = value;
            }
        }

        /// <summary>コンボボックスで表示するリストを示します。</summary>
        [Browsable(false)]
        [Description("データソースを示します。")]
        public object DataSource
        {
            get
            {
                return this.ComboBoxCodeValue.DataSource;
            }

            set
            {
                // Binds the inner list directly; any selection change this causes goes through
                // SelectedIndexChanged and so rewrites the code text.
                this.ComboBoxCodeValue.DataSource = value;
            }
        }

        /// <summary>内部コントロールの線タイプを示します。</summary>
        [Description("内部の輪郭タイプを示します。")]
        [DefaultValue(BorderStyle.FixedSingle)]
        public BorderStyle InnerBorderStyle
        {
            get
            {
                return this.innerBorderStyle;
            }

            set
            {
                // The getter returns the value as given, while the inner controls get a mapped
                // style, so FixedSingle and Fixed3D both give the text box a Fixed3D border.
                this.innerBorderStyle = value;

                switch (this.innerBorderStyle)
                {
                    // None pairs a borderless text box with a flat list.
                    case BorderStyle.None:
                        this.TextBoxCodeNo.BorderStyle = BorderStyle.None;
                        this.ComboBoxCodeValue.FlatStyle = FlatStyle.Flat;
                        break;
                    case BorderStyle.FixedSingle:
                    case BorderStyle.Fixed3D:
                        this.TextBoxCodeNo.BorderStyle = BorderStyle.Fixed3D;
                        this.ComboBoxCodeValue.FlatStyle = FlatStyle.Standard;
                        break;
                }
            }
        }

        /// <summary>コードNOの最大入力文字数を示します。</summary>
        [Description("コードNOの最大入力文字数を示します。")]
        public int CodeNoMaxLength
        {
            set
            {
                // Limits typing in the text box; by TextBox's rules, Text set from code is not cut
                // to this length.
                this.TextBoxCodeNo.MaxLength = value;
            }

            get
            {
                return this.TextBoxCodeNo.MaxLength;
            }
        }
        
        /// <summary>選択中のテキスト値を示します。</summary>
        [Browsable(false)]
        [Description("コードNoを示します。")]
        public string CodeNo
        {
            set
            {
                // Setting the code runs the same matching as typing, so a matching item gets
                // selected and CodeNoTextChanged is raised.
                this.TextBoxCodeNo.Text = value;
            }

            get
            {
                return this.TextBoxCodeNo.Text;
            }
        }

        /// <summary>選択中のItemを示します。</summary>
        [Description("選択中のItemを示します。")]
        [Browsable(false)]
        public object SelectedItem
        {
            get
            {
                // Read-only here; selection is changed through CodeNo or SelectedIndex.
                return this.ComboBoxCodeValue.SelectedItem;
            }
        }

        /// <summary>選択中のIndexを示します。</summary>
        [Description("選択中のIndexを示します。")]
        [DefaultValue(0)]
        public int SelectedIndex
        {
            get
            {
                return this.ComboBoxCodeValue.SelectedIndex;
            }

            set
            {
                // Setting the index fires SelectedIndexChanged, which writes the new item's value
                // into the code box; -1 clears the selection and leaves an empty code.
                this.ComboBoxCodeValue.SelectedIndex = value;
            }
        }

        /// <summary>デザイナー サポートに必要なメソッドです。このメソッドの内容を変更しないでください。</summary>
        private void InitializeComponent()
        {
            this.TextBoxCodeNo = new System.Windows.Forms.TextBox();
            this.ComboBoxCodeValue = new System.Windows.Forms.ComboBox();

            this.SuspendLayout();

            // TextBoxCodeNo
            this.TextBoxCodeNo.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                        | AnchorStyles.Left)
                                        | AnchorStyles.Right;
            this.TextBoxCodeNo.Location = new System.Drawing.Point(3, 2);
            this.TextBoxCodeNo.Name = "TextBoxCodeNo";
            this.TextBoxCodeNo.Size = new System.Drawing.Size(32, 19);
            this.TextBoxCodeNo.TabIndex = 0;
            this.TextBoxCodeNo.TextChanged += new EventHandler(this.TextBoxCodeNo_TextChanged);
            this.TextBoxCodeNo.PreviewKeyDown += new PreviewKeyDownEventHandler(this.TextBoxCodeNo_PreviewKeyDown);
            this.TextBoxCodeNo.KeyDown += new KeyEventHandler(this.TextBoxCodeNo_KeyDown);
            
            // ComboBoxCodeValue
            this.ComboBoxCodeValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxCodeValue.FormattingEnabled = true;
            this.ComboBoxCodeValue.Location = new System.Drawing.Point(41, 2);
            this.ComboBoxCodeValue.Name = "ComboBoxCodeValue";
            this.ComboBoxCodeValue.Size = new System.Drawing.Size(118, 20);
            this.ComboBoxCodeValue.TabIndex = 1;
            this.ComboBoxCodeValue.SelectionChangeCommitted += new EventHandler(this.ComboBoxCodeValue_SelectionChangeCommitted);
            this.ComboBoxCodeValue.SelectedIndexChanged += new EventHandler(this.ComboBoxCodeValue_SelectedIndexChanged);
            this.ComboBoxCodeValue.PreviewKeyDown += new PreviewKeyDownEventHandler(this.ComboBoxCodeValue_PreviewKeyDown);
            this.ComboBoxCodeValue.KeyDown += new KeyEventHandler(this.ComboBoxCodeValue_KeyDown);

            // TorvoDexCodeComboBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.ComboBoxCodeValue);
            this.Controls.Add(this.TextBoxCodeNo);
            this.Name = "TorvoDexCodeComboBox";
            this.Size = new System.Drawing.Size(162, 24);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>CodeComboBox SelectedIndexChangedイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：SelectedIndexChangedイベント")]
        public event EventHandler CodeValueSelectedIndexChanged;

        /// <summary>CodeComboBox KeyDownイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：KeyDownイベント")]
        public event KeyEventHandler CodeValueKeyDown;

        /// <summary>CodeComboBox PreviewKeyDownイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：PreviewKeyDownイベント")]
        public event PreviewKeyDownEventHandler CodeValuePreviewKeyDown;

        /// <summary>CodeComboBox SelectionChangeCommittedイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：SelectionChangeCommittedイベント")]
        public event EventHandler CodeValueSelectionChangeCommitted;

        /// <summary>CodeTextBox TextChangedイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：TextChangedイベント")]
        public event EventHandler CodeNoTextChanged;

        /// <summary>CodeTextBox KeyDownイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：KeyDownイベント")]
        public event KeyEventHandler CodeNoKeyDown;

        /// <summary>CodeTextBox PreviewKeyDownイベント定義。</summary>
        [Description("TorvoDexCodeComboBox：PreviewKeyDownイベント")]
        public event PreviewKeyDownEventHandler CodeNoPreviewKeyDown;
    }
}
