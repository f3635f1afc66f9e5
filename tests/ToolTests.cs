/*
 * Checks tools made from stock tools: creating them, placing them in a palette, switching them to
 * flyouts tied to a shape package, and saving and loading them. Folder() writes one stock catalog
 * holding a single stock tool. It also writes one catalog whose children are a palette (child 0)
 * and a package (child 1) holding two tools, then loads the manager. The second test pins down
 * which of these property settings are rejected with AutoCAD's runtime exception.
 */
using System;
using Autodesk.AutoCAD.Windows.ToolPalette;
using Xunit;

namespace ToolPalette.Tests
{
    public class ToolTests
    {
        const string StockToolId = "66666666-0000-0000-0000-000000000001";
        const string ShapeId = "66666666-0000-0000-0000-000000000002";

        static CatalogFolder Folder()
        {
            var folder = new CatalogFolder();
            folder["stocktools.txt"] = "catalog 66666666-0000-0000-0000-0000000000a1\n  stocktool " + StockToolId + "\n";
            folder["catalogs.txt"] = "catalog 66666666-0000-0000-0000-0000000000a2\n  palette 66666666-0000-0000-0000-0000000000a3\n"
                + "  package 66666666-0000-0000-0000-0000000000a4\n    tool " + ShapeId + "\n    tool 66666666-0000-0000-0000-0000000000a5\n";
            ToolPaletteManager.Manager.LoadCatalogs();
            return folder;
        }

        /// <summary>
        /// The cast assumes that the first child of the first stock catalog is a StockTool, which
        /// Folder's single stocktool line provides.
        /// </summary>
        static StockTool FirstStockTool()
        {
            return (StockTool)ToolPaletteManager.Manager.StockToolCatalogs[0].GetChild(0);
        }

        [Fact]
        public void ToolFromStockToolSavedAndLoadedBack()
        {
            using (Folder())
            {
                var manager = ToolPaletteManager.Manager;
                StockTool stockTool = FirstStockTool();
                // CreateTool() carries the stock tool's ItemOptions over, while CreateTool(false)
                // gives a tool with None.
                stockTool.ItemOptions = ItemOptionFlags.SupportsUserImage;
                Tool tool = stockTool.CreateTool();
                Assert.Equal(ItemOptionFlags.SupportsUserImage, tool.ItemOptions);
                Assert.Equal(ItemOptionFlags.None, stockTool.CreateTool(false).ItemOptions);
                // A freshly created tool has no parent and starts as a Normal tool.
                Assert.Null(tool.Parent);
                Assert.Equal(ToolType.Normal, tool.ToolType);
                tool.ToolType = ToolType.Text;
                Assert.NotEqual(ToolType.Normal, tool.ToolType);
                Assert.Equal(new Guid(StockToolId), tool.StockTool.ID);

                CatalogItem catalog = manager.Catalogs[0];
                // AddChild returns the new child's index, and the empty palette gives 0.
                Assert.Equal(0, catalog.GetChild(0).AddChild(tool));
                // The type is set to Flyout before EnableFlyout is called, because EnableFlyout
                // fails on a Normal tool, as ToolRulesThrow shows.
                tool.ToolType = ToolType.Flyout;
                tool.EnableFlyout(true);
                Assert.True(tool.IsFlyoutEnabled);
                CatalogItem package = catalog.GetChild(1);
                // CurrentShape is set to a tool from the package just assigned, and
                // CurrentShapeGuid reports that tool's ID.
                tool.ShapePackage = package;
                tool.CurrentShape = (Tool)package.GetChild(0);
                Assert.Equal(package.ID, tool.ShapePackage.ID);
                Assert.Equal(new Guid(ShapeId), tool.CurrentShapeGuid);
                Assert.Equal(new Guid(ShapeId), tool.CurrentShape.ID);

                // After a save and reload, the tool is found again as the palette's first child,
                // still linked to its stock tool.
                manager.SaveCatalogs();
                manager.UnloadCatalogs();
                manager.LoadCatalogs();
                Tool loaded = (Tool)manager.Catalogs[0].GetChild(0).GetChild(0);
                Assert.Equal(tool.ID, loaded.ID);
                Assert.Equal(new Guid(StockToolId), loaded.StockTool.ID);
            }
        }

        [Fact]
        public void ToolRulesThrow()
        {
            using (Folder())
            {
                Tool tool = FirstStockTool().CreateTool();
                CatalogItem catalog = ToolPaletteManager.Manager.Catalogs[0];
                // On a fresh Normal tool, enabling flyout fails, and so does setting ToolType to a
                // value cast from 5.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => tool.EnableFlyout(true));
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => tool.ToolType = (ToolType)5);
                // The palette is refused as a shape package while the package is accepted; a new
                // tool from outside that package is then refused as the current shape, which
                // leaves CurrentShape null and CurrentShapeGuid empty.
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => tool.ShapePackage = catalog.GetChild(0));
                tool.ShapePackage = catalog.GetChild(1);
                Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => tool.CurrentShape = FirstStockTool().CreateTool());
                Assert.Null(tool.CurrentShape);
                Assert.Equal(Guid.Empty, tool.CurrentShapeGuid);
            }
        }
    }
}
