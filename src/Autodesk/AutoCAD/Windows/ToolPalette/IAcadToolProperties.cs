/*
 * Declares a dual COM interface for reading and writing a tool palette tool's properties. It
 * covers naming, help, type, flyout shape selection and images. Callers reach each member through
 * the vtable in declaration order or through IDispatch by the DispId numbers, so reordering
 * members or renumbering ids changes the contract existing clients rely on. Images travel as an
 * IUnknown object plus a resource name and a source file string.
 */
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
  [Guid("C7D10438-330C-461D-9DC0-C2D31F746D37")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface IAcadToolProperties
  {
    [DispId(1)]
    System.Guid ID { get; }

    [DispId(2)]
    string Name { get; set; }

    [DispId(3)]
    string Description { get; set; }

    [DispId(4)]
    string ToolTipText { get; set; }

    [DispId(5)]
    string HelpFile { get; set; }

    [DispId(6)]
    string HelpCommand { get; set; }

    [DispId(7)]
    string HelpData { get; set; }

    /// <summary>
    /// VariantBool marshaling returns a COM VARIANT_BOOL rather than a four-byte Win32 BOOL,
    /// matching the dual interface's automation types.
    /// </summary>
    [DispId(8)]
    bool IsReadOnly { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

    [DispId(9)]
    int ToolType { get; set; }

    [DispId(10)]
    bool IsFlyoutEnabled { [return: MarshalAs(UnmanagedType.VariantBool)] get; [param: MarshalAs(UnmanagedType.VariantBool)] set; }

    /// <summary>
    /// LPStruct on the setter passes the Guid by pointer, while the getter still returns it by
    /// value.
    /// </summary>
    [DispId(11)]
    System.Guid ShapePackageId { get; [param: MarshalAs(UnmanagedType.LPStruct)] set; }

    [DispId(12)]
    System.Guid CurrentShapeId { get; [param: MarshalAs(UnmanagedType.LPStruct)] set; }

    /// <summary>
    /// Typed as object, so the value crosses COM as a VARIANT whose contents this interface does
    /// not constrain.
    /// </summary>
    [DispId(13)]
    object ActiveShapeIds { get; set; }

    /// <summary>
    /// Width and height go in, while the image object and both strings come back through out
    /// parameters, in the same order SetImage takes them.
    /// </summary>
    [DispId(14)]
    void GetImage([In] int width, [In] int height, [MarshalAs(UnmanagedType.IUnknown)] out object value, [MarshalAs(UnmanagedType.BStr)] out string resourceName, [MarshalAs(UnmanagedType.BStr)] out string sourceFile);

    [DispId(15)]
    void SetImage([In] int width, [In] int height, [In] [MarshalAs(UnmanagedType.IUnknown)] object newVal, [In] [MarshalAs(UnmanagedType.BStr)] string resourceName, [In] [MarshalAs(UnmanagedType.BStr)] string sourceFile);

    [DispId(16)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetCustomData();

    [DispId(17)]
    void GetCurrentShape([MarshalAs(UnmanagedType.IUnknown)] out object ppTool);

    [DispId(18)]
    void GetOverlayImage([MarshalAs(UnmanagedType.IUnknown)] out object value, [MarshalAs(UnmanagedType.BStr)] out string resourceName, [MarshalAs(UnmanagedType.BStr)] out string sourceFile);

    [DispId(19)]
    void SetOverlayImage([In] [MarshalAs(UnmanagedType.IUnknown)] object newVal, [In] [MarshalAs(UnmanagedType.BStr)] string resourceName, [In] [MarshalAs(UnmanagedType.BStr)] string sourceFile);

    [DispId(20)]
    uint GetAcTcTool();
  }
}
