// Stand-in for Aspose.Pdf's page resources and images: the images a loaded page draws (read
// through PdfPig) and the images added to a page, which Contents' Do operator draws.
using System;
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig.Filters;

namespace Aspose.Pdf
{
    public class Resources
    {
        public Resources(Page page) { Images = new XImageCollection(page); }
        public XImageCollection Images { get; }
    }

    public partial class XImageCollection
    {
        readonly Page page;
        /// <summary>Images added through Add, not yet drawn; Do draws them by name.</summary>
        internal readonly List<XImage> Added = new List<XImage>();
        List<XImage> loaded;
        int loadedVersion = -1;

        internal XImageCollection(Page page) { this.page = page; }

        /// <summary>The images the page draws as it was loaded, in drawing order.</summary>
        List<XImage> Loaded()
        {
            if (loaded == null || loadedVersion != page.Document.Version)
            {
                loaded = new List<XImage>();
                foreach (UglyToad.PdfPig.Content.IPdfImage image in page.Document.Pig().GetPage(page.Number).GetImages())
                    loaded.Add(new XImage("ImgLoaded" + (loaded.Count + 1), XImage.Picture(image)));
                loadedVersion = page.Document.Version;
            }
            return loaded;
        }

        public int Count { get { return Loaded().Count + Added.Count; } }

        /// <summary>Images are numbered from 1; added images follow the loaded ones.</summary>
        public XImage this[int index]
        {
            get
            {
                List<XImage> loaded = Loaded();
                if (index >= 1 && index <= loaded.Count) return loaded[index - 1];
                if (index > loaded.Count && index <= loaded.Count + Added.Count) return Added[index - loaded.Count - 1];
                throw new IndexOutOfRangeException("image " + index);
            }
        }

        public void Add(Stream image)
        {
            var ms = new MemoryStream();
            image.Position = 0;
            image.CopyTo(ms);
            Added.Add(new XImage("ImgAdded" + (Added.Count + 1), ms.ToArray()));
        }
    }

    public partial class XImage
    {
        /// <summary>The encoded picture (PNG, JPEG or any format System.Drawing reads).</summary>
        internal readonly byte[] Data;

        internal XImage(string name, byte[] data) { Name = name; Data = data; }

        /// <summary>
        /// A PDF image as an encoded picture: PdfPig's PNG of its own pixels where it can decode
        /// them; a JPEG (DCT) image is its stream passed through the filters before DCTDecode,
        /// those the document's PdfPig reading uses.
        /// </summary>
        internal static byte[] Picture(UglyToad.PdfPig.Content.IPdfImage image)
        {
            byte[] png;
            if (image.TryGetPng(out png)) return png;
            Memory<byte> data = image.RawBytes.ToArray();
            var filters = Document.PigFilters.Instance.GetFilters(image.ImageDictionary);
            for (int i = 0; i < filters.Count && !(filters[i] is DctDecodeFilter); i++)
                data = filters[i].Decode(data, image.ImageDictionary, Document.PigFilters.Instance, i);
            return data.ToArray();
        }

        public string Name { get; }

        public void Save(Stream stream, System.Drawing.Imaging.ImageFormat format)
        {
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(Data)))
                image.Save(stream, format);
        }
    }

    public partial class Page
    {
        Resources resources;
        public Resources Resources { get { return resources ?? (resources = new Resources(this)); } }
    }
}
