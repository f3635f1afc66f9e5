/*
 * Declares interop contracts for tool palettes: numeric enums for access rights, catalog kinds,
 * download options and image drawing, plus COM interfaces covering property categories, stock
 * tools, context menus, drag and drop, flyout tools and unspecified property values. No logic
 * lives here, only values and signatures. What native code sees depends on the enum numbers, on
 * each interface's GUID, and on member order and marshaling attributes, so these must stay aligned
 * with their native counterparts.
 */
namespace Autodesk.AutoCAD.Windows.ToolPalette;

/// <summary>
/// Values are powers of two but the enum lacks Flags, so combinations such as Read | ReadWrite (3)
/// have no named member and print as the raw number.
/// </summary>
public enum AccessRight
{
    Read = 1,
    ReadOnlyFile = 4,
    ReadWrite = 2
}

/// <summary>
/// Flags with None = 0, so settings combine with bitwise OR and None serves as the empty set.
/// </summary>
[System.Flags]
public enum AcTcSettings
{
    MakeMultipleLoadsReadOnly = 1,
    None = 0
}

/// <summary>
/// Each member is a distinct bit (1, 2, 4), so a value can mark several catalog kinds at once, for
/// example Catalog | ShapeCatalog = 5.
/// </summary>
[System.Flags]
public enum CatalogTypeFlags
{
    Catalog = 1,
    ShapeCatalog = 4,
    StockToolCatalog = 2
}

/// <summary>
/// Item kinds use separate bits from 1 to 32, with ItemUnknown as zero. The type is not Flags, so
/// one value is expected to name one kind.
/// </summary>
public enum CatalogItemType
{
    ItemCatalog = 16,
    ItemCategory = 8,
    ItemPackage = 2,
    ItemPalette = 4,
    ItemStockTool = 32,
    ItemTool = 1,
    ItemUnknown = 0
}

[System.Flags]
public enum DownloadFlags
{
    /// <summary>
    /// All is 1 + 2 + 4 + 8 + 16 = 31, the union of the content bits Item through Children; it
    /// leaves out ShowProgress.
    /// </summary>
    All = 31,
    Children = 16,
    Image = 4,
    Item = 1,
    LinkedItem = 2,
    /// <summary>
    /// ShowProgress (64) sits outside All, so a caller wanting both content and progress must pass
    /// All | ShowProgress = 95.
    /// </summary>
    ShowProgress = 64,
    StockTool = 8
}

/// <summary>
/// Powers of two without Flags; combining options, such as Selected | Shadow = 10, yields a number
/// with no named member.
/// </summary>
public enum DrawImageOption
{
    Halo = 4,
    Normal = 1,
    Selected = 2,
    Shadow = 8
}

/// <summary>
/// InterfaceIsIUnknown means COM calls go through the vtable by position, not by name, so
/// reordering, inserting or removing members breaks binary compatibility. The GUID is the interface
/// ID native code queries for.
/// </summary>
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("8590b992-d9a1-48d1-899a-358d77e1512a")]
public interface IAcPiCategorizeProperties
{
    /// <summary>
    /// Maps a dispatch ID to a category ID through the out parameter. Without PreserveSig, a
    /// failing HRESULT from the implementation surfaces to managed callers as an exception.
    /// </summary>
    void MapPropertyToCategory([System.Runtime.InteropServices.In()] int dispatchId, out int categoryId);

    /// <summary>
    /// The name is marshaled as a BSTR. The lcid argument lets the implementer return text for a
    /// specific locale.
    /// </summary>
    void GetCategoryName([System.Runtime.InteropServices.InAttribute()] int categoryId, [System.Runtime.InteropServices.InAttribute()] uint lcid,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string
        categoryName);

    void GetCategoryDescription(
        [System.Runtime.InteropServices.InAttribute()] int categoryId,
        [System.Runtime.InteropServices.InAttribute()] uint lcid,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string categoryDescription
    );

    void GetCategoryWeight([System.Runtime.InteropServices.InAttribute()] int categoryId, out int categoryWeight);

    void GetParentCategory([System.Runtime.InteropServices.InAttribute()] int categoryId, out int parentCategoryId);

    void GetUniqueID(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string value);

    /// <summary>
    /// UnmanagedType.Struct on an object marshals it as a VARIANT, so the buttons come back in
    /// whatever variant form the implementer chooses.
    /// </summary>
    void GetCommandButtons([System.Runtime.InteropServices.InAttribute()] int categoryId,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object
        commandButtons);
}

[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("B9A18560-C006-4F2D-8E22-FF55389DABEB")]
public interface IAcadStockTool
{
    /// <summary>
    /// The created tool is returned as a raw IUnknown pointer, leaving the caller to query it for
    /// the interface it needs.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
    object CreateTool();
}

[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("C717E8F3-14C7-4D64-B442-72876DE32510")]
public interface IAcadToolContextMenu
{
    /// <summary>
    /// Receives a native menu handle and a range of command IDs from idCommandFirst to
    /// idCommandLast, plus the palette GUID by reference, and returns a uint to the caller.
    /// </summary>
    uint Customize(
        [System.Runtime.InteropServices.In] int contextFlag,
        [System.Runtime.InteropServices.In] uint menuHandle,
        [System.Runtime.InteropServices.In] uint idCommandFirst,
        [System.Runtime.InteropServices.In] uint idCommandLast,
        [System.Runtime.InteropServices.In] ref System.Guid paletteId);

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMenuHelp([System.Runtime.InteropServices.In] uint idCmd);

    /// <summary>
    /// Runs a menu command by its ID for the palette given by GUID, with a window handle passed as
    /// a uint.
    /// </summary>
    uint InvokeMenuCommand(
        [System.Runtime.InteropServices.In] uint idCmd,
        [System.Runtime.InteropServices.In] ref System.Guid paletteId,
        [System.Runtime.InteropServices.In] uint windowHandle);
}

[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("C8C6D2B1-A430-4949-8F5A-FF3C3533CF00")]
public interface IAcadToolDragSource
{
    /// <summary>
    /// The tool ID collections arrive as VARIANTs by reference. The data object is marshaled as a
    /// COM interface, and keyState carries the key and mouse state as a bit mask.
    /// </summary>
    void BeginDrag(
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object toolIds,
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object allStockToolIds,
        [System.Runtime.InteropServices.In] ref System.Guid currentStockToolId,
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] System.Windows.Forms.IDataObject data,
        [System.Runtime.InteropServices.In] uint keyState);

    void DragInProgress([System.Runtime.InteropServices.In] uint dropEffect);

    void EndDrag([System.Runtime.InteropServices.In] uint dropEffect);

    uint DragEnterDrawing(
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] System.Windows.Forms.IDataObject data,
        [System.Runtime.InteropServices.In] uint keyState,
        [System.Runtime.InteropServices.In] POINTL point);

    uint DragOverDrawing(
        [System.Runtime.InteropServices.In] uint keyState,
        [System.Runtime.InteropServices.In] POINTL point);

    void DragLeaveDrawing();

    uint DropInDrawing(
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] System.Windows.Forms.IDataObject data,
        [System.Runtime.InteropServices.In] uint keyState,
        [System.Runtime.InteropServices.In] POINTL pt);
}

[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("76B9A439-B3BF-4346-8001-74EBFAD3113A")]
public interface IAcadToolDropTarget
{
    /// <summary>
    /// Marked both In and Out, so the value the caller passes is visible to the implementer and any
    /// value assigned to it is copied back on return.
    /// </summary>
    void DragEnter(
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] System.Windows.Forms.IDataObject data,
        [System.Runtime.InteropServices.In] uint keyState,
        [System.Runtime.InteropServices.In] POINTL pt,
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref uint effect);

    void DragOver(
        [System.Runtime.InteropServices.In] uint keyState,
        [System.Runtime.InteropServices.In] POINTL pt,
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref uint effect);

    void DragLeave();

    /// <summary>
    /// Returns a VARIANT and also writes back effect. Both GUIDs pass by reference so native code
    /// supplies pointers to them.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
    object Drop(
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] System.Windows.Forms.IDataObject data,
        [System.Runtime.InteropServices.In] uint keyState,
        [System.Runtime.InteropServices.In] POINTL pt,
        [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref uint effect,
        [System.Runtime.InteropServices.In] ref System.Guid currentStockToolId,
        [System.Runtime.InteropServices.In] ref System.Guid parentId);

    /// <summary>
    /// Fills two outs: the menu text as a BSTR and a uint flag. The data is passed as a bare
    /// IUnknown rather than as an IDataObject.
    /// </summary>
    void GetDragDropContextMenuItem([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object data,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string menuItemText,
        out uint flag);
}

[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("2F1A2EE9-32C3-489A-A29E-08851FC927DA")]
public interface IAcadToolFlyoutShape
{
    /// <summary>
    /// The flyout tool IDs arrive as a single VARIANT, whose inner layout is left to caller and
    /// implementer.
    /// </summary>
    void SetFlyoutTools([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object flyoutToolIds);
}

[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.GuidAttribute("63ECCF04-51B1-4fe1-972C-9EFD420ADEF4")]
public interface IAcPiPropertyUnspecified
{
    /// <summary>
    /// PreserveSig keeps the HRESULT as the int return instead of turning failures into exceptions,
    /// so callers must check it themselves. The answer comes back through returnVal, marshaled as a
    /// VARIANT_BOOL.
    /// </summary>
    [System.Runtime.InteropServices.PreserveSigAttribute()]
    int IsValueUnspecified(
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object varId,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] out bool returnVal);

    /// <summary>
    /// Lacks PreserveSig, unlike its neighbours, so a failing HRESULT here is thrown rather than
    /// returned. The bool is sent as a VARIANT_BOOL.
    /// </summary>
    void SetUnspecified(
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object varId,
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool isUnspecified);

    /// <summary>
    /// Same pattern as IsValueUnspecified: the HRESULT is returned as an int and the boolean result
    /// goes through the out parameter.
    /// </summary>
    [System.Runtime.InteropServices.PreserveSigAttribute()]
    int IsUnspecifiedAllowed(
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object varId,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VariantBool)] out bool returnVal);

    /// <summary>
    /// The property is identified by a VARIANT ID, and the text shown for an unspecified value
    /// comes back as a BSTR.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetUnspecifiedString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varId);
}
