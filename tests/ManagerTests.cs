/*
 * Exercises the catalog lists held by ToolPaletteManager.Manager against a temporary
 * CatalogFolder, whose indexer maps file names to their text. Each test builds the folder with
 * Folder() inside a using block. It then loads, edits, saves and reloads through the one shared
 * manager, and reads the folder text back to check what a save wrote. Catalog files use "catalog
 * <id>" lines with indented child lines. The parameterless LoadCatalogs fills both Catalogs and
 * StockToolCatalogs, while the flagged overloads load only the named types.
 */
using System;
using System.Collections;
using System.Linq;
using Autodesk.AutoCAD.Windows.ToolPalette;
using Xunit;

namespace ToolPalette.Tests
{
    public class ManagerTests
    {
        const string Catalog1 = "11111111-0000-0000-0000-000000000001";
        const string Stock1 = "22222222-0000-0000-0000-000000000001";
        const string Stock2 = "22222222-0000-0000-0000-000000000002";
        const string Shapes1 = "33333333-0000-0000-0000-000000000001";

        /// <summary>
        /// catalogs.txt holds one catalog with a palette beneath it, stocktools.txt holds two stock
        /// catalogs split by a blank line, and shapes.txt holds the shape catalog; the tests below
        /// expect one, two and one of these.
        /// </summary>
        static CatalogFolder Folder()
        {
            var folder = new CatalogFolder();
            folder["catalogs.txt"] = "# registered\ncatalog " + Catalog1 + "\n  palette 11111111-0000-0000-0000-0000000000a1\n";
            folder["stocktools.txt"] = "catalog " + Stock1 + "\n\ncatalog " + Stock2 + "\n";
            folder["shapes.txt"] = "catalog " + Shapes1 + "\n";
            return folder;
        }

        [Fact]
        public void LoadChangeSaveAndLoadAgain()
        {
            using (var folder = Folder())
            {
                var manager = ToolPaletteManager.Manager;
                manager.LoadCatalogs();
                Assert.Equal(1, manager.Catalogs.Count);
                // The save comes before the unload so that the reload below reads a file from
                // which Stock1 is already gone.
                manager.StockToolCatalogs.Remove(new Guid(Stock1));
                manager.SaveCatalogs();
                manager.UnloadCatalogs();
                Assert.Equal(0, manager.StockToolCatalogs.Count);

                // Loading only the stock type leaves Catalogs empty after the unload above, and
                // only Stock2 comes back, which shows that the earlier save kept the removal.
                manager.LoadCatalogs(CatalogTypeFlags.StockToolCatalog, LoadFlags.LoadLinks);
                Assert.Equal(new[] { new Guid(Stock2) }, manager.StockToolCatalogs.Cast<CatalogItem>().Select(c => c.ID));
                Assert.Equal(0, manager.Catalogs.Count);
                manager.SaveCatalogs(CatalogTypeFlags.StockToolCatalog, SaveFlags.SaveLinksAsLinks);
                // The folder text is read back directly to confirm that the links-as-links save
                // did not write Stock1 again.
                Assert.DoesNotContain(Stock1, folder["stocktools.txt"]);
                manager.UnloadCatalogs(CatalogTypeFlags.StockToolCatalog);
                Assert.Equal(0, manager.StockToolCatalogs.Count);
            }
        }

        [Fact]
        public void CatalogListsCountIndexEnumerateCopyAddRemoveFind()
        {
            using (Folder())
            {
                var manager = ToolPaletteManager.Manager;
                manager.LoadCatalogs(CatalogTypeFlags.Catalog | CatalogTypeFlags.StockToolCatalog | CatalogTypeFlags.ShapeCatalog, LoadFlags.LoadLinks);
                var stock = manager.StockToolCatalogs;
                Assert.Equal(2, stock.Count);
                Assert.Equal(new Guid(Stock2), stock[1].ID);
                // Enumeration order matches index order.
                Assert.Equal(new[] { stock[0].ID, stock[1].ID }, stock.Cast<CatalogItem>().Select(c => c.ID));

                var copy = new CatalogItem[3];
                // Copying into a three-slot array at offset 1 leaves copy[0] null and puts Stock1
                // in copy[1] and Stock2 in copy[2].
                stock.CopyTo(copy, 1);
                Assert.Equal(new Guid(Stock1), copy[1].ID);
                // The non-generic ICollection.CopyTo is checked too, into a plain object array.
                var objects = new object[2];
                ((ICollection)stock).CopyTo(objects, 0);
                Assert.Equal(new Guid(Stock2), ((CatalogItem)objects[1]).ID);

                CatalogItem first = stock.Find(new Guid(Stock1));
                Assert.Null(stock.Find(Guid.NewGuid()));
                // Remove and then Add moves an item to the end: [Stock1, Stock2] becomes [Stock2]
                // and then [Stock2, Stock1].
                stock.Remove(first);
                Assert.Equal(new Guid(Stock2), stock[0].ID);
                stock.Add(first);
                Assert.Equal(new Guid(Stock1), stock[1].ID);

                // Catalogs already holds the one catalog from catalogs.txt, so the added stock
                // catalog, now Stock2, lands at index 1.
                manager.Catalogs.Add(stock[0]);
                Assert.Equal(new Guid(Stock2), manager.Catalogs[1].ID);
                Assert.Equal(new Guid(Shapes1), manager.ShapeCatalog.ID);
            }
        }

        [Fact]
        public void LoadWithoutCatalogFolderThrows()
        {
            // With ACTC_ROOT cleared and no CatalogFolder built, the parameterless load is
            // expected to fail with AutoCAD's runtime exception rather than a .NET one.
            Environment.SetEnvironmentVariable("ACTC_ROOT", null);
            Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => ToolPaletteManager.Manager.LoadCatalogs());
        }

        [Fact]
        public void RemovingFromRegisteredOrUnknownIdThrows()
        {
            using (Folder())
            {
                var manager = ToolPaletteManager.Manager;
                manager.LoadCatalogs();
                // Removing a catalog loaded from catalogs.txt throws InvalidOperationException,
                // and an unknown ID on the stock list throws too; the count of 2 shows that
                // neither failed call changed the stock list.
                Assert.Throws<InvalidOperationException>(() => manager.Catalogs.Remove(manager.Catalogs[0]));
                Assert.ThrowsAny<Exception>(() => manager.StockToolCatalogs.Remove(Guid.NewGuid()));
                Assert.Equal(2, manager.StockToolCatalogs.Count);
            }
        }

        [Fact]
        public void CatalogLineGivesTopLevelCatalog()
        {
            using (Folder())
            {
                var manager = ToolPaletteManager.Manager;
                manager.LoadCatalogs();
                CatalogItem catalog = manager.Catalogs[0];
                Assert.IsType<Catalog>(catalog);
                // The top-level catalog line yields a Catalog with no parent, and its indented
                // palette line does not add a second entry to Catalogs.
                Assert.Null(catalog.Parent);
            }
        }
    }
}
