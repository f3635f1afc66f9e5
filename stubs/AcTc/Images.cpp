// Stand-in for the native tool-catalog library: images and image lists. The renderer is not
// rebuilt: an image only holds the bitmap handle it was loaded from, and drawing paints nothing.
#include "AcTc.h"

static bool validType(int type)
{
    return type >= kImageBitmap && type <= kImageTiff;
}

ACTC_API int AcTcImage_GetType(AcTcImage* image)
{
    return image == nullptr ? kImageUninitialized : image->type;
}

ACTC_API int AcTcImage_GetSaveType(AcTcImage* image)
{
    return image == nullptr ? kImageUninitialized : image->saveType;
}

ACTC_API int AcTcImage_SetSaveType(AcTcImage* image, int type)
{
    if (image == nullptr || !validType(type))
        return 0;
    image->saveType = type;
    return 1;
}

ACTC_API int AcTcImage_IsLoaded(AcTcImage* image)
{
    return image != nullptr && image->bitmap != nullptr;
}

ACTC_API int AcTcImage_Load(AcTcImage* image, void* bitmap)
{
    if (image == nullptr || bitmap == nullptr)
        return 0;
    image->bitmap = bitmap;
    image->type = kImageBitmap;
    return 1;
}

ACTC_API int AcTcImage_ConvertTo(AcTcImage* image, int type, int transparent)
{
    if (!AcTcImage_IsLoaded(image) || !validType(type))
        return 0;
    image->type = type;
    return 1;
}

ACTC_API int AcTcImage_Draw(AcTcImage* image, void* dc, int left, int bottom, int width, int height,
                            unsigned drawOption, int transparent)
{
    return AcTcImage_IsLoaded(image) && dc != nullptr && width >= 0 && height >= 0;
}

// An item's own image list and overlay image.
ACTC_API AcTcImageList* AcTcCatalogItem_GetImageList(AcTcCatalogItem* item)
{
    return item == nullptr ? nullptr : &item->images;
}

ACTC_API AcTcImage* AcTcCatalogItem_GetOverlayImage(AcTcCatalogItem* item, int index)
{
    return item == nullptr || index != 0 ? nullptr : &item->overlay;
}

ACTC_API int AcTcCatalogItem_SetOverlayImage(AcTcCatalogItem* item, AcTcImage* image, int index)
{
    if (item == nullptr || index != 0 || !AcTcImage_IsLoaded(image))
        return 0;
    item->overlay = *image;
    item->modified = true;
    return 1;
}

// An image list keeps its own copies, a light one and a dark one an entry.
static AcTcImage* imageOf(AcTcImageList* list, int index, int dark)
{
    if (list == nullptr || index < 0 || index >= (int)list->entries.size())
        return nullptr;
    AcTcImageList::Entry& entry = list->entries[index];
    return dark && entry.dark != nullptr ? entry.dark : entry.light != nullptr ? entry.light : entry.dark;
}

ACTC_API int AcTcImageList_GetCount(AcTcImageList* list)
{
    return list == nullptr ? 0 : (int)list->entries.size();
}

ACTC_API int AcTcImageList_GetImageOption(AcTcImageList* list)
{
    return list == nullptr ? 0 : list->options;
}

ACTC_API int AcTcImageList_SetImageOption(AcTcImageList* list, int options)
{
    if (list == nullptr || (options & ~3) != 0)
        return 0;
    list->options = options;
    return 1;
}

ACTC_API AcTcImage* AcTcImageList_GetImage(AcTcImageList* list, int index, int dark)
{
    return imageOf(list, index, dark);
}

ACTC_API int AcTcImageList_SetImage(AcTcImageList* list, int index, AcTcImage* image, int dark)
{
    if (imageOf(list, index, dark) == nullptr || image == nullptr)
        return 0;
    (dark ? list->entries[index].dark : list->entries[index].light) = new AcTcImage(*image);
    return 1;
}

ACTC_API int AcTcImageList_Add(AcTcImageList* list, AcTcImage* image, int dark)
{
    if (list == nullptr || image == nullptr)
        return -1;
    AcTcImage* copy = new AcTcImage(*image);
    list->entries.push_back({ dark ? nullptr : copy, dark ? copy : nullptr });
    return (int)list->entries.size() - 1;
}

// Replaces the entry whose image has the same type, else adds one.
ACTC_API int AcTcImageList_UpdateImage(AcTcImageList* list, AcTcImage* image, int dark)
{
    for (int i = 0; image != nullptr && i < AcTcImageList_GetCount(list); i++)
        if (imageOf(list, i, dark)->type == image->type)
            return AcTcImageList_SetImage(list, i, image, dark) ? i : -1;
    return AcTcImageList_Add(list, image, dark);
}

ACTC_API int AcTcImageList_Delete(AcTcImageList* list, int index)
{
    if (imageOf(list, index, 0) == nullptr)
        return 0;
    list->entries.erase(list->entries.begin() + index);
    return 1;
}

ACTC_API int AcTcImageList_DeleteAllImages(AcTcImageList* list)
{
    if (list == nullptr)
        return 0;
    list->entries.clear();
    return 1;
}

ACTC_API int AcTcImageList_LoadImageW(AcTcImageList* list, int index, int dark)
{
    return AcTcImage_IsLoaded(imageOf(list, index, dark));
}
