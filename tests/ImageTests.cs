/*
 * Tests the Image and ImageList wrappers against catalogs read from a temporary folder. Each test
 * first builds the folder and loads the manager through Folder, because Item and the Catalogs
 * index read the process-wide manager. Images come from palettes' overlay images and are loaded
 * from a GDI+ bitmap's HBITMAP. Two tests walk a working sequence and check the resulting types,
 * indexes and counts. The other two check which bad inputs throw which exception, and the list
 * test also checks that its failures leave the count at one.
 */
using System;
using System.Drawing;
using Autodesk.AutoCAD.Windows.ToolPalette;
using Xunit;
using Image = Autodesk.AutoCAD.Windows.ToolPalette.Image;

namespace ToolPalette.Tests
{
    public class ImageTests
    {
        static CatalogFolder Folder()
        {
            var folder = new CatalogFolder();
            // One catalog with two palettes at a two-space indent, so Item(0) and Item(1) are the
            // two palettes.
            folder["catalogs.txt"] = "catalog 77777777-0000-0000-0000-000000000001\n  palette 77777777-0000-0000-0000-000000000002\n"
                + "  palette 77777777-0000-0000-0000-000000000003\n";
            // Loading here, with ACTC_ROOT already naming the new folder, makes Catalogs[0] the
            // catalog just written.
            ToolPaletteManager.Manager.LoadCatalogs();
            return folder;
        }

        static CatalogItem Item(int index)
        {
            return ToolPaletteManager.Manager.Catalogs[0].GetChild(index);
        }

        [Fact]
        public void ImageListAndOverlayImage()
        {
            using (Folder())
            using (var bitmap = new Bitmap(16, 16))
            {
                CatalogItem item = ToolPaletteManager.Manager.Catalogs[0];
                // A palette's overlay image starts unloaded. After Load it can become the
                // catalog's overlay, which an unloaded image cannot do, as ImageListRulesThrow
                // shows.
                Image image = Item(0).OverlayImage;
                image.Load(bitmap.GetHbitmap());
                item.OverlayImage = image;
                Assert.True(item.OverlayImage.IsLoaded);
                Image png = Item(1).OverlayImage;
                png.Load(bitmap.GetHbitmap());
                png.ConvertTo(ImageType.Png, false);

                // Add for the light theme returns 0 and Add for the dark theme returns 1, and each
                // new entry reads back the added image for both themes. SetImage on entry 1
                // replaces only its light image and leaves the Png for dark.
                ImageList images = item.ImageList;
                Assert.Equal(0, images.Add(image, false));
                Assert.Equal(1, images.Add(png, true));
                Assert.Equal(ImageType.Bitmap, images.GetImage(0, true).Type);
                Assert.Equal(ImageType.Png, images.GetImage(1, false).Type);
                images.SetImage(1, image);
                Assert.Equal(ImageType.Bitmap, images.GetImage(1, false).Type);
                Assert.Equal(ImageType.Png, images.GetImage(1, true).Type);
                // UpdateImage finds image at entry 0 for the dark theme and returns 0. Converting
                // that dark image to Gif leaves the light one a Bitmap, so the two themes hold
                // separate images. Since png is no longer any entry's light image, the next
                // UpdateImage appends it as entry 2.
                Assert.Equal(0, images.UpdateImage(image, true));
                images.GetImage(0, true).ConvertTo(ImageType.Gif, false);
                Assert.Equal(ImageType.Bitmap, images.GetImage(0, false).Type);
                Assert.Equal(2, images.UpdateImage(png, false));
                images.LoadImageW(0, true);
                images.ImageOptions = ImageOptionFlags.RenderBitmapOpaque | ImageOptionFlags.UserOverride;
                Assert.Equal(ImageOptionFlags.RenderBitmapOpaque | ImageOptionFlags.UserOverride, images.ImageOptions);

                // Three entries minus one leaves two.
                images.Delete(0);
                Assert.Equal(2, images.Count);
                images.DeleteAllImages();
                Assert.Equal(0, images.Count);
            }
        }

        [Fact]
        public void ImageListRulesThrow()
        {
            using (Folder())
            {
                ImageList images = ToolPaletteManager.Manager.Catalogs[0].ImageList;
                Image notLoaded = Item(0).OverlayImage;
                Assert.Throws<ArgumentNullException>(() => images.Add(null, false));
                // Adding an unloaded image is allowed, but loading that entry's image then fails
                // natively.
                Assert.Equal(0, images.Add(notLoaded, false));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => images.LoadImageW(0, false));
                Assert.Throws<ArgumentNullException>(() => images.SetImage(0, null));
                // With one entry, any index outside 0 to Count minus one throws
                // ArgumentOutOfRangeException rather than the runtime's Exception.
                Assert.Throws<ArgumentOutOfRangeException>(() => images.GetImage(1, false));
                Assert.Throws<ArgumentOutOfRangeException>(() => images.SetImage(-1, notLoaded));
                Assert.Throws<ArgumentOutOfRangeException>(() => images.Delete(1));
                Assert.Throws<ArgumentOutOfRangeException>(() => images.LoadImageW(1, false));
                // 4 is not an ImageOption bit.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => images.ImageOptions = (ImageOptionFlags)4);
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => Item(1).OverlayImage = notLoaded);
                // None of the failed calls added or removed an entry.
                Assert.Equal(1, images.Count);
            }
        }

        [Fact]
        public void ImageLoadConvertDraw()
        {
            using (Folder())
            using (var bitmap = new Bitmap(16, 16))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // A fresh overlay image reports Uninitialized for both types and is not loaded
                // until Load.
                Image image = Item(0).OverlayImage;
                Assert.Equal(ImageType.Uninitialized, image.Type);
                Assert.Equal(ImageType.Uninitialized, image.SaveType);
                Assert.False(image.IsLoaded);
                image.Load(bitmap.GetHbitmap());
                Assert.True(image.IsLoaded);
                Assert.Equal(ImageType.Bitmap, image.Type);
                image.SaveType = ImageType.Png;
                Assert.Equal(ImageType.Png, image.SaveType);
                image.ConvertTo(ImageType.Jpeg, true);
                Assert.Equal(ImageType.Jpeg, image.Type);
                // Drawing a loaded image into the 16 by 16 bitmap from the origin must not throw.
                image.Draw(graphics, new Rectangle(0, 0, 16, 16), DrawImageOption.Normal, false);
            }
        }

        [Fact]
        public void ImageRulesThrow()
        {
            using (Folder())
            using (var bitmap = new Bitmap(16, 16))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Image image = Item(0).OverlayImage;
                // Null arguments throw ArgumentNullException. Native refusals, such as drawing or
                // converting an unloaded image or saving as Uninitialized, throw the runtime's
                // Exception.
                Assert.Throws<ArgumentNullException>(() => image.Load(IntPtr.Zero));
                Assert.Throws<ArgumentNullException>(() => image.Draw(null, Rectangle.Empty, DrawImageOption.Normal, false));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => image.Draw(graphics, new Rectangle(0, 0, 16, 16), DrawImageOption.Normal, false));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => image.ConvertTo(ImageType.Png, false));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => image.SaveType = ImageType.Uninitialized);
                image.Load(bitmap.GetHbitmap());
                // 9 is past Tiff, the highest ImageType, so even a loaded image refuses it.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => image.ConvertTo((ImageType)9, false));
            }
        }
    }
}
