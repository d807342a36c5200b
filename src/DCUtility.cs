namespace RenveVel
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    /// <summary>デバイスコンテキストユーティリティ。</summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", 
        "SA1310:FieldNamesMustNotContainUnderscore",
        Justification = "公開関数名はWindows名と合わせます。")]
    public class DCUtility
    {
        /// <summary>新しいコンテキストのハンドルを返します。</summary>
        /// <param name="hwnd">ウィンドウハンドル。</param>
        /// <param name="hrgnclip">リージョンハンドル。</param>
        /// <param name="fdwOptions">コンテキスト定義。</param>
        /// <returns>処理結果。</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDCEx(IntPtr hwnd, IntPtr hrgnclip, uint fdwOptions);

        /// <summary>デバイスコンテキストの解放を行います。</summary>
        /// <param name="hwnd">ウィンドウハンドル。</param>
        /// <param name="hDC">デバイスハンドル。</param>
        /// <returns>処理結果。</returns>
        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hwnd, IntPtr hDC);

        /// <summary>デバイスに対応したメモリ デバイス コンテキストを作成します。</summary>
        /// <param name="hdc">デバイス コンテキストを示すハンドル。アプリケーションが NULL を指定した場合は、
        /// 関数がスクリーンに対応した互換性のあるデバイス コンテキストを作成します。</param>
        /// <returns>処理結果。</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>オブジェクトのウィンドウ デバイス コンテキストを取得します。</summary>
        /// <param name="hwdn">ハンドル。</param>
        /// <returns>処理結果。</returns>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hwdn);

        /// <summary>デバイスコンテキストを解放します。</summary>
        /// <param name="hwdn">デバイスコンテキストのハンドルを示します。</param>
        /// <returns>処理結果。</returns>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hwdn);

        /// <summary>WM_NCPAINT値。</summary>
        public static int WM_NCPAINT = 0x0085;

        /// <summary>WM_ERASEBKGND値。</summary>
        public static int WM_ERASEBKGND = 0x0014;

        /// <summary>WM_PAINT値。</summary>
        public static int WM_PAINT = 0x000F;
    }
}
