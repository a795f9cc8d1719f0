/*
 * Reads screen size and DPI from the Win32 screen device context through GetDC, GetDeviceCaps and
 * ReleaseDC, and derives display scaling from them. Each property gets its own DC and releases it
 * before returning, so values are read fresh on every access and nothing is cached. Scale factors
 * compare the physical desktop size with the logical size the process sees.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ValraNia.Utils.Utils
{
    /// <summary>
    /// 屏幕参数
    /// </summary>
    public class ScreenParameters
    {
        private const int HORZRES = 8;//桌面宽度值
        private const int VERTRES = 10;//桌面高度值
        private const int LOGPIXELSX = 88;//每英寸DPI
        private const int LOGPIXELSY = 90;
        /// <summary>
        /// DESKTOPVERTRES and DESKTOPHORZRES give the physical pixel size even when HORZRES and
        /// VERTRES report a scaled logical size to the process.
        /// </summary>
        private const int DESKTOPVERTRES = 117;//实际高
        private const int DESKTOPHORZRES = 118;//实际宽

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);

        /// <summary>
        /// 桌面大小
        /// </summary>
        public static Size WorkingArea
        {
            get
            {
                // Passing IntPtr.Zero returns the DC of the whole screen, which must be released
                // with ReleaseDC after use.
                IntPtr hDc = GetDC(IntPtr.Zero);
                Size workingArea = new Size();
                workingArea.Width = GetDeviceCaps(hDc, HORZRES);
                workingArea.Height = GetDeviceCaps(hDc, VERTRES);
                ReleaseDC(IntPtr.Zero, hDc);
                return workingArea;
            }
        }

        /// <summary>
        /// 获取水平每英寸多少个像素点
        /// </summary>
        public static int DpiX
        {
            get
            {
                IntPtr hDc = GetDC(IntPtr.Zero);
                int dpiX = GetDeviceCaps(hDc, LOGPIXELSX);
                ReleaseDC(IntPtr.Zero, hDc);
                return dpiX;
            }
        }

        /// <summary>
        /// 获取垂直每英寸多少个像素点
        /// </summary>
        public static int DpiY
        {
            get
            {
                IntPtr hDc = GetDC(IntPtr.Zero);
                int dpiY = GetDeviceCaps(hDc, LOGPIXELSY);
                ReleaseDC(IntPtr.Zero, hDc);
                return dpiY;
            }
        }

        /// <summary>
        /// 桌面实际大小
        /// </summary>
        public static Size DESKTOP
        {
            get
            {
                IntPtr hDc = GetDC(IntPtr.Zero);
                Size real = new Size();
                real.Width = GetDeviceCaps(hDc, DESKTOPHORZRES);
                real.Height = GetDeviceCaps(hDc, DESKTOPVERTRES);
                ReleaseDC(IntPtr.Zero, hDc);
                return real;
            }
        }

        /// <summary>
        /// 横向缩放比例
        /// </summary>
        public static float ScaleX
        {
            get
            {
                IntPtr hDc = GetDC(IntPtr.Zero);
                // For example, a physical width of 1920 and a logical width of 1536 give 1920 /
                // 1536 = 1.25. When both widths are equal the result is 1.0.
                float scaleX = (float)GetDeviceCaps(hDc, DESKTOPHORZRES) / (float)GetDeviceCaps(hDc, HORZRES);
                ReleaseDC(IntPtr.Zero, hDc);
                return scaleX;
            }
        }

        /// <summary>
        /// 纵向缩放比例
        /// </summary>
        public static float ScaleY
        {
            get
            {
                IntPtr hDc = GetDC(IntPtr.Zero);
                float scaleY = (float)GetDeviceCaps(hDc, DESKTOPVERTRES) / (float)GetDeviceCaps(hDc, VERTRES);
                ReleaseDC(IntPtr.Zero, hDc);
                return scaleY;
            }
        }

        /// <summary>
        /// 缩放百分比
        /// </summary>
        public static float ScalePercent
        {
            get
            {
                // Returns a ratio against 96 DPI rather than a percentage: a DpiX of 120 yields
                // 1.25, and 96 yields 1.0.
                return (float)DpiX / 96;
            }
        }
    }
}
