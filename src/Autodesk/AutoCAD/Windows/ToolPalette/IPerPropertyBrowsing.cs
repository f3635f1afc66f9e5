/*
 * Declares an IUnknown-based COM interface for per-property display strings, property page mapping
 * and predefined value lists, each keyed by dispatch id.
 */
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
  [Guid("376BD3AA-3845-101B-84ED-08002B2EC713")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPerPropertyBrowsing
  {
    void GetDisplayString([In] int dispatchId, [MarshalAs(UnmanagedType.BStr)] out string value);

    void MapPropertyToPage([In] int dispatchId, out System.Guid clsid);

    /// <summary>
    /// The two counted arrays returned are parallel, and each cookie is later passed to
    /// GetPredefinedValue to fetch its matching value.
    /// </summary>
    void GetPredefinedStrings([In] int dispatchId, out tagCALPOLESTR value, out tagCADWORD cookie);

    void GetPredefinedValue([In] int dispatchId, [In] uint cookie, [MarshalAs(UnmanagedType.Struct)] out object value);
  }
}
