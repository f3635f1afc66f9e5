// Stand-in for the native tool-catalog library: catalog items, their tree and their state.
#include "AcTc.h"

ACTC_API int AcTcCatalogItem_GetType(AcTcCatalogItem* item)
{
    return item == nullptr ? 0 : item->type;
}

ACTC_API int AcTcCatalogItem_GetID(AcTcCatalogItem* item, Guid* id)
{
    if (id == nullptr)
        return 0;
    *id = item == nullptr ? Guid {} : item->id;
    return item != nullptr;
}

ACTC_API AcTcCatalogItem* AcTcCatalogItem_GetParent(AcTcCatalogItem* item)
{
    return item == nullptr ? nullptr : item->parent;
}
