/*
 * Lists a fixed palette of 512 colors in a read-only drop-down and owner-draws each entry as a
 * black-bordered swatch filled with its color, overlaid with hex text in the complementary color.
 * ColorComboItem builds that text from Color.Name when it is created. The constructor fills Items
 * with one ColorComboItem per color, and OnDrawItem casts each entry back to that type, so Items
 * should hold only ColorComboItem objects.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Framework.Controls
{
    /// <summary>
    /// The Item in ComboBox contain a icon and a string which indicates
    /// a color.
    /// </summary>
    public sealed class ColorComboItem
    {
        private Color nItemColor;
        private string nColorName;
        private string nText = "";

        public ColorComboItem(Color Color)
        {
            nItemColor = Color;
            // For a color made with FromArgb, Name is the eight-digit ARGB hex, so dropping two
            // characters leaves RGB: (32, 64, 0) gives "ff204000", then "204000", and Text
            // "#204000". Setting Color later does not update Text.
            nColorName = nItemColor.Name.Substring(2,
                nItemColor.Name.Length - 2);
            nText = "#" + nColorName;
        }

        //改变颜色
        public Color Color
        {
            set { nItemColor = value; }
            get { return nItemColor; }
        }

        //改变描述
        public string Text
        {
            set { nText = value; }
            get { return nText; }
        }
    }

    //定义颜色下拉框组件
    public class ColorComboBox : ComboBox
    {
		/// <summary>
		/// Width OnDrawItem sets aside for the item text; the text starts at (bounds width - 50) /
		/// 2, which centers a 50-pixel block.
		/// </summary>
		private const int TEXT_LEN = 50;
		private const int DISTANCE_TOTEXT = 2;
		private const int BORDER_WIDTH = 1;
		private System.ComponentModel.IContainer components;

        public ColorComboBox()
        {
            InitializeComponent();

            //指定下拉框类型为不可编辑
            this.DropDownStyle = ComboBoxStyle.DropDownList;

            //指定下来框绘制方式为列表框项目指定了字符串不确定尺寸，但所有元素高度相同
            this.DrawMode = DrawMode.OwnerDrawFixed;

            // Steps of 32 give 0, 32, ..., 224 per channel, because 256 ends the loop, so there
            // are 8 x 8 x 8 = 512 items and 255 itself never appears.
            for (int r = 0; r <= 255; r += 32)
                for (int g = 0; g <= 255; g += 32)
                    for (int b = 0; b <= 255; b += 32)
                    {
                        ColorComboItem Item = new ColorComboItem(
							Color.FromArgb(r, g, b));
                        Items.Add(Item);
                    }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容.
        /// </summary>
        private void InitializeComponent()
        {
			this.DropDownWidth = 120;
			this.Size = new System.Drawing.Size(120, 24);
            components = new System.ComponentModel.Container();
        }
        #endregion

        //重写OnDrawItem
        #region OnDrawItem
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //绘制背景
            e.DrawBackground();

            //绘制焦点
            e.DrawFocusRectangle();

            //绘制信息
            if (e.Index >= 0)
            {
                ColorComboItem Item = (ColorComboItem)this.Items[e.Index];

                //定义绘制颜色矩形的框,定义大小
                int iStartX = e.Bounds.X;
                int iStartY = e.Bounds.Y;
                int iWidth = e.Bounds.Width;
                int iHeight = e.Bounds.Height;
				// The swatch starts one pixel above and left of the item bounds and is 3 pixels
				// narrower and 2 shorter, e.g. bounds (0, 15, 120, 15) give (-1, 14, 117, 13).
				Rectangle rectColor = new Rectangle(
					iStartX - BORDER_WIDTH,
					iStartY - BORDER_WIDTH,
					iWidth - BORDER_WIDTH - DISTANCE_TOTEXT,
					iHeight - BORDER_WIDTH - BORDER_WIDTH);
                
                //定义矩形的边框,采用黑笔
                Pen P = new Pen(Color.Black);

                //定义矩形的填充刷子
                SolidBrush Brush = new SolidBrush(Item.Color);

                //绘制矩形框
                e.Graphics.FillRectangle(Brush, rectColor);
                e.Graphics.DrawRectangle(P, rectColor);

                //绘制文本，颜色采用颜色互补原理显示
                Color cfont = Color.FromArgb(
					255 - Item.Color.R,
					255 - Item.Color.G,
					255 - Item.Color.B);
                // The text color is each channel subtracted from 255, e.g. swatch (32, 64, 0) gets
                // text (223, 191, 255), so it contrasts with the fill.
                e.Graphics.DrawString(Item.Text.ToUpper(), 
					this.Font,
                    new SolidBrush(cfont),
                    (e.Bounds.Width - TEXT_LEN) / 2, e.Bounds.Y);
            }

            //默认跳转到第一个项
            else
                this.SelectedItem = this.Items[0];

            // Runs after the custom painting so DrawItem subscribers still get the event; when
            // Index is negative, the branch above has already selected the first item.
            base.OnDrawItem(e);
        }
        #endregion
    }
}
