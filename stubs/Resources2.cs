// Stand-in for the program's hidden images and icons. It decodes nothing: every bitmap is a blank
// 16 x 16 image and every icon is made from one.
using System.Drawing;

internal static class Resources2
{
    public static Bitmap BitmapResource02() { return Blank(); }
    public static Bitmap BitmapResource12() { return Blank(); }
    public static Bitmap BitmapResource14() { return Blank(); }
    public static Bitmap BitmapResource20() { return Blank(); }
    public static Bitmap BitmapResource21() { return Blank(); }
    public static Bitmap BitmapResource28() { return Blank(); }
    public static Bitmap BitmapResource44() { return Blank(); }
    public static Bitmap BitmapResource45() { return Blank(); }
    public static Bitmap BitmapResource46() { return Blank(); }
    public static Bitmap BitmapResource47() { return Blank(); }
    public static Icon IconResource01() { return BlankIcon(); }
    public static Icon IconResource02() { return BlankIcon(); }
    public static Icon IconResource03() { return BlankIcon(); }

    private static Bitmap Blank()
    {
        return new Bitmap(16, 16);
    }

    private static Icon BlankIcon()
    {
        return Icon.FromHandle(Blank().GetHicon());
    }
}
