/*
 * Declares a dual COM interface for a modal property editor that may rewrite the BSTR value in
 * place and is handed the active shapes' object ids.
 */
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
  [Guid("E02E2694-51AB-443a-A3B0-1B3BF057ADD3")]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [ComVisible(true)]
  public interface IOPMPropertyDialog
  {
    void DoModal([In, Out, MarshalAs(UnmanagedType.BStr)] ref string propertyValue, [In] Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection activeShapes);
  }
}
