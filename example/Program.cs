using System;
using Autodesk.AutoCAD.Windows.ToolPalette;

/// <summary>
/// Uses the library the way a plug-in of the host does: prints the schemes and the catalog trees,
/// then adds a tool made from a stock tool to the first palette and saves it.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        // The host's part: it names the catalog folder.
        Environment.SetEnvironmentVariable("ACTC_ROOT", args[0]);

        ToolPaletteManager manager = ToolPaletteManager.Manager;
        manager.LoadCatalogs();
        Console.WriteLine("schemes: " + manager.Schemes.Count);
        foreach (CatalogItem catalog in manager.Catalogs)
        {
            Print(catalog, 0);
        }
        foreach (CatalogItem catalog in manager.StockToolCatalogs)
        {
            Print(catalog, 0);
        }

        var stockTool = (StockTool)manager.StockToolCatalogs[0].GetNextChild(-1, CatalogItemType.ItemStockTool);
        FirstPalette(manager).AddChild(stockTool.CreateTool());
        manager.SaveCatalogs();
        manager.UnloadCatalogs();
        manager.LoadCatalogs();
        Console.WriteLine("tools on the first palette: " + FirstPalette(manager).GetChildCountFor(CatalogItemType.ItemTool));
    }

    static CatalogItem FirstPalette(ToolPaletteManager manager)
    {
        return manager.Catalogs[0].GetNextChild(-1, CatalogItemType.ItemPalette);
    }

    static void Print(CatalogItem item, int level)
    {
        Console.WriteLine(new string(' ', level * 2) + item.GetType().Name + " " + item.ID);
        for (int i = 0; i < item.ChildCount; i++)
        {
            Print(item.GetChild(i), level + 1);
        }
    }
}
