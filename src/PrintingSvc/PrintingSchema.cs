using System.Collections.Generic;
using System.Drawing;

namespace POS.PrintingSvc
{
    /// <summary>
    /// One printed row: its font, alignment and padding, and the cells placed on it.
    /// </summary>
    public class PrintingSchema
    {
        public List<PrintingItems> printingItems { get; set; }
        public bool isUseFont { get; set; }
        public string fontName { get; set; }
        public float fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public GraphicsUnit fontSizeUnit { get; set; }
        public StringAlignment itemSA { get; set; }
        public StringAlignment itemLA { get; set; }
        public float itemYTopPadding { get; set; }
        public float itemYBottomPadding { get; set; }
    }

    /// <summary>
    /// One cell of a row: text ("txt"), an image ("img") or a line ("line").
    /// </summary>
    public class PrintingItems
    {
        public string itemDataType { get; set; }
        public object itemData { get; set; }
        public int itemWidth { get; set; }
        public int itemHeight { get; set; }
        public int itemXPosition { get; set; }
        public int itemInnerWidth { get; set; }
        public Pen itemBorder { get; set; }
    }
}
