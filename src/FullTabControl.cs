/*
 * A TabControl whose page area reaches closer to its edges: the base rectangle starts 3 pixels
 * further left, keeps its right edge and extends 2 pixels lower.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TeklaForm
{
    /// <summary>
    /// 全填充的tabcontrol
    /// </summary>
    public class FullTabControl : TabControl
    {
        public override Rectangle DisplayRectangle
        {
            get
            {
                var rectangle = base.DisplayRectangle;
                return new Rectangle(rectangle.Left - 3, rectangle.Top, rectangle.Width + 3, rectangle.Height + 2);
            }
        }
    }
}
