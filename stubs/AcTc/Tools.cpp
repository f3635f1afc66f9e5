// Stand-in for the native tool-catalog library: tools and stock tools.
#include "AcTc.h"

static AcTcCatalogItem* findStockTool(const std::vector<AcTcCatalogItem*>& items, const Guid& id)
{
    for (AcTcCatalogItem* item : items)
    {
        if (item->type == kStockTool && item->id == id)
            return item;
        if (AcTcCatalogItem* found = findStockTool(item->children, id))
            return found;
    }
    return nullptr;
}

// A parentless Normal tool whose stock tool is this one.
ACTC_API AcTcCatalogItem* acTcStockToolCreateTool(AcTcCatalogItem* stockTool, int setDefaults)
{
    if (stockTool == nullptr)
        return nullptr;
    AcTcCatalogItem* tool = new AcTcCatalogItem();
    tool->type = kTool;
    tool->id = newGuid();
    tool->stock = stockTool->id;
    tool->options = setDefaults ? stockTool->options : 0;
    tool->modified = true;
    return tool;
}

// The stock tool is looked up by ID among the loaded stock tool catalogs.
ACTC_API AcTcCatalogItem* acTcToolGetStockTool(AcTcCatalogItem* tool)
{
    if (tool == nullptr)
        return nullptr;
    for (AcTcCatalogSet* set : loadedSets())
        if (set->type == kStockToolSet)
            if (AcTcCatalogItem* found = findStockTool(set->items, tool->stock))
                return found;
    return nullptr;
}

ACTC_API int acTcToolGetType(AcTcCatalogItem* tool)
{
    return tool == nullptr ? 0 : tool->toolType;
}

ACTC_API int acTcToolSetType(AcTcCatalogItem* tool, int type)
{
    if (tool == nullptr || (type != kToolNormal && type != kToolFlyout && type != kToolText && type != kToolSeparator))
        return 0;
    tool->toolType = type;
    tool->modified = true;
    return 1;
}

ACTC_API int acTcToolIsFlyoutEnabled(AcTcCatalogItem* tool)
{
    return tool != nullptr && tool->flyout;
}

ACTC_API int acTcToolEnableFlyout(AcTcCatalogItem* tool, int useFlyout)
{
    if (tool == nullptr || tool->toolType != kToolFlyout)
        return 0;
    tool->flyout = useFlyout != 0;
    tool->modified = true;
    return 1;
}

ACTC_API AcTcCatalogItem* acTcToolGetShapePackage(AcTcCatalogItem* tool)
{
    return tool == nullptr ? nullptr : tool->shapePackage;
}

ACTC_API int acTcToolSetShapePackage(AcTcCatalogItem* tool, AcTcCatalogItem* package)
{
    if (tool == nullptr || package == nullptr || package->type != kPackage)
        return 0;
    tool->shapePackage = package;
    tool->modified = true;
    return 1;
}

ACTC_API AcTcCatalogItem* acTcToolGetCurrentShape(AcTcCatalogItem* tool)
{
    return tool == nullptr ? nullptr : tool->currentShape;
}

ACTC_API int acTcToolSetCurrentShape(AcTcCatalogItem* tool, AcTcCatalogItem* shape)
{
    if (tool == nullptr || shape == nullptr || shape->type != kTool || tool->shapePackage == nullptr || shape->parent != tool->shapePackage)
        return 0;
    tool->currentShape = shape;
    tool->modified = true;
    return 1;
}
