using System.Drawing.Drawing2D;

namespace DrawBar
{
    /// <summary>
    /// Base for the bank patterns. Each subclass fills g_path in its constructor, and the main
    /// window fills that path in black.
    /// </summary>
    abstract class bank_parent
    {
        public GraphicsPath g_path = new GraphicsPath();

    }


}
