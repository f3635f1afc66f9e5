/*
 * Defines the flag enums, value enums and plain structs shared by the tool palette COM interfaces.
 * POINTL carries IDropTarget's cursor position, and the two counted-array structs carry
 * IPerPropertyBrowsing's predefined strings and cookies.
 */
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
  [Flags]
  public enum ImageOptionFlags : int
  {
    None = 0,
    RenderBitmapOpaque = 1,
    UserOverride = 2,
  }

  public enum ImageType : int
  {
    /// <summary>
    /// Uninitialized is -1 so it stays apart from every real format, which starts at 1; no member
    /// is zero, so a default ImageType has no named value.
    /// </summary>
    Uninitialized = -1,
    Bitmap = 1,
    MetaFile = 2,
    Icon = 3,
    EnhancedMetaFile = 4,
    Jpeg = 5,
    Png = 6,
    Gif = 7,
    Tiff = 8,
  }

  [Flags]
  public enum ItemOptionFlags : int
  {
    None = 0,
    SupportsAutoImage = 1,
    SupportsUserImage = 2,
    MenuUpdateImage = 4,
    MenuSetImage = 8,
    MenuRemoveImage = 16,
  }

  [Flags]
  public enum LoadFlags : int
  {
    /// <summary>
    /// No zero member exists, so an empty combination of these flags has no name.
    /// </summary>
    LoadLinks = 1,
    LoadImages = 2,
  }

  [ComVisible(true)]
  public struct POINTL
  {
    public int x;
    public int y;
  }

  [Flags]
  public enum RefreshFlags : int
  {
    RefreshItem = 1,
    RefreshLinkedItem = 2,
    RefreshImage = 4,
    RefreshStockTool = 8,
    RefreshChildren = 16,
    /// <summary>
    /// RefreshAll is 1+2+4+8+16, the five refresh bits, so it leaves RefreshShowProgress (64)
    /// unset; OR them together to get both.
    /// </summary>
    RefreshAll = 31,
    RefreshShowProgress = 64,
  }

  [Flags]
  public enum SaveFlags : int
  {
    SaveLinksAsLinks = 1,
    SaveLinksAsEmbedded = 2,
    SaveImages = 4,
    SaveAs = 8,
    SaveOverlayImages = 16,
    SaveAnsi = 32,
  }

  public enum ToolType : int
  {
    Normal = 1,
    Flyout = 2,
    Text = 3,
    Separator = 4,
  }

  [ComVisible(true)]
  public struct tagCADWORD
  {
    public uint cElems;
    /// <summary>
    /// cElems gives how many entries pElems points to; the pointer field makes this struct usable
    /// only in unsafe code.
    /// </summary>
    public unsafe uint* pElems;
  }

  [ComVisible(true)]
  public struct tagCALPOLESTR
  {
    public uint cElems;
    public unsafe char** pElems;
  }
}
