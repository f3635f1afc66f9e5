// Stand-in for the native tool-catalog library: catalog items, their tree and their state.
#include "AcTc.h"
#include <algorithm>
#include <cstdio>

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

ACTC_API int AcTcCatalogItem_SetAccessRight(AcTcCatalogItem* item, int access)
{
    if (item == nullptr || (access != kRead && access != kReadWrite && access != kReadOnlyFile))
        return 0;
    item->access = access;
    item->modified = true;
    return 1;
}

// The tree.
ACTC_API int AcTcCatalogItem_DetachChild(AcTcCatalogItem* item, AcTcCatalogItem* child)
{
    if (item == nullptr || child == nullptr || child->parent != item)
        return 0;
    item->children.erase(std::find(item->children.begin(), item->children.end(), child));
    child->parent = nullptr;
    item->modified = true;
    return 1;
}

ACTC_API int AcTcCatalogItem_DeleteChild(AcTcCatalogItem* item, AcTcCatalogItem* child)
{
    return AcTcCatalogItem_DetachChild(item, child);
}

// A child that has a parent is moved; a read-only parent, or a child that is the parent or one
// of its ancestors, gives -1.
ACTC_API int AcTcCatalogItem_InsertChild(AcTcCatalogItem* item, int index, AcTcCatalogItem* child)
{
    if (item == nullptr || child == nullptr || item->access != kReadWrite)
        return -1;
    for (AcTcCatalogItem* ancestor = item; ancestor != nullptr; ancestor = ancestor->parent)
        if (ancestor == child)
            return -1;
    if (child->parent != nullptr)
        AcTcCatalogItem_DetachChild(child->parent, child);
    index = std::max(0, std::min(index, (int)item->children.size()));
    item->children.insert(item->children.begin() + index, child);
    child->parent = item;
    item->modified = child->modified = true;
    return index;
}

ACTC_API int AcTcCatalogItem_AddChild(AcTcCatalogItem* item, AcTcCatalogItem* child)
{
    return item == nullptr ? -1 : AcTcCatalogItem_InsertChild(item, (int)item->children.size(), child);
}

ACTC_API int AcTcCatalogItem_SetParent(AcTcCatalogItem* item, AcTcCatalogItem* parent)
{
    return AcTcCatalogItem_AddChild(parent, item) >= 0;
}

ACTC_API int AcTcCatalogItem_DeleteAllChildren(AcTcCatalogItem* item)
{
    if (item == nullptr)
        return 0;
    for (AcTcCatalogItem* child : item->children)
        child->parent = nullptr;
    item->children.clear();
    item->modified = true;
    return 1;
}

ACTC_API AcTcCatalogItem* AcTcCatalogItem_GetChild(AcTcCatalogItem* item, int index)
{
    return item == nullptr || index < 0 || index >= (int)item->children.size() ? nullptr : item->children[index];
}

ACTC_API AcTcCatalogItem* AcTcCatalogItem_GetNextChild(AcTcCatalogItem* item, int index, int type)
{
    for (int i = std::max(index + 1, 0); item != nullptr && i < (int)item->children.size(); i++)
        if (item->children[i]->type == type)
            return item->children[i];
    return nullptr;
}

ACTC_API int AcTcCatalogItem_GetNumChildren(AcTcCatalogItem* item)
{
    return item == nullptr ? 0 : (int)item->children.size();
}

ACTC_API int AcTcCatalogItem_GetNumChildrenOfType(AcTcCatalogItem* item, int type)
{
    int count = 0;
    for (size_t i = 0; item != nullptr && i < item->children.size(); i++)
        count += item->children[i]->type == type;
    return count;
}

ACTC_API int AcTcCatalogItem_HasChildren(AcTcCatalogItem* item)
{
    return item != nullptr && !item->children.empty();
}

ACTC_API int AcTcCatalogItem_IsRoot(AcTcCatalogItem* item)
{
    return item != nullptr && item->parent == nullptr;
}

// Item state.
ACTC_API int AcTcCatalogItem_GetItemOption(AcTcCatalogItem* item)
{
    return item == nullptr ? 0 : item->options;
}

ACTC_API int AcTcCatalogItem_SetItemOption(AcTcCatalogItem* item, int options)
{
    if (item == nullptr || (options & ~31) != 0)
        return 0;
    item->options = options;
    item->modified = true;
    return 1;
}

ACTC_API int AcTcCatalogItem_GetRefresh(AcTcCatalogItem* item)
{
    return item != nullptr && item->refresh;
}

ACTC_API int AcTcCatalogItem_SetRefresh(AcTcCatalogItem* item, int refresh)
{
    if (item == nullptr)
        return 0;
    item->refresh = refresh != 0;
    item->modified = true;
    return 1;
}

ACTC_API int AcTcCatalogItem_GetAutoRefresh(AcTcCatalogItem* item)
{
    return item != nullptr && item->autoRefresh;
}

ACTC_API int AcTcCatalogItem_SetAutoRefresh(AcTcCatalogItem* item, int autoRefresh)
{
    if (item == nullptr)
        return 0;
    item->autoRefresh = autoRefresh != 0;
    item->modified = true;
    return 1;
}

ACTC_API int AcTcCatalogItem_IsLink(AcTcCatalogItem* item)
{
    return item != nullptr && !item->link.empty();
}

ACTC_API int AcTcCatalogItem_GetEnableRefresh(AcTcCatalogItem* item)
{
    return AcTcCatalogItem_IsLink(item);
}

ACTC_API int AcTcCatalogItem_IsLinkLoaded(AcTcCatalogItem* item)
{
    return item != nullptr && item->linkLoaded;
}

ACTC_API int AcTcCatalogItem_LoadLinkInSet(AcTcCatalogItem* item)
{
    return item != nullptr && loadLink(item);
}

ACTC_API int AcTcCatalogItem_IsUserModified(AcTcCatalogItem* item)
{
    return item != nullptr && item->modified;
}

ACTC_API int AcTcCatalogItem_GetNumTargetProducts(AcTcCatalogItem* item)
{
    return item == nullptr ? 0 : (int)item->products.size();
}

ACTC_API int AcTcCatalogItem_DeleteTargetProduct(AcTcCatalogItem* item, int index)
{
    if (item == nullptr || index < 0 || index >= (int)item->products.size())
        return 0;
    item->products.erase(item->products.begin() + index);
    item->modified = true;
    return 1;
}

ACTC_API int AcTcCatalogItem_AssignNewId(AcTcCatalogItem* item, int recursive)
{
    if (item == nullptr)
        return 0;
    item->id = newGuid();
    item->modified = true;
    for (size_t i = 0; recursive && i < item->children.size(); i++)
        AcTcCatalogItem_AssignNewId(item->children[i], recursive);
    return 1;
}

// Removes the file that the member names, beside the item's catalog file.
static int deleteFile(AcTcCatalogItem* item, std::string AcTcCatalogItem::*file, int recursive)
{
    if (item == nullptr)
        return 0;
    if (!(item->*file).empty())
        std::remove((item->dir + "/" + item->*file).c_str());
    for (size_t i = 0; recursive && i < item->children.size(); i++)
        deleteFile(item->children[i], file, recursive);
    return 1;
}

ACTC_API int AcTcCatalogItem_DeleteImageFile(AcTcCatalogItem* item, int recursive)
{
    return deleteFile(item, &AcTcCatalogItem::image, recursive);
}

ACTC_API int AcTcCatalogItem_DeleteLinkFile(AcTcCatalogItem* item, int recursive)
{
    return deleteFile(item, &AcTcCatalogItem::link, recursive);
}

ACTC_API int AcTcCatalogItem_DeleteOverlayImageFile(AcTcCatalogItem* item, int recursive)
{
    return deleteFile(item, &AcTcCatalogItem::overlayFile, recursive);
}
