/*
 * Declares an IUnknown-based COM drag-and-drop target with four callbacks for enter, over, leave
 * and drop. Each reports the cursor as a POINTL and exchanges effect bits through a ref argument.
 * The data object here is the Windows Forms IDataObject.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
  [Guid("00000122-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IDropTarget
  {
    void DragEnter([In] [MarshalAs(UnmanagedType.Interface)] IDataObject data, [In] uint keyState, [In] POINTL pt, [In] [Out] ref uint effect);

    void DragOver([In] uint keyState, [In] POINTL pt, [In] [Out] ref uint effect);

    void DragLeave();

    void Drop([In] [MarshalAs(UnmanagedType.Interface)] IDataObject data, [In] uint keyState, [In] POINTL pt, [In] [Out] ref uint effect);
  }
}
