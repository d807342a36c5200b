/*
 * Builds one window that hosts one of each library control with sample settings, then runs it as
 * the application's message loop. Main sets up the form's close confirmation first and then each
 * child control. A single three-row DataTable is shared by the code combo box and the grid. All
 * children are added in one AddRange call before Application.Run blocks until the form closes.
 */
namespace RenveVel.Example
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>ライブラリの各コントロールを一つずつ載せたフォームを表示する例です。</summary>
    public static class Program
    {
        /// <summary>アプリケーションのエントリ ポイントです。</summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();

            TorvoDexForm form = new TorvoDexForm();
            form.ClientSize = new Size(420, 300);
            form.EnabledBackColor = Color.Silver;
            // With ShowClosingMessage on, closing asks a Question with the title and text below.
            // ClosingResultType.No names the answer that keeps the form open, as TorvoDexFormTests
            // checks.
            form.ShowClosingMessage = true;
            form.ClosingType = ClosingType.Question;
            form.ClosingResultType = ClosingResultType.No;
            form.ClosingTitle = "確認";
            form.ClosingMessage = "閉じますか？";

            RenveVel panel = new RenveVel();
            panel.Bounds = new Rectangle(10, 10, 120, 30);
            panel.BorderColor = Color.Red;
            panel.EnabledBackColor = Color.Gray;
            // EnabledBackColor is set before disabling, the order the tests need for Gray to show
            // while the panel is disabled.
            panel.Enabled = false;

            TorvoDexTextBox textBox = new TorvoDexTextBox();
            textBox.Bounds = new Rectangle(140, 10, 120, 20);
            textBox.BorderColor = Color.Blue;
            textBox.SelectionBackColor = Color.LightYellow;
            textBox.SelectionForeColor = Color.DarkBlue;
            textBox.EnabledBackColor = Color.Gray;
            // Keys.X blocks both x and X from being typed, as IgnoreKeyBlocksThatLetter checks for
            // A.
            textBox.IgnoreKey = Keys.X;
            textBox.SelectAllText = true;
            // With the default DecimalType, 1234.5 shows as 1,234.50 under en-US. The second
            // argument is the text the tests see when the value is null.
            textBox.SetNumberFormatText(1234.5m, string.Empty);

            TorvoDexComboBox comboBox = new TorvoDexComboBox();
            comboBox.Bounds = new Rectangle(270, 10, 140, 20);
            comboBox.BorderColor = Color.Green;
            comboBox.SelectionBackColor = Color.LightCyan;
            // SetTopBlank is set before AddItems, so the list starts with one empty item that is
            // selected, giving three items here.
            comboBox.SetTopBlank = true;
            comboBox.AddItems(new List<object> { "Apple", "Banana" });

            // Code is an int column, so typing 2 in the code field selects the Banana row.
            DataTable table = new DataTable();
            table.Columns.Add("Code", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(1, "Apple");
            table.Rows.Add(2, "Banana");
            table.Rows.Add(3, "Cherry");

            TorvoDexCodeComboBox codeComboBox = new TorvoDexCodeComboBox();
            codeComboBox.Location = new Point(10, 50);
            codeComboBox.ValueMember = "Code";
            codeComboBox.DisplayMember = "Name";
            codeComboBox.DataSource = table;

            TorvoDexDataGridView grid = new TorvoDexDataGridView();
            grid.Bounds = new Rectangle(10, 90, 400, 200);
            grid.BorderColor = Color.Orange;
            // Binding gives odd-counted columns OddColumnsStyle and even ones EvenColumnsStyle.
            // With this table, Code (index 0) is Honeydew and Name (index 1) is Lavender.
            grid.AlternateColumnsSetting = true;
            grid.OddColumnsStyle.BackColor = Color.Honeydew;
            grid.EvenColumnsStyle.BackColor = Color.Lavender;
            grid.DataSource = table;

            // Controls are added before Application.Run shows the form and blocks until it is
            // closed.
            form.Controls.AddRange(new Control[] { panel, textBox, comboBox, codeComboBox, grid });
            Application.Run(form);
        }
    }
}
