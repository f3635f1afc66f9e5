/*
 * Declares an IUnknown-based COM interface that is asked, per dispatch id, for a property's
 * display name, whether it is editable and whether it is shown, with every answer returned through
 * an out parameter.
 */
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
  [Guid("1236EAA4-7715-11d1-A2DA-0060B06B2D46")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IOPMPropertyExtension
  {
    void GetDisplayName([In] int dispatchId, [MarshalAs(UnmanagedType.BStr)] out string propertyName);
    void Editable([In] int dispatchId, out int value);
    void ShowProperty([In] int dispatchId, out int show);
  }
}
