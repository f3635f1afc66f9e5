/*
 * Tests CatalogItem trees and item state against catalog files written into a temporary folder.
 * Each test writes catalogs.txt, where each line names an item type and a GUID, indented two
 * spaces per level, with optional key=value attributes. It then loads the file through LoadCatalog
 * and works on Catalogs[0]. The tree tests move, insert and delete children and check counts,
 * parents and refusals. The state tests cover access rights, options, refresh, links, target
 * products, new IDs, file deletion and what a save writes to disk, and the last test checks that a
 * bad line fails the whole load.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.Windows.ToolPalette;
using Xunit;

namespace ToolPalette.Tests
{
    public class ItemTests
    {
        const string CatalogId = "55555555-0000-0000-0000-000000000001";
        const string PaletteId = "55555555-0000-0000-0000-000000000002";
        const string Tool1 = "55555555-0000-0000-0000-000000000003";
        const string Tool2 = "55555555-0000-0000-0000-000000000004";
        const string CategoryId = "55555555-0000-0000-0000-000000000005";

        /// <summary>
        /// LoadLinks is the default, so linked palettes come in with their content.
        /// ItemStateAndFiles passes LoadImages instead, so that its link starts unloaded.
        /// </summary>
        static CatalogItem LoadCatalog(LoadFlags flags = LoadFlags.LoadLinks)
        {
            ToolPaletteManager.Manager.LoadCatalogs(CatalogTypeFlags.Catalog, flags);
            return ToolPaletteManager.Manager.Catalogs[0];
        }

        static CatalogFolder TreeFolder()
        {
            var folder = new CatalogFolder();
            // The catalog holds the palette and then the category, and the palette holds Tool1 and
            // then Tool2.
            folder["catalogs.txt"] = "catalog " + CatalogId + "\n  palette " + PaletteId + "\n    tool " + Tool1
                + "\n    tool " + Tool2 + "\n  category " + CategoryId + "\n";
            return folder;
        }

        [Fact]
        public void ItemTreeFromFile()
        {
            using (TreeFolder())
            {
                CatalogItem catalog = LoadCatalog();
                CatalogItem palette = catalog.GetChild(0);
                CatalogItem tool2 = palette.GetChild(1);
                Assert.IsType<Catalog>(catalog);
                Assert.IsType<Palette>(palette);
                Assert.IsType<Tool>(palette.GetChild(0));
                Assert.Equal(new Guid(Tool2), tool2.ID);
                Assert.True(palette.HasChildren);
                Assert.Equal(1, catalog.GetChildCountFor(CatalogItemType.ItemPalette));
                // Start index 0 searches after the palette and finds the category at index 1.
                Assert.Equal(new Guid(CategoryId), catalog.GetNextChild(0, CatalogItemType.ItemCategory).ID);
                Assert.Equal(new Guid(CatalogId), tool2.Root.ID);
                Assert.True(catalog.IsRoot);
                Assert.False(tool2.IsRoot);

                // Detaching leaves the palette with one child and tool2 without a parent.
                // Inserting at 0 makes the catalog [tool2, palette, category]. Setting Parent
                // moves tool2 back, so both counts return to 2.
                palette.DetachChild(tool2);
                Assert.Null(tool2.Parent);
                Assert.Equal(0, catalog.InsertChild(0, tool2));
                Assert.Equal(new Guid(CatalogId), tool2.Parent.ID);
                tool2.Parent = palette;
                Assert.Equal(2, palette.ChildCount);
                Assert.Equal(2, catalog.ChildCount);

                // The catalog is [palette, category] again, so index 1 is the category. AddChild
                // returns its new index, 2, and takes it out of the catalog.
                CatalogItem category = catalog.GetChild(1);
                Assert.Equal(2, palette.AddChild(category));
                Assert.Equal(1, catalog.ChildCount);
                palette.DeleteChild(category);
                Assert.Equal(2, palette.ChildCount);
                palette.DeleteAllChildren();
                Assert.False(palette.HasChildren);
            }
        }

        [Fact]
        public void TreeRulesRefuseOrThrow()
        {
            using (TreeFolder())
            {
                CatalogItem catalog = LoadCatalog();
                CatalogItem palette = catalog.GetChild(0);
                CatalogItem tool = palette.GetChild(0);
                // The palette has two children, so index 2 is past the end. Starting the search
                // after the last child, index 1, is also out of range.
                Assert.Throws<ArgumentOutOfRangeException>(() => palette.GetChild(2));
                Assert.Throws<ArgumentOutOfRangeException>(() => palette.GetNextChild(1, CatalogItemType.ItemTool));
                // AddChild reports a refusal as -1 rather than throwing.
                Assert.Equal(-1, tool.AddChild(catalog));
                // tool is the palette's child, not the catalog's, so deleting it from the catalog
                // throws.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => catalog.DeleteChild(tool));
                // With Read access the palette refuses a new child and keeps its two.
                palette.AccessRight = AccessRight.Read;
                Assert.Equal(-1, palette.AddChild(catalog.GetChild(1)));
                Assert.Equal(2, palette.ChildCount);
            }
        }

        [Fact]
        public void ItemStateAndFiles()
        {
            using (var folder = new CatalogFolder())
            {
                // products=A;B gives two target products, image= and overlay= name image files,
                // and link= points the palette at p.txt for its content.
                folder["catalogs.txt"] = "catalog " + CatalogId + " products=A;B image=c.png overlay=o.png\n  palette " + PaletteId
                    + " link=p.txt image=p.png\n";
                folder["p.txt"] = "tool " + Tool1 + "\n";
                folder["c.png"] = folder["o.png"] = folder["p.png"] = "image";
                CatalogItem catalog = LoadCatalog(LoadFlags.LoadImages);
                CatalogItem palette = catalog.GetChild(0);

                // A freshly loaded item is not user-modified; changing the access right marks it
                // as modified.
                Assert.False(catalog.IsUserModified());
                catalog.AccessRight = AccessRight.ReadOnlyFile;
                Assert.True(catalog.IsReadOnly);
                Assert.True(catalog.IsUserModified());
                catalog.ItemOptions = ItemOptionFlags.SupportsAutoImage | ItemOptionFlags.MenuSetImage;
                Assert.Equal(ItemOptionFlags.SupportsAutoImage | ItemOptionFlags.MenuSetImage, catalog.ItemOptions);
                catalog.Refresh = true;
                catalog.AutoRefresh = true;
                Assert.True(catalog.Refresh && catalog.AutoRefresh);
                // Only the linked palette can refresh; the catalog cannot, even with both refresh
                // flags set.
                Assert.False(catalog.CanRefresh);

                Assert.True(palette.IsLink && palette.CanRefresh);
                // The load used LoadImages only, so the link stays unloaded until LoadLink reads
                // p.txt.
                Assert.False(palette.IsLinkLoaded);
                palette.LoadLink();
                Assert.True(palette.IsLinkLoaded);
                Assert.Equal(new Guid(Tool1), palette.GetChild(0).ID);

                // Deleting product 0 of A;B leaves one product.
                catalog.DeleteTargetProduct(0);
                Assert.Equal(1, catalog.TargetProductCount);
                // recursive gives the palette a new ID as well.
                catalog.AssignNewId(true);
                Assert.NotEqual(new Guid(CatalogId), catalog.ID);
                Assert.NotEqual(new Guid(PaletteId), palette.ID);

                // The recursive delete removes both the catalog's and the palette's image files.
                // The overlay delete is not recursive and removes o.png.
                catalog.DeleteImageFile(true);
                catalog.DeleteOverlayImageFile(false);
                Assert.False(File.Exists(Path.Combine(folder.Root, "c.png")) || File.Exists(Path.Combine(folder.Root, "p.png")));
                Assert.False(File.Exists(Path.Combine(folder.Root, "o.png")));
                palette.DeleteLinkFile(false);
                Assert.False(File.Exists(Path.Combine(folder.Root, "p.txt")));
            }
        }

        [Fact]
        public void LinksSaveAsLinksOrEmbedded()
        {
            using (var folder = new CatalogFolder())
            {
                folder["catalogs.txt"] = "catalog " + CatalogId + "\n  palette " + PaletteId + " link=p.txt\n";
                folder["p.txt"] = "tool " + Tool1 + "\n";
                CatalogItem palette = LoadCatalog().GetChild(0);
                Assert.True(palette.IsLinkLoaded);
                palette.GetChild(0).AssignNewId(false);
                // SaveLinksAsLinks writes the tool's new ID into p.txt and clears the palette's
                // user-modified state. SaveLinksAsEmbedded then writes the tool into catalogs.txt
                // at four spaces, its depth under the palette, and the palette stops being a link.
                ToolPaletteManager.Manager.SaveCatalogs(CatalogTypeFlags.Catalog, SaveFlags.SaveLinksAsLinks);
                Assert.Contains(palette.GetChild(0).ID.ToString(), folder["p.txt"]);
                Assert.False(palette.IsUserModified());

                ToolPaletteManager.Manager.SaveCatalogs(CatalogTypeFlags.Catalog, SaveFlags.SaveLinksAsEmbedded);
                Assert.False(palette.IsLink);
                Assert.Contains("    tool " + palette.GetChild(0).ID, folder["catalogs.txt"]);
            }
        }

        [Fact]
        public void StateRulesThrow()
        {
            using (var folder = new CatalogFolder())
            {
                folder["catalogs.txt"] = "catalog " + CatalogId + " products=A\n";
                CatalogItem catalog = LoadCatalog();
                // Each of these throws: 3 is not a single access right, 32 is not an option bit,
                // index 1 is past the only product, and the catalog is not a link. The access
                // right stays at its loaded ReadWrite.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => catalog.AccessRight = (AccessRight)3);
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => catalog.ItemOptions = (ItemOptionFlags)32);
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => catalog.DeleteTargetProduct(1));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => catalog.LoadLink());
                Assert.Equal(AccessRight.ReadWrite, catalog.AccessRight);
            }
        }

        [Fact]
        public void MalformedLineFailsTheLoad()
        {
            using (var folder = new CatalogFolder())
            {
                // A three-space indent under the catalog, an access value of 3 and the unknown
                // type word shelf each fail the load with the runtime's Exception.
                folder["catalogs.txt"] = "catalog " + CatalogId + "\n   palette " + PaletteId + "\n";
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => LoadCatalog());
                folder["catalogs.txt"] = "catalog " + CatalogId + " access=3\n";
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => LoadCatalog());
                folder["catalogs.txt"] = "shelf " + CatalogId + "\n";
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => LoadCatalog());
            }
        }
    }
}
