namespace RenveVel
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    /// <summary>オブジェクト操作クラス。</summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", 
        "SA1310:FieldNamesMustNotContainUnderscore",
        Justification = "公開関数名はWindows名と合わせます。")]
    public class ObjectUtility
    {
        /// <summary>カーソルが指す オブジェクトを指定したオブジェクトに置き換え ます。</summary>
        /// <param name="hdc">デバイス コンテキストのハンドル。</param>
        /// <param name="hgdiobj">ハンドル。</param>
        /// <returns>処理結果。</returns>
        [DllImport("gdi32.dll")]
        public static extern System.IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        /// <summary>論理ペン、ブラシ、フォント、ビットマップ、リージョン、パレットなど、
        /// GDI オブジェクトを削除し、オブジェクトで使われていたすべてのシ ステム リ
        /// ソースを開放します。</summary>
        /// <param name="hgdiobj">オブジェクトのハンドル。</param>
        /// <returns>処理結果。</returns>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hgdiobj);
    }
}
