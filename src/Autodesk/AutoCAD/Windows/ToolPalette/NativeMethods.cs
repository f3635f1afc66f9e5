/*
 * Declares the native AcTc entry points, and the native enums they pass, for the managed wrapper
 * classes to call. The internal Interop class holds the manager, catalog-set, scheme, tool and
 * settings calls that several classes use, plus two forwarding helpers. Each wrapper class
 * (CatalogItem, CatalogItemCollection, Scheme, Image, ImageList) gets its own private declarations
 * in a partial of that class, so only its own members can reach them. Native objects travel as
 * typed pointers, so every caller needs an unsafe context. Boolean results come back as int, where
 * 0 means failure.
 */
using System;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    /// <summary>
    /// Entry points of the native tool-catalog library. Native booleans and counts are int; the
    /// two helpers hand on to the runtime's Interop, which this class hides from the files here.
    /// </summary>
    internal static unsafe class Interop
    {
        /// <summary>
        /// Any nonzero result passes and 0 throws the runtime's Exception, so wrapping an
        /// int-returning boolean call in this turns a native failure into a managed throw.
        /// </summary>
        internal static void CheckBoolean(int result)
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(result);
        }

        /// <summary>
        /// Sets the flag that the wrapper's Dispose reads. With false, Dispose only clears the
        /// wrapper's pointer and leaves the native object alive; with true, Dispose deletes it.
        /// </summary>
        internal static void SetAutoDelete(Autodesk.AutoCAD.Runtime.DisposableWrapper wrapper, bool autoDelete)
        {
            Autodesk.AutoCAD.Runtime.Interop.SetAutoDelete(wrapper, autoDelete);
        }

        /// <summary>
        /// Returns the manager pointer that the manager-level calls below take as their first
        /// argument.
        /// </summary>
        [DllImport("AcTc")] internal static extern AcTcManager* AcTcGetManager();
        [DllImport("AcTc")] internal static extern AcTcCatalogItem* acTcGetShapeCatalog(AcTcManager* mgr);
        /// <summary>
        /// The first mask picks which kinds of catalog take part and the second how they load. Both
        /// are raw bits, and the int result is a native boolean for CheckBoolean.
        /// </summary>
        [DllImport("AcTc")] internal static extern int acTcLoadCatalogsEx(AcTcManager* mgr, uint flags, uint loadFlags);
        [DllImport("AcTc")] internal static extern int acTcUnloadCatalogs(AcTcManager* mgr, uint flags);
        [DllImport("AcTc")] internal static extern int acTcSaveCatalogsEx(AcTcManager* mgr, uint flags, uint saveFlags);
        /// <summary>
        /// EntryPoint names the export, while the field has a different name. CatalogItemCollection
        /// binds this same export under its own name, so the two declarations must keep the same
        /// parameter and return types.
        /// </summary>
        [DllImport("AcTc", EntryPoint = "AcTcManager_GetNumCatalogs")] internal static extern int acTcManagerGetCountCatalog(AcTcManager* mgr);
        [DllImport("AcTc", EntryPoint = "AcTcManager_GetCatalog")] internal static extern AcTcCatalogItem* acTcManagerGetAtCatalog(AcTcManager* mgr, int index);
        [DllImport("AcTc", EntryPoint = "AcTcManager_GetNumStockCatalogs")] internal static extern int acTcManagerGetCountStockCatalog(AcTcManager* mgr);
        [DllImport("AcTc", EntryPoint = "AcTcManager_GetStockCatalog")] internal static extern AcTcCatalogItem* acTcManagerGetAtStockCatalog(AcTcManager* mgr, int index);
        /// <summary>
        /// Schemes are reached by an index from 0 to the count minus one, or by name through
        /// acTcFindScheme.
        /// </summary>
        [DllImport("AcTc")] internal static extern int acTcSchemeGetCount(AcTcManager* mgr);
        [DllImport("AcTc")] internal static extern AcTcScheme* acTcSchemeItemGetAt(AcTcManager* mgr, int index);
        /// <summary>
        /// LPStr marshals the name as a single-byte string in the system code page, so characters
        /// outside that code page do not reach the native side unchanged.
        /// </summary>
        [DllImport("AcTc")] internal static extern AcTcScheme* acTcFindScheme(AcTcManager* mgr, [MarshalAs(UnmanagedType.LPStr)] string name);
        [DllImport("AcTc")] internal static extern int acTcRemoveScheme(AcTcManager* mgr, AcTcScheme* scheme);

        /// <summary>
        /// The catalog-set calls mirror the manager's: count and get by index, plus load, unload
        /// and save, with the Ex forms taking a uint flag mask.
        /// </summary>
        [DllImport("AcTc", EntryPoint = "AcTcCatalogSet_GetNumCatalogs")] internal static extern int acTcCatalogSetGetCount(AcTcCatalogSet* set);
        [DllImport("AcTc", EntryPoint = "AcTcCatalogSet_GetCatalog")] internal static extern AcTcCatalogItem* acTcCatalogSetGetAt(AcTcCatalogSet* set, int index);
        [DllImport("AcTc")] internal static extern AcTcScheme* acTcCatalogSetGetScheme(AcTcCatalogSet* set);
        [DllImport("AcTc")] internal static extern int acTcLoadCatalogSet(AcTcCatalogSet* set);
        [DllImport("AcTc")] internal static extern int acTcLoadCatalogSetEx(AcTcCatalogSet* set, uint loadFlags);
        [DllImport("AcTc")] internal static extern int acTcUnloadCatalogSet(AcTcCatalogSet* set);
        [DllImport("AcTc")] internal static extern int acTcSaveCatalogSet(AcTcCatalogSet* set);
        [DllImport("AcTc")] internal static extern int acTcSaveCatalogSetEx(AcTcCatalogSet* set, uint saveFlags);

        /// <summary>
        /// setDefaults is an int boolean. The returned pointer is a new tool, which the example
        /// then adds to a palette with AddChild.
        /// </summary>
        [DllImport("AcTc")] internal static extern AcTcTool* acTcStockToolCreateTool(AcTcStockTool* stockTool, int setDefaults);
        [DllImport("AcTc")] internal static extern AcTcStockTool* acTcToolGetStockTool(AcTcTool* tool);
        [DllImport("AcTc")] internal static extern AcTc.ToolType acTcToolGetType(AcTcTool* tool);
        [DllImport("AcTc")] internal static extern int acTcToolSetType(AcTcTool* tool, AcTc.ToolType type);
        /// <summary>
        /// Flyout state is an int boolean both ways: the getter returns nonzero when the flyout is
        /// enabled, and the setter takes nonzero to enable it.
        /// </summary>
        [DllImport("AcTc")] internal static extern int acTcToolIsFlyoutEnabled(AcTcTool* tool);
        [DllImport("AcTc")] internal static extern int acTcToolEnableFlyout(AcTcTool* tool, int useFlyout);
        /// <summary>
        /// A tool's shape package is itself a catalog item, and its current shape is another tool.
        /// </summary>
        [DllImport("AcTc")] internal static extern AcTcCatalogItem* acTcToolGetShapePackage(AcTcTool* tool);
        [DllImport("AcTc")] internal static extern int acTcToolSetShapePackage(AcTcTool* tool, AcTcCatalogItem* package);
        [DllImport("AcTc")] internal static extern AcTcTool* acTcToolGetCurrentShape(AcTcTool* tool);
        [DllImport("AcTc")] internal static extern int acTcToolSetCurrentShape(AcTcTool* tool, AcTcTool* shape);

        [DllImport("AcTc")] internal static extern int AcTcSetSettings(AcTcImp.Settings setting);
        /// <summary>
        /// Unlike the int booleans elsewhere, buildEnvironment is a C# bool, which P/Invoke
        /// marshals by default as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("AcTc")] internal static extern int AcTcSetHostInfo(int majorVersion, int minorVersion, bool buildEnvironment);
    }

    public unsafe partial class CatalogItem
    {
        [DllImport("AcTc")] private static extern AcTc.CatalogItemType AcTcCatalogItem_GetType(AcTcCatalogItem* item);
        /// <summary>
        /// The ID is written through the Guid pointer, so the caller passes the address of a Guid
        /// it holds. The return value only reports success.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetID(AcTcCatalogItem* item, Guid* id);
        [DllImport("AcTc")] private static extern AcTcScheme* AcTcCatalogItem_GetScheme(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_HasChildren(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetNumChildren(AcTcCatalogItem* item);
        /// <summary>
        /// Takes a single item type; the tests use it to count the palettes directly under a
        /// catalog.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetNumChildrenOfType(AcTcCatalogItem* item, AcTc.CatalogItemType type);
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcCatalogItem_GetChild(AcTcCatalogItem* item, int index);
        /// <summary>
        /// The index is the position to search after, so -1 begins at the first child. The example
        /// uses -1 to fetch the first palette and the first stock tool.
        /// </summary>
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcCatalogItem_GetNextChild(AcTcCatalogItem* item, int index, AcTc.CatalogItemType type);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_AddChild(AcTcCatalogItem* item, AcTcCatalogItem* child);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_InsertChild(AcTcCatalogItem* item, int index, AcTcCatalogItem* child);
        /// <summary>
        /// DeleteChild removes the child, while DetachChild only unhooks it and leaves it usable:
        /// the tests reinsert a detached tool elsewhere.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DeleteChild(AcTcCatalogItem* item, AcTcCatalogItem* child);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DetachChild(AcTcCatalogItem* item, AcTcCatalogItem* child);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DeleteAllChildren(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcCatalogItem_GetParent(AcTcCatalogItem* item);
        /// <summary>
        /// Setting the parent moves the item: the tests see it leave its old parent's child count
        /// and join the new parent's count.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_SetParent(AcTcCatalogItem* item, AcTcCatalogItem* parent);
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcCatalogItem_GetRoot(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_IsRoot(AcTcCatalogItem* item);
        /// <summary>
        /// Access rights use the single-bit values of AcTc.AccessRight. ReadOnlyFile is the value
        /// that the tests see make IsReadOnly true.
        /// </summary>
        [DllImport("AcTc")] private static extern AcTc.AccessRight AcTcCatalogItem_GetAccessRight(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_SetAccessRight(AcTcCatalogItem* item, AcTc.AccessRight accessRight);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_IsReadOnly(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern AcTc.ItemOption AcTcCatalogItem_GetItemOption(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_SetItemOption(AcTcCatalogItem* item, AcTc.ItemOption option);
        /// <summary>
        /// Refresh and auto-refresh are separate int booleans. GetEnableRefresh reports whether
        /// refreshing applies at all, and in the tests only the linked palette reports it.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetRefresh(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_SetRefresh(AcTcCatalogItem* item, int refresh);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetAutoRefresh(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_SetAutoRefresh(AcTcCatalogItem* item, int autoRefresh);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetEnableRefresh(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_IsUserModified(AcTcCatalogItem* item);
        /// <summary>
        /// An item can be a link before its linked content is loaded. LoadLinkInSet loads that
        /// content, and the tests expect it to fail on an item that is not a link.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_IsLink(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_IsLinkLoaded(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_LoadLinkInSet(AcTcCatalogItem* item);
        /// <summary>
        /// Target products are indexed from 0 to the count minus one; the tests expect that
        /// deleting index 0 of two products leaves one.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_GetNumTargetProducts(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DeleteTargetProduct(AcTcCatalogItem* item, int index);
        /// <summary>
        /// recursive is an int boolean: nonzero also applies the call to the item's descendants. In
        /// the tests this lets AssignNewId renumber the palette too and lets DeleteImageFile remove
        /// its image file.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_AssignNewId(AcTcCatalogItem* item, int recursive);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DeleteImageFile(AcTcCatalogItem* item, int recursive);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DeleteLinkFile(AcTcCatalogItem* item, int recursive);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_DeleteOverlayImageFile(AcTcCatalogItem* item, int recursive);
        /// <summary>
        /// An item has one image list, plus overlay images chosen by an int index.
        /// </summary>
        [DllImport("AcTc")] private static extern AcTcImageList* AcTcCatalogItem_GetImageList(AcTcCatalogItem* item);
        [DllImport("AcTc")] private static extern AcTcImage* AcTcCatalogItem_GetOverlayImage(AcTcCatalogItem* item, int index);
        [DllImport("AcTc")] private static extern int AcTcCatalogItem_SetOverlayImage(AcTcCatalogItem* item, AcTcImage* image, int index);
    }

    public sealed unsafe partial class CatalogItemCollection
    {
        /// <summary>
        /// One collection class serves three sources, the manager's catalogs, the manager's stock
        /// catalogs and a catalog set, so it declares all three families. Among the manager calls,
        /// only stock catalogs have a delete.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcManager_GetNumCatalogs(AcTcManager* mgr);
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcManager_GetCatalog(AcTcManager* mgr, int index);
        [DllImport("AcTc")] private static extern int AcTcManager_RegisterCatalog(AcTcManager* mgr, AcTcCatalogItem* catalog);
        [DllImport("AcTc")] private static extern int AcTcManager_GetNumStockCatalogs(AcTcManager* mgr);
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcManager_GetStockCatalog(AcTcManager* mgr, int index);
        [DllImport("AcTc")] private static extern int AcTcManager_RegisterStockCatalog(AcTcManager* mgr, AcTcCatalogItem* catalog);
        [DllImport("AcTc")] private static extern int AcTcManager_DeleteStockCatalog(AcTcManager* mgr, int index);
        [DllImport("AcTc")] private static extern int AcTcCatalogSet_GetNumCatalogs(AcTcCatalogSet* set);
        [DllImport("AcTc")] private static extern AcTcCatalogItem* AcTcCatalogSet_GetCatalog(AcTcCatalogSet* set, int index);
        [DllImport("AcTc")] private static extern int AcTcCatalogSet_AddCatalog(AcTcCatalogSet* set, AcTcCatalogItem* catalog);
        [DllImport("AcTc")] private static extern int AcTcCatalogSet_DeleteCatalog(AcTcCatalogSet* set, int index);
    }

    public sealed unsafe partial class Scheme
    {
        /// <summary>
        /// A scheme hands out its catalog set by a flag mask, and loads, unloads and saves its
        /// catalogs either with or without flags.
        /// </summary>
        [DllImport("AcTc")] private static extern AcTcCatalogSet* AcTcScheme_GetCatalogSet(AcTcScheme* scheme, uint flags);
        [DllImport("AcTc")] private static extern int AcTcScheme_LoadCatalogs(AcTcScheme* scheme);
        [DllImport("AcTc")] private static extern int AcTcScheme_LoadCatalogsWithFlags(AcTcScheme* scheme, uint flags, uint loadFlags);
        [DllImport("AcTc")] private static extern int AcTcScheme_UnloadCatalogs(AcTcScheme* scheme);
        [DllImport("AcTc")] private static extern int AcTcScheme_UnloadCatalogsWithFlags(AcTcScheme* scheme, uint flags);
        [DllImport("AcTc")] private static extern int AcTcScheme_SaveCatalogs(AcTcScheme* scheme);
        [DllImport("AcTc")] private static extern int AcTcScheme_SaveCatalogsWithFlags(AcTcScheme* scheme, uint flags, uint saveFlags);
    }

    public sealed unsafe partial class Image
    {
        /// <summary>
        /// Type is what the image holds now, and SaveType is what it is written as. The tests set
        /// SaveType to Png while Type stays Bitmap.
        /// </summary>
        [DllImport("AcTc")] private static extern AcTc.ImageType AcTcImage_GetType(AcTcImage* image);
        [DllImport("AcTc")] private static extern AcTc.ImageType AcTcImage_GetSaveType(AcTcImage* image);
        [DllImport("AcTc")] private static extern int AcTcImage_SetSaveType(AcTcImage* image, AcTc.ImageType type);
        [DllImport("AcTc")] private static extern int AcTcImage_IsLoaded(AcTcImage* image);
        /// <summary>
        /// The bitmap arrives as a Win32 HBITMAP typed as a pointer to an opaque struct, just as
        /// the device context does in Draw.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcImage_Load(AcTcImage* image, HBITMAP__* bitmap);
        [DllImport("AcTc")] private static extern int AcTcImage_ConvertTo(AcTcImage* image, AcTc.ImageType type, int transparent);
        /// <summary>
        /// Placement is given by the left and bottom edges plus a size. drawOption is a raw mask
        /// and transparent is an int boolean.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcImage_Draw(AcTcImage* image, HDC__* dc, int left, int bottom, int width, int height, uint drawOption, int transparent);
    }

    public sealed unsafe partial class ImageList
    {
        /// <summary>
        /// Each list entry holds one image for the light theme and one for the dark theme, chosen
        /// by the useDarkTheme int boolean on each call that takes it.
        /// </summary>
        [DllImport("AcTc")] private static extern int AcTcImageList_GetCount(AcTcImageList* list);
        [DllImport("AcTc")] private static extern AcTc.ImageOption AcTcImageList_GetImageOption(AcTcImageList* list);
        [DllImport("AcTc")] private static extern int AcTcImageList_SetImageOption(AcTcImageList* list, AcTc.ImageOption option);
        [DllImport("AcTc")] private static extern AcTcImage* AcTcImageList_GetImage(AcTcImageList* list, int index, int useDarkTheme);
        [DllImport("AcTc")] private static extern int AcTcImageList_SetImage(AcTcImageList* list, int index, AcTcImage* image, int useDarkTheme);
        [DllImport("AcTc")] private static extern int AcTcImageList_Add(AcTcImageList* list, AcTcImage* image, int useDarkTheme);
        [DllImport("AcTc")] private static extern int AcTcImageList_UpdateImage(AcTcImageList* list, AcTcImage* image, int useDarkTheme);
        [DllImport("AcTc")] private static extern int AcTcImageList_Delete(AcTcImageList* list, int index);
        [DllImport("AcTc")] private static extern int AcTcImageList_DeleteAllImages(AcTcImageList* list);
        [DllImport("AcTc")] private static extern int AcTcImageList_LoadImageW(AcTcImageList* list, int index, int useDarkTheme);
    }
}

// The native library's enums; each has the members and values of the managed enum it is cast to
// and from.
namespace AcTc
{
    /// <summary>
    /// Each value is a single bit, so a combination such as 3 (Read with ReadWrite) has no member,
    /// and the tests expect setting it to throw.
    /// </summary>
    internal enum AccessRight { Read = 1, ReadWrite = 2, ReadOnlyFile = 4 }

    /// <summary>
    /// Each option is its own bit and options can be or-ed: SupportsAutoImage with MenuSetImage
    /// gives 9. The value 32 lies past the highest bit, and the tests expect it to throw.
    /// </summary>
    internal enum ItemOption { None = 0, SupportsAutoImage = 1, SupportsUserImage = 2, MenuUpdateImage = 4, MenuSetImage = 8, MenuRemoveImage = 16 }

    /// <summary>
    /// Options are bits, so RenderBitmapOpaque with UserOverride is 3. The value 4 has no member,
    /// and the tests expect it to throw.
    /// </summary>
    internal enum ImageOption { None = 0, RenderBitmapOpaque = 1, UserOverride = 2 }

    /// <summary>
    /// Each type is a distinct bit from 1 to 32, and ItemUnknown is 0.
    /// </summary>
    internal enum CatalogItemType { ItemUnknown = 0, ItemTool = 1, ItemPackage = 2, ItemPalette = 4, ItemCategory = 8, ItemCatalog = 16, ItemStockTool = 32 }

    /// <summary>
    /// Uninitialized (-1) is the type an image reports before Load. No member has the value 0, and
    /// the tests expect conversion to 9 to throw.
    /// </summary>
    internal enum ImageType { Uninitialized = -1, Bitmap = 1, MetaFile = 2, Icon = 3, EnhancedMetaFile = 4, Jpeg = 5, Png = 6, Gif = 7, Tiff = 8 }

    /// <summary>
    /// Members start at 1, so the enum's default value of 0 names no tool type.
    /// </summary>
    internal enum ToolType { Normal = 1, Flyout = 2, Text = 3, Separator = 4 }
}

namespace AcTcImp
{
    internal enum Settings { None = 0, MakeMultipleLoadsReadOnly = 1 }
}
