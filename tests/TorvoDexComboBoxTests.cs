/*
 * Checks that AddItems appends to a combo box from either a List of objects or another combo box's
 * Items collection, and how SetTopBlank changes the result. Items copies the collection into an
 * array so whole lists can be compared at once.
 */
namespace RenveVel.Tests
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>TorvoDexComboBoxのアイテム追加のテスト。</summary>
    public class TorvoDexComboBoxTests
    {
        /// <summary>リストと別のコンボボックスのItemsから追加され、SetTopBlankで空白が先頭で選択されることを確認します。</summary>
        [Fact]
        public void AddItemsAppendsWithATopBlank()
        {
            TorvoDexComboBox comboBox = new TorvoDexComboBox();
            ComboBox source = new ComboBox();
            source.Items.AddRange(new object[] { "C", "D" });

            using (TorvoDexForm form = Ui.Show(comboBox, source))
            {
                // Without SetTopBlank, nothing is selected after adding.
                comboBox.AddItems(new List<object> { "A", "B" });
                Assert.Equal(new object[] { "A", "B" }, this.Items(comboBox));
                Assert.Equal(-1, comboBox.SelectedIndex);

                comboBox.SetTopBlank = true;
                // With SetTopBlank on, C and D are appended and the list starts with one empty
                // string. The result is five items, with the blank at index 0 selected.
                comboBox.AddItems(source.Items);
                Assert.Equal(new object[] { string.Empty, "A", "B", "C", "D" }, this.Items(comboBox));
                Assert.Equal(0, comboBox.SelectedIndex);
            }
        }

        /// <summary>コンボボックスのアイテムを配列で返します。</summary>
        /// <param name="comboBox">コンボボックス。</param>
        /// <returns>アイテム。</returns>
        private object[] Items(ComboBox comboBox)
        {
            object[] items = new object[comboBox.Items.Count];
            comboBox.Items.CopyTo(items, 0);
            return items;
        }
    }
}
