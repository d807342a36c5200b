/*
 * Tests the composite code combo box, which holds a text field named TextBoxCodeNo and a combo box
 * named ComboBoxCodeValue and keeps them in step. Table and Bound build a three-row source with
 * codes 1 to 3, bound through ValueMember Code and DisplayMember Name. CodeBox and ValueBox reach
 * the inner controls by those names, so renaming them breaks these tests. Typing goes through
 * Ui.Send, so each test first shows the form so the handles exist.
 */
namespace RenveVel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>TorvoDexCodeComboBoxのテスト。</summary>
    public class TorvoDexCodeComboBoxTests
    {
        /// <summary>入力したコードで項目が選ばれ、選んだ項目のコードがコード欄に書かれることを確認します。</summary>
        [Fact]
        public void CodeAndValueFollowEachOther()
        {
            TorvoDexCodeComboBox codeComboBox = this.Bound(this.Table(typeof(int)));

            using (TorvoDexForm form = Ui.Show(codeComboBox))
            {
                TextBox code = this.CodeBox(codeComboBox);
                code.Clear();
                // The field is cleared and then '2' is sent as a character, giving code 2, which
                // matches the second row at index 1.
                Ui.Send(code, Ui.WM_CHAR, '2');
                Assert.Equal(1, codeComboBox.SelectedIndex);
                Assert.Equal("2", codeComboBox.CodeNo);

                // In the other direction, selecting index 2 writes that row's Code, 3, into the
                // code field.
                codeComboBox.SelectedIndex = 2;
                Assert.Equal("3", codeComboBox.CodeNo);

                // A code that matches no row is kept as typed, and the selection stays on the last
                // matched item, index 2.
                codeComboBox.CodeNo = "9";
                Assert.Equal("9", codeComboBox.CodeNo);
                Assert.Equal(2, codeComboBox.SelectedIndex);
            }
        }

        /// <summary>文字列コードの表、オブジェクトのリスト、ValueMemberのない文字列のリストでもコードで項目が選ばれることを確認します。</summary>
        [Fact]
        public void CodeMatchesRowsAndObjectProperties()
        {
            List<Fruit> fruits = new List<Fruit> { new Fruit { Code = 1, Name = "Apple" }, new Fruit { Code = 2, Name = "Banana" }, new Fruit { Code = 3, Name = "Cherry" } };
            // Three sources are tried: a string-typed Code column, objects with an int Code
            // property, and a plain string list with no ValueMember, where the test expects the
            // item text itself to act as the code.
            TorvoDexCodeComboBox rows = this.Bound(this.Table(typeof(string)));
            TorvoDexCodeComboBox objects = this.Bound(fruits);
            TorvoDexCodeComboBox strings = new TorvoDexCodeComboBox { DataSource = new List<string> { "1", "2", "3" } };

            using (TorvoDexForm form = Ui.Show(rows, objects, strings))
            {
                foreach (TorvoDexCodeComboBox codeComboBox in new[] { rows, objects, strings })
                {
                    codeComboBox.CodeNo = "3";
                    Assert.Equal(2, codeComboBox.SelectedIndex);
                    Assert.Equal("3", codeComboBox.CodeNo);
                }

                // Assert.Same requires SelectedItem to be the very Fruit instance from the list,
                // not an equal object.
                Assert.Same(fruits[2], objects.SelectedItem);
            }
        }

        /// <summary>AllClearでアイテムとコードが消えることを確認します。</summary>
        [Fact]
        public void AllClearRemovesItemsAndCode()
        {
            TorvoDexCodeComboBox codeComboBox = this.Bound(this.Table(typeof(int)));

            using (TorvoDexForm form = Ui.Show(codeComboBox))
            {
                codeComboBox.CodeNo = "2";
                // After AllClear the code text is empty, nothing is selected, and the inner combo
                // box, reached through ValueBox, holds no items.
                codeComboBox.AllClear();
                Assert.Equal(string.Empty, codeComboBox.CodeNo);
                Assert.Equal(-1, codeComboBox.SelectedIndex);
                Assert.Empty(this.ValueBox(codeComboBox).Items);
            }
        }

        /// <summary>色と枠線タイプとコード欄の設定が内部コントロールに届くことを確認します。</summary>
        [Fact]
        public void InnerLookReachesTheInnerControls()
        {
            TorvoDexCodeComboBox codeComboBox = new TorvoDexCodeComboBox();

            using (TorvoDexForm form = Ui.Show(codeComboBox))
            {
                TextBox code = this.CodeBox(codeComboBox);
                ComboBox value = this.ValueBox(codeComboBox);
                // One back colour and one fore colour are each applied to both inner controls.
                codeComboBox.CodeComboBoxBackColor = Color.Yellow;
                codeComboBox.CodeComboBoxForeColor = Color.Red;
                codeComboBox.CodeNoReadOnly = true;
                codeComboBox.CodeNoMaxLength = 4;
                Assert.Equal(new[] { Color.Yellow, Color.Yellow, Color.Red, Color.Red }, new[] { code.BackColor, value.BackColor, code.ForeColor, value.ForeColor });
                Assert.True(code.ReadOnly);
                Assert.Equal(4, code.MaxLength);

                // None maps to a flat look: the text field gets no border and the combo box gets
                // FlatStyle.Flat.
                codeComboBox.InnerBorderStyle = BorderStyle.None;
                Assert.Equal(BorderStyle.None, code.BorderStyle);
                Assert.Equal(FlatStyle.Flat, value.FlatStyle);
                // FixedSingle and Fixed3D both give a 3D text field and a Standard combo box.
                // Setting None first in each round ensures the change away from None is what gets
                // checked.
                foreach (BorderStyle style in new[] { BorderStyle.FixedSingle, BorderStyle.Fixed3D })
                {
                    codeComboBox.InnerBorderStyle = BorderStyle.None;
                    codeComboBox.InnerBorderStyle = style;
                    Assert.Equal(BorderStyle.Fixed3D, code.BorderStyle);
                    Assert.Equal(FlatStyle.Standard, value.FlatStyle);
                }
            }
        }

        /// <summary>内部コントロールのイベントが外へ伝わることを確認します。</summary>
        [Fact]
        public void InnerEventsAreRaised()
        {
            TorvoDexCodeComboBox codeComboBox = this.Bound(this.Table(typeof(int)));
            List<string> raised = new List<string>();
            codeComboBox.CodeNoTextChanged += (sender, e) => raised.Add("CodeNoTextChanged");
            codeComboBox.CodeNoKeyDown += (sender, e) => raised.Add("CodeNoKeyDown");
            codeComboBox.CodeNoPreviewKeyDown += (sender, e) => raised.Add("CodeNoPreviewKeyDown");
            codeComboBox.CodeValueSelectedIndexChanged += (sender, e) => raised.Add("CodeValueSelectedIndexChanged");
            codeComboBox.CodeValueSelectionChangeCommitted += (sender, e) => raised.Add("CodeValueSelectionChangeCommitted");
            codeComboBox.CodeValueKeyDown += (sender, e) => raised.Add("CodeValueKeyDown");
            codeComboBox.CodeValuePreviewKeyDown += (sender, e) => raised.Add("CodeValuePreviewKeyDown");

            using (TorvoDexForm form = Ui.Show(codeComboBox))
            {
                // Binding and showing may already raise events, so the list is cleared to record
                // only what follows.
                raised.Clear();
                foreach (Control control in new Control[] { this.CodeBox(codeComboBox), this.ValueBox(codeComboBox) })
                {
                    Message m = Message.Create(control.Handle, Ui.WM_KEYDOWN, new IntPtr((int)Keys.F2), IntPtr.Zero);
                    // PreProcessControlMessage raises PreviewKeyDown and Ui.Send then raises
                    // KeyDown, so each inner control yields the Preview-then-Key pair in that
                    // order.
                    control.PreProcessControlMessage(ref m);
                    Ui.Send(control, Ui.WM_KEYDOWN, (int)Keys.F2);
                }

                // ComboBox raises SelectionChangeCommitted only for user selections, so its
                // protected On method is invoked by reflection.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.ValueBox(codeComboBox), new object[] { EventArgs.Empty });
                // Setting CodeNo to 3 changes both the selection and the code text. The expected
                // list puts SelectedIndexChanged before TextChanged.
                codeComboBox.CodeNo = "3";
                Assert.Equal(
                    new[] { "CodeNoPreviewKeyDown", "CodeNoKeyDown", "CodeValuePreviewKeyDown", "CodeValueKeyDown", "CodeValueSelectionChangeCommitted", "CodeValueSelectedIndexChanged", "CodeNoTextChanged" },
                    raised);
            }
        }

        /// <summary>コード列と名前列を持つ表を返します。</summary>
        /// <param name="codeType">コード列の型。</param>
        /// <returns>表。</returns>
        private DataTable Table(Type codeType)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Code", codeType);
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(1, "Apple");
            table.Rows.Add(2, "Banana");
            table.Rows.Add(3, "Cherry");
            return table;
        }

        /// <summary>データソースに結び付けたコードコンボボックスを返します。</summary>
        /// <param name="dataSource">データソース。</param>
        /// <returns>コードコンボボックス。</returns>
        private TorvoDexCodeComboBox Bound(object dataSource)
        {
            // DataSource comes last in the initializer, after both member names are set.
            return new TorvoDexCodeComboBox { ValueMember = "Code", DisplayMember = "Name", DataSource = dataSource };
        }

        /// <summary>内部のコード欄を返します。</summary>
        /// <param name="codeComboBox">コードコンボボックス。</param>
        /// <returns>コード欄。</returns>
        private TextBox CodeBox(TorvoDexCodeComboBox codeComboBox)
        {
            // The lookup is by Name in the direct Controls collection. An unknown name yields
            // null, which the cast passes through.
            return (TextBox)codeComboBox.Controls["TextBoxCodeNo"];
        }

        /// <summary>内部の値コンボボックスを返します。</summary>
        /// <param name="codeComboBox">コードコンボボックス。</param>
        /// <returns>値コンボボックス。</returns>
        private ComboBox ValueBox(TorvoDexCodeComboBox codeComboBox)
        {
            return (ComboBox)codeComboBox.Controls["ComboBoxCodeValue"];
        }

        /// <summary>コードと名前を持つテスト用の項目。</summary>
        public class Fruit
        {
            /// <summary>コードを示します。</summary>
            public int Code { get; set; }

            /// <summary>名前を示します。</summary>
            public string Name { get; set; }
        }
    }
}
