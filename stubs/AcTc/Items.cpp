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

ACTC_API AcTcCatalogItem* AcTcCatalogItem_GetRoot(AcTcCatalogItem* item)
{
    while (item != nullptr && item->parent != nullptr)
        item = item->parent;
    return item;
}

ACTC_API AcTcScheme* AcTcCatalogItem_GetScheme(AcTcCatalogItem* item)
{
    item = AcTcCatalogItem_GetRoot(item);
    return item == nullptr ? nullptr : schemeOf(item->set);
}

ACTC_API int AcTcCatalogItem_GetAccessRight(AcTcCatalogItem* item)
{
    return item == nullptr ? 0 : item->access;
}

ACTC_API int AcTcCatalogItem_IsReadOnly(AcTcCatalogItem* item)
{
    return item != nullptr && item->access != kReadWrite;
}
