/*
 * Declares plain value types for a page layout. TableLayoutInfo holds a page number, table
 * rectangles in both image and page coordinates, character and image rectangles, page and image
 * sizes, the X and Y factors, and node lists keyed by float. Each XmlNodeInfo carries a text or
 * image kind, a rectangle, font details and content.
 */
using System.Collections.Generic;
using System.Drawing;

namespace AsposeConverter
{
    struct TableLayoutInfo
    {
        public int pageNo;
        public RectangleF[] innerTableRectsInImg;
        public RectangleF[] extTableRectsInImg;
        public RectangleF[] innerTableRectsInPage;
        public RectangleF[] extTableRectsInPage;
        public RectangleF[] charRectInPage;
        public RectangleF[] imgRectInPage;
        public float pageHeight;
        public float pageWidth;
        public float imgHeight;
        public float imgWidth;
        public float factorX;
        public float factorY;
        public Dictionary<float, List<XmlNodeInfo>> xmls;
    }

    struct XmlNodeInfo
    {
        public XmlNodeType type;
        public RectangleF rect;
        public float fontSize;
        public string fontFace;
        public string fontSrc;
        public string fontColor;
        public string content;
        public string imgSrc;
    }
    enum XmlNodeType
    {
        XNT_TEXT,
        XNT_IMG,
    }
}
