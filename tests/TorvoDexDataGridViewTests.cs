/*
 * Checks the grid's alternating column styles and its AddColumns and AddRows helpers. The first
 * test binds a three-column table and expects the shared OddColumnsStyle and EvenColumnsStyle
 * objects themselves to become each column's DefaultCellStyle. The second test appends rows and
 * columns, replaces them through the clear flag, and then copies columns and rows from a second
 * grid, checking that the source is left unchanged.
 */
namespace RenveVel.Tests
{
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>TorvoDexDataGridViewのテスト。</summary>
    public class TorvoDexDataGridViewTests
    {
        /// <summary>データ連結の完了時に列へ交互のスタイルが付くことを確認します。</summary>
        [Fact]
        public void AlternateColumnStylesAreSetOnDataBinding()
        {
            DataTable table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            table.Columns.Add("C");
            TorvoDexDataGridView grid = new TorvoDexDataGridView { AlternateColumnsSetting = true };
            grid.OddColumnsStyle.BackColor = Color.Honeydew;
            grid.EvenColumnsStyle.BackColor = Color.Lavender;

            using (TorvoDexForm form = Ui.Show(grid))
            {
                grid.DataSource = table;
                // Columns are generated from the table as binding completes, so messages are
                // pumped before they are counted.
                Ui.Pump();
                Assert.Equal(3, grid.Columns.Count);
                // Odd and even count from 1: indexes 0 and 2 get the odd style and index 1 the
                // even style.
                Assert.Same(grid.OddColumnsStyle, grid.Columns[0].DefaultCellStyle);
                Assert.Same(grid.EvenColumnsStyle, grid.Columns[1].DefaultCellStyle);
                Assert.Same(grid.OddColumnsStyle, grid.Columns[2].DefaultCellStyle);
            }
        }

        /// <summary>列と行がリストと別のグリッドから（その写しとして）追加され、clearFlgで先に消されることを確認します。</summary>
        [Fact]
        public void AddRowsAndColumnsAppendOrReplace()
        {
            // AllowUserToAddRows is off on both grids, so Rows.Count holds only added rows, with
            // no new-row placeholder.
            TorvoDexDataGridView grid = new TorvoDexDataGridView { AllowUserToAddRows = false };
            DataGridView source = new DataGridView { AllowUserToAddRows = false };

            using (TorvoDexForm form = Ui.Show(grid, source))
            {
                grid.AddColumns(new List<DataGridViewColumn> { new DataGridViewTextBoxColumn { Name = "A" } }, false);
                grid.AddColumns(new List<DataGridViewColumn> { new DataGridViewTextBoxColumn { Name = "B" } }, false);
                // With false the lists are appended: two column calls give A and B, and two row
                // calls give 2 + 1 = 3 rows.
                grid.AddRows(new List<DataGridViewRow> { this.Row(grid, "1"), this.Row(grid, "2") }, false);
                grid.AddRows(new List<DataGridViewRow> { this.Row(grid, "3") }, false);
                Assert.Equal(new[] { "A", "B" }, this.Names(grid));
                Assert.Equal(3, grid.Rows.Count);

                // With true the existing rows are removed first, leaving only the new row at index
                // 0.
                grid.AddRows(new List<DataGridViewRow> { this.Row(grid, "4") }, true);
                Assert.Equal("4", grid.Rows[0].Cells[0].Value);
                Assert.Equal(1, grid.Rows.Count);

                source.Columns.Add("C", "C");
                source.Rows.Add("5");
                source.Rows.Add("6");
                // The source grid's own collections are passed with true, so the old content is
                // cleared and column C with rows 5 and 6 arrives.
                grid.AddColumns(source.Columns, true);
                grid.AddRows(source.Rows, true);
                Assert.Equal(new[] { "C" }, this.Names(grid));
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("6", grid.Rows[1].Cells[0].Value);
                // Editing the grid's row leaves the source cell at 5, and the source column still
                // belongs to the source grid, so the helpers add copies rather than moving the
                // objects.
                grid.Rows[0].Cells[0].Value = "7";
                Assert.Equal("5", source.Rows[0].Cells[0].Value);
                Assert.Same(source, source.Columns[0].DataGridView);
            }
        }

        /// <summary>値を一つ持つ行を返します。</summary>
        /// <param name="grid">グリッド。</param>
        /// <param name="value">値。</param>
        /// <returns>行。</returns>
        private DataGridViewRow Row(DataGridView grid, string value)
        {
            DataGridViewRow row = new DataGridViewRow();
            // CreateCells builds one cell for each column the grid has at that moment and fills
            // them from the values in order. With columns A and B, the value lands in A and B
            // stays empty.
            row.CreateCells(grid, value);
            return row;
        }

        /// <summary>列名を返します。</summary>
        /// <param name="grid">グリッド。</param>
        /// <returns>列名。</returns>
        private List<string> Names(DataGridView grid)
        {
            List<string> names = new List<string>();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                names.Add(column.Name);
            }

            return names;
        }
    }
}
