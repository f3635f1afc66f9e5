using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    /// <summary>
    /// SchemeCollection enables applications to programmatically iterate through the registered schemes.
    /// </summary>
    public sealed partial class SchemeCollection : System.Collections.ICollection
    {
        unsafe private AcTcManager* m_mgr;

        /// <summary>
        /// The pointer is stored before the null check. A null manager is never usable, because the
        /// constructor throws.
        /// </summary>
        internal unsafe SchemeCollection(AcTcManager* mgr)
        {
            m_mgr = mgr;
            if (mgr == null)
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Gets the number of items in the current collection.
        /// </summary>
        /// <value>Count of items in this collection.</value>
        public unsafe int Count
        {
            get
            {
                // The count is read from the native manager on every call, so it reflects schemes
                // added or removed after this collection was created.
                int result = Interop.acTcSchemeGetCount(m_mgr);
                // Keeps this wrapper reachable until the native call has returned.
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // The number of schemes is owned by the native manager and cannot be set from
                // here.
                throw new System.InvalidOperationException();
            }
        }
        /// <summary>
        /// Gets the Scheme object at the specified index.
        /// </summary>
        /// <value>Returns the specified Scheme object.</value>
        /// <param name="index">Index of the Scheme object.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the index is not valid.</exception>
        public unsafe Scheme this[int index]
        {
            get
            {
                // The upper bound is the live native count, so a valid index can become invalid if
                // a scheme is removed between calls.
                if (index >= 0 &&
                    index < Interop.acTcSchemeGetCount(m_mgr))
                {
                    IntPtr ptr = new IntPtr(Interop.acTcSchemeItemGetAt(m_mgr, index));
                    // The returned Scheme does not auto-delete, because the native manager still
                    // owns the scheme.
                    Scheme result = Scheme.Create(ptr, false);
                    GC.KeepAlive(this);
                    return result;
                }
                throw new System.ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets an enumerator object that enables enumeration of all the items in the current collection.
        /// </summary>
        /// <returns>An enumerator for this collection.</returns>
        public unsafe System.Collections.IEnumerator GetEnumerator()
        {
            // The enumerator holds the raw manager pointer and reads the count again on each step,
            // so it does not keep a snapshot.
            return new SchemeEnumeratorImpl(m_mgr);
        }

        /// <summary>
        /// Copies the Scheme objects in the SchemeCollection to a one-dimensional Array instance beginning at the specified index.
        /// </summary>
        /// <param name="array">Destination array for this operation.</param>
        /// <param name="index">Starting index in the destination array.</param>
        void System.Collections.ICollection.CopyTo(System.Array array, int index)
        {
            int current = 0;
            // Count is re-read on every pass, so the loop follows the native count as it is at
            // each step. An empty collection copies nothing.
            if (0 < Count)
            {
                do
                {
                    // Items are placed at index + position. With index 2 and three schemes, slots
                    // 2, 3 and 4 are filled.
                    array.SetValue(this[current], current + index);
                    ++current;
                }
                while (current < Count);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Copies the Scheme objects in the SchemeCollection to a one-dimensional Array instance beginning at the specified index.
        /// </summary>
        /// <param name="array">Destination array for this operation.</param>
        /// <param name="index">Starting index in the destination array.</param>
        public void CopyTo(Scheme[] array, int index)
        {
            int current = 0;
            if (0 < Count)
            {
                do
                {
                    Scheme val = this[current];
                    // The caller's array must have room for Count items starting at index, or the
                    // array access throws.
                    array[current + index] = val;
                    ++current;
                }
                while (current < Count);
            }
        }

        /// <summary>
        /// Removes the specified Scheme object from this collection.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if the argument value is null reference.</exception>
        /// <exception cref="System.ArgumentException">Thrown if the scheme is not in this collection.</exception>
        public unsafe void Remove(Scheme scheme)
        {
            if (scheme == null)
            {
                throw new System.ArgumentNullException();
            }
            // CheckBoolean turns a false result from the native remove into a managed exception.
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcRemoveScheme(m_mgr, scheme.GetImpObj()));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Removes the specified Scheme object from this collection.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown if the argument value is null reference.</exception>
        /// <exception cref="System.ArgumentException">Thrown if the scheme is not in this collection.</exception>
        public void Remove(string name)
        {
            // Lookup is by name. A name that matches no scheme throws ArgumentException instead of
            // being ignored.
            Scheme scheme = Find(name);
            if (scheme == null)
            {
                throw new System.ArgumentException();
            }
            Remove(scheme);
        }

        /// <summary>
        /// Finds the scheme with the given name.
        /// </summary>
        /// <returns>The scheme, or null if no scheme has that name.</returns>
        public unsafe Scheme Find(string name)
        {
            AcTcScheme* pScheme = Interop.acTcFindScheme(m_mgr, name);
            Scheme result = pScheme == null ? null : Scheme.Create(new IntPtr(pScheme), false);
            GC.KeepAlive(this);
            return result;
        }

        // ICollection interface members
        #region ICollection interface implementation
        bool System.Collections.ICollection.IsSynchronized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }
        #endregion
    }

    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcCatalogSet")]
    public class CatalogSet : Autodesk.AutoCAD.Runtime.DisposableWrapper
    {
        unsafe internal AcTcCatalogSet* GetImpObj()
        {
            // Every call returns the current unmanaged pointer. GC.KeepAlive holds the wrapper
            // reachable until the pointer has been read.
            AcTcCatalogSet* result = (AcTcCatalogSet*)UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return result;
        }

        internal static CatalogSet Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                return new CatalogSet(unmanagedPointer, bAutoDelete);
        }

        protected CatalogSet(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
        /// <summary>
        /// Deletes the unmanaged object.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }

        /// <summary>
        /// Gets the Scheme object associated with this collection.
        /// </summary>
        public unsafe Scheme Scheme
        {
            get
            {
                IntPtr ptr = new IntPtr(Interop.acTcCatalogSetGetScheme(GetImpObj()));
                // The Scheme is created with autoDelete false, so the native object is not freed
                // through this wrapper.
                Scheme result = Scheme.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
        }
        /// <summary>
        /// Gets the CatalogItemCollection that holds all the catalogs in the collection.  
        /// </summary>
        public unsafe CatalogItemCollection Catalogs
        {
            get
            {
                // The collection is bound to this catalog set's native pointer rather than to the
                // manager.
                return new CatalogItemCollection(GetImpObj());
            }
        }

        /// <summary>
        /// Loads the catalogs that are associated with the collection.
        /// </summary>
        public unsafe void LoadCatalogs()
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcLoadCatalogSet(GetImpObj()));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Loads the catalogs that are associated with the collection.
        /// </summary>
        /// <param name="options">Load options flags.</param>
        public unsafe void LoadCatalogs(LoadFlags options)
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcLoadCatalogSetEx(GetImpObj(), (uint)options));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Unloads the catalogs that are associated with the collection.
        /// </summary>
        public unsafe void UnloadCatalogs()
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcUnloadCatalogSet(GetImpObj()));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Saves the catalogs that are associated with the collection.
        /// </summary>
        public unsafe void SaveCatalogs()
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcSaveCatalogSet(GetImpObj()));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Saves the catalogs that are associated with the collection.
        /// </summary>
        /// <param name="flags">Save options flags.</param>
        public unsafe void SaveCatalogs(SaveFlags flags)
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcSaveCatalogSetEx(GetImpObj(), (uint)flags));
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// StockTool's help you create tools in the catalog.
    /// </summary>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcStockTool")]
    public sealed class StockTool : CatalogItem
    {
        unsafe internal AcTcStockTool* GetImpObj()
        {
            return (AcTcStockTool*)base.GetImpObj();
        }

        internal static StockTool Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                return new StockTool(unmanagedPointer, bAutoDelete);
        }

        protected StockTool(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
        /// <summary>
        /// Creates a tool on the CurrentTool palette that corresponds to this StockTool object.
        /// </summary>
        public unsafe Tool CreateTool()
        {
            // Passing 1 applies the stock tool's default property overrides, the same as
            // CreateTool(true).
            IntPtr ptr = new IntPtr(Interop.acTcStockToolCreateTool(GetImpObj(), 1));
            // The new tool is created with autoDelete true, so the returned wrapper owns the
            // native tool it points to.
            Tool result = Tool.Create(ptr, true);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Creates a tool on the CurrentTool palette that corresponds to this StockTool object.
        /// </summary>
        /// <param name="setDefaults">Apply the property overrides for this StockTool object.</param>
        public unsafe Tool CreateTool([MarshalAs(UnmanagedType.U1)] bool setDefaults)
        {
            IntPtr ptr = new IntPtr(Interop.acTcStockToolCreateTool(GetImpObj(), setDefaults ? 1 : 0));
            Tool result = Tool.Create(ptr, true);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Tools are the palette items that you typically single-click to use with AutoCAD. 
    /// Normally a tool has its own shape, but you can also create special flyout tools that 
    /// contain other shapes that were previously authored with other tools.
    /// </summary>
    /// <remarks>
    /// Tools reside in the CurrentTool palette, and you choose tools for use with applications.
    /// </remarks>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcTool")]
    public sealed class Tool : CatalogItem
    {
        unsafe internal AcTcTool* GetImpObj()
        {
            return (AcTcTool*)base.GetImpObj();
        }

        internal static Tool Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                if (unmanagedPointer == IntPtr.Zero)
                {
                    return null;
                }
                return new Tool(unmanagedPointer, bAutoDelete);
        }

        protected Tool(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
        /// <summary>
        /// Gets the associated stock tool of this tool.
        /// </summary>
        public unsafe StockTool StockTool
        {
            get
            {
                IntPtr ptr = new IntPtr(Interop.acTcToolGetStockTool(GetImpObj()));
                // The stock tool belongs to the native side, so this wrapper does not delete it.
                StockTool result = StockTool.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
        }
        /// <summary>
        /// Gets or sets the tool type of the tool.
        /// </summary>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if the value is not valid. See <see cref="Autodesk.AutoCAD.Windows.ToolPalette.ToolType"/> for valid values.</exception>
        public unsafe ToolType ToolType
        {
            get
            {
                AcTc.ToolType result = Interop.acTcToolGetType(GetImpObj());
                GC.KeepAlive(this);
                // The native tool type is cast straight to the managed enum, so the two enums must
                // keep the same values.
                return (ToolType)result;
            }
            set
            {
                // Values that the native side rejects cause CheckBoolean to throw.
                Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcToolSetType(GetImpObj(), (AcTc.ToolType)value));
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Gets whether the current tool should show a flyout menu when right-clicked.
        /// </summary>
        public unsafe bool IsFlyoutEnabled
        {
                [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Any non-zero native result counts as true.
                bool result = Interop.acTcToolIsFlyoutEnabled(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return result;
            }
        }
        /// <summary>
        /// Gets or sets the shape package of the tool. The shape package is the catalog item that holds the tool's shapes. 
        /// </summary>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if the value is not valid.</exception>
        public unsafe CatalogItem ShapePackage
        {
            get
            {
                IntPtr ptr = new IntPtr(Interop.acTcToolGetShapePackage(GetImpObj()));
                CatalogItem result = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // Null is rejected before the call because a native pointer is needed for the new
                // shape package.
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcToolSetShapePackage(GetImpObj(), value.GetImpObj()));
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Gets or sets the current shape of the tool.
        /// </summary>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if the value is not valid. See <see cref="Autodesk.AutoCAD.Windows.ToolPalette.CatalogItem.ID"/>.</exception>
        public unsafe Tool CurrentShape
        {
            get
            {
                IntPtr ptr = new IntPtr(Interop.acTcToolGetCurrentShape(GetImpObj()));
                Tool result = Tool.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // Null is rejected because the native setter needs a tool pointer.
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcToolSetCurrentShape(GetImpObj(), value.GetImpObj()));
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Gets the GUID of the current shape (if any).
        /// </summary>
        public unsafe Guid CurrentShapeGuid
        {
            get
            {
                // The current shape is read straight from the native tool, and its ID supplies the
                // GUID.
                Tool currentShape = Tool.Create(new IntPtr(Interop.acTcToolGetCurrentShape(GetImpObj())), false);
                if (currentShape == null)
                {
                    GC.KeepAlive(this);
                    return Guid.Empty;
                }
                Guid result = currentShape.ID;
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Enables or disables the flyout menu that is connected with this tool.
        /// </summary>
        /// <param name="useFlyout">True to enable or False to disable.</param>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if the ToolType property is not set to ShapeSheet.</exception>
        public unsafe void EnableFlyout([MarshalAs(UnmanagedType.U1)] bool useFlyout)
        {
            // The native side fails, and CheckBoolean throws, when the tool type does not permit a
            // flyout.
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcToolEnableFlyout(GetImpObj(), useFlyout ? 1 : 0));
            GC.KeepAlive(this);
        }
    }
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcCategory")]
    public class Category : CatalogItem
    {
        unsafe internal AcTcCategory* GetImpObj()
        {
            return (AcTcCategory*)base.GetImpObj();
        }

        internal static Category Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                return new Category(unmanagedPointer, bAutoDelete);
        }

        protected Category(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Catalogs are collections of items, packages, and categories.
    /// </summary>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcCatalog")]
    public sealed class Catalog : Category
    {
        unsafe internal AcTcCatalog* GetImpObj()
        {
            return (AcTcCatalog*)base.GetImpObj();
        }

        internal static Catalog Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                return new Catalog(unmanagedPointer, bAutoDelete);
        }

        protected Catalog(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Packages are collections of items. For example, the shapes in a shape catalog are stored in a package.
    /// </summary>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcPackage")]
    public class Package : CatalogItem
    {
        unsafe internal AcTcPackage* GetImpObj()
        {
            return (AcTcPackage*)base.GetImpObj();
        }

        internal static Package Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                return new Package(unmanagedPointer, bAutoDelete);
        }

        protected Package(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Palettes represent the contents of individual tabs
    /// Palettes contain tools
    /// </summary>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcPalette")]
    public sealed class Palette : Package
    {
        internal static Palette Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
                return new Palette(unmanagedPointer, bAutoDelete);
        }

        protected Palette(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }

    /// <summary>
    /// Provides access to the tool palette catalogs and schemes.
    /// </summary>
    [Autodesk.AutoCAD.Runtime.Wrapper("AcTcManager")]
    public sealed class ToolPaletteManager : Autodesk.AutoCAD.Runtime.DisposableWrapper
    {
        unsafe internal AcTcManager* GetImpObj()
        {
            AcTcManager* result = (AcTcManager*)UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return result;
        }

        internal static ToolPaletteManager Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            return new ToolPaletteManager(unmanagedPointer, bAutoDelete);
        }

        protected ToolPaletteManager(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// The body is empty, so disposing never frees the native manager, and it stays shared.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        public static unsafe ToolPaletteManager Manager
        {
            get
            {
                // Each call builds a new non-owning wrapper around the same native manager
                // pointer.
                IntPtr ptr = new IntPtr(Interop.AcTcGetManager());
                return Create(ptr, false);
            }
        }

        public unsafe CatalogItemCollection StockToolCatalogs
        {
            get
            {
                // true selects the stock tool catalogs, and false selects the ordinary catalogs.
                return new CatalogItemCollection(GetImpObj(), true);
            }
        }

        public unsafe CatalogItemCollection Catalogs
        {
            get
            {
                return new CatalogItemCollection(GetImpObj(), false);
            }
        }

        public unsafe CatalogItem ShapeCatalog
        {
            get
            {
                IntPtr ptr = new IntPtr(Interop.acTcGetShapeCatalog(GetImpObj()));
                CatalogItem result = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Returns a SchemeCollection.
        /// </summary>
        public unsafe SchemeCollection Schemes
        {
            get
            {
                return new SchemeCollection(GetImpObj());
            }
        }

        /// <summary>
        /// Loads all catalogs and shape catalogs.
        /// </summary>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if catalogs are not loaded.</exception>
        public unsafe void LoadCatalogs()
        {
            // The no-argument form always loads the registered and stock tool catalogs with their
            // links.
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcLoadCatalogsEx(GetImpObj(), (uint)(CatalogTypeFlags.Catalog | CatalogTypeFlags.StockToolCatalog), (uint)LoadFlags.LoadLinks));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Loads catalogs using flags.
        /// Based on the given flags this will load either all catalogs, or individually loads either all shape catalogs or all catalogs.
        /// A stockshape catalog is also required in order to load shape catalogs.
        /// </summary>
        /// <param name="flags">Catalog type flags.</param>
        /// <param name="options">Load options flags.</param>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if catalogs are not loaded.</exception>
        public unsafe void LoadCatalogs(CatalogTypeFlags flags, LoadFlags options)
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcLoadCatalogsEx(GetImpObj(), (uint)flags, (uint)options));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Unloads all catalogs and shape catalogs.
        /// </summary>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if catalogs are not unloaded.</exception>
        public unsafe void UnloadCatalogs()
        {
            // The no-argument form always unloads the registered and stock tool catalogs.
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcUnloadCatalogs(GetImpObj(), (uint)(CatalogTypeFlags.Catalog | CatalogTypeFlags.StockToolCatalog)));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Unloads catalogs using flags.
        /// Based on the given flags this will unload either all catalogs, or individually unloads either all shape catalogs or all catalogs.
        /// </summary>
        /// <param name="flags">Catalog type flags.</param>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if catalogs are not unloaded.</exception>
        public unsafe void UnloadCatalogs(CatalogTypeFlags flags)
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcUnloadCatalogs(GetImpObj(), (uint)flags));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Saves all loaded shape catalogs and catalogs to their source.
        /// </summary>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if catalogs are not saved.</exception>
        public unsafe void SaveCatalogs()
        {
            // The no-argument form always saves the registered and stock tool catalogs, with
            // links saved as links.
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcSaveCatalogsEx(GetImpObj(), (uint)(CatalogTypeFlags.Catalog | CatalogTypeFlags.StockToolCatalog), (uint)SaveFlags.SaveLinksAsLinks));
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Saves loaded catalogs using flags.
        /// </summary>
        /// <param name="flags">Catalog type flags.</param>
        /// <param name="options">Save options flags.</param>
        /// <exception cref="Autodesk.AutoCAD.Runtime.Exception">Thrown if catalogs are not saved.</exception>
        public unsafe void SaveCatalogs(CatalogTypeFlags flags, SaveFlags options)
        {
            Autodesk.AutoCAD.Runtime.Interop.CheckBoolean(Interop.acTcSaveCatalogsEx(GetImpObj(), (uint)flags, (uint)options));
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Provides a CatalogItem collection (Either Catalogs or StockToolCatalogs)
    /// </summary>
    /// <remarks>CatalogCollection enables applications to programmatically iterate through the registered catalogs.
    /// Use the manager's Catalogs property to acess the catalogs.  
    /// </remarks>
    internal sealed class CatalogItemEnumeratorImpl : System.Collections.IEnumerator
    {
        private unsafe AcTcManager* m_mgr;
        private unsafe AcTcCatalogSet* m_catSet;
        private bool m_bStockCatalog;
        private int m_index;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="mgr">A pointer to the manager (Needed to set the initial value index and to retrive the schems.)</param>
        /// <param name="stockCatalog">If true the enuemrator will use the stock catalogs.</param>
        internal unsafe CatalogItemEnumeratorImpl(AcTcManager* mgr, [MarshalAs(UnmanagedType.U1)] bool stockCatalog, AcTcCatalogSet* catset)
        {
            m_mgr = mgr;
            m_catSet = catset;
            m_bStockCatalog = stockCatalog;
            // -1 means MoveNext has not been called yet, and Current throws in that state.
            m_index = -1;
        }

        /// <summary>
        /// Gets the current element. Will throw an exception if the MoveNext has not been called or the last call to MoveNext returned false.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if the MoveNext has not been called or the last call to MoveNext has failed.</exception>
        public unsafe object Current
        {
            get
            {
                // is the index valid?
                if (m_index == -1)
                {
                    throw new System.InvalidOperationException();
                }
                int index = m_index;
                AcTcCatalogItem* item;

                // is the value in the valid range?
                if (index >= getCount())
                {
                    throw new System.InvalidOperationException();
                }

                // A non-null manager selects the manager's catalog lists. Otherwise the catalog
                // set pointer is used.
                if (m_mgr != null)
                {
                    if (m_bStockCatalog)
                    {
                        item = Interop.acTcManagerGetAtStockCatalog(m_mgr, index);
                    }
                    else
                    {
                        item = Interop.acTcManagerGetAtCatalog(m_mgr, index);
                    }
                }
                else
                {
                    item = Interop.acTcCatalogSetGetAt(m_catSet, index);
                }

                // A null native item is reported as an invalid enumerator state rather than
                // wrapped.
                if (item == null)
                {
                    throw new System.InvalidOperationException();
                }

                IntPtr ptr = new IntPtr(item);
                CatalogItem result = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool MoveNext()
        {
            int index = m_index + 1;

            // When the end is reached, m_index is left unchanged, so Current still returns the
            // last item after MoveNext returns false.
            if (index < getCount())
            {
                m_index = index;
                return true;
            }

            return false;
        }

        public void Reset()
        {
            m_index = -1;
        }

        /// <summary>
        /// The count comes from the same source that Current reads from, chosen by m_mgr and
        /// m_bStockCatalog.
        /// </summary>
        private unsafe int getCount()
        {
            if (m_mgr != null)
            {
                if (m_bStockCatalog)
                {
                    int result = Interop.acTcManagerGetCountStockCatalog(m_mgr);
                    GC.KeepAlive(this);
                    return result;
                }
                else
                {
                    int result = Interop.acTcManagerGetCountCatalog(m_mgr);
                    GC.KeepAlive(this);
                    return result;
                }
            }
            else
            {
                int result = Interop.acTcCatalogSetGetCount(m_catSet);
                GC.KeepAlive(this);
                return result;
            }
        }
    }

    /// <summary>
    /// Provides a Scheme collection
    /// </summary>
    /// <remarks>SchemeEnumeratorImpl enables applications to programmatically iterate through the registered schemes.
    /// Use the SchemeCollection's GetEnumerator to acess the schemes.
    /// </remarks>
    internal sealed class SchemeEnumeratorImpl : System.Collections.IEnumerator
    {
        private unsafe AcTcManager* m_mgr;
        private int m_index;

        internal unsafe SchemeEnumeratorImpl(AcTcManager* mgr)
        {
            m_mgr = mgr;
            m_index = -1;
        }

        public unsafe object Current
        {
            get
            {
                // is the index valid?
                if (m_index == -1)
                {
                    throw new System.InvalidOperationException();
                }
                int index = m_index;

                // is the value in the valid range?
                if (index >= Interop.acTcSchemeGetCount(m_mgr))
                {
                    throw new System.InvalidOperationException();
                }

                AcTcScheme* pAcTcScheme = Interop.acTcSchemeItemGetAt(m_mgr, index);
                if (pAcTcScheme == null)
                {
                    throw new System.InvalidOperationException();
                }

                IntPtr ptr = new IntPtr(pAcTcScheme);
                Scheme result = Scheme.Create(ptr, false);
                GC.KeepAlive(this);
                return result;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe  bool MoveNext()
        {
            int index = m_index + 1;

            // Every step compares with the live native scheme count.
            if (index < Interop.acTcSchemeGetCount(m_mgr))
            {
                m_index = index;
                return true;
            }

            return false;
        }

        public void Reset()
        {
            m_index = -1;
        }
    }

    public class Util
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetSettings(AcTcSettings eSetting)
        {
            // A non-zero native result counts as success.
            return Interop.AcTcSetSettings((AcTcImp.Settings)eSetting) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetHostInfo(int lMajorVersion, int lMinorVersion, [MarshalAs(UnmanagedType.U1)] bool bBldEnvironment)
        {
            // A non-zero native result counts as success.
            return Interop.AcTcSetHostInfo(lMajorVersion, lMinorVersion, bBldEnvironment) != 0;
        }
    }

    class XmlUtil
    {
    }
}
namespace CrtImplementationDetails
{
    /// <summary>
    /// Thrown when a C++/CLI module fails to load.
    /// </summary>
    [Serializable]
    class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context
        )
          : base(info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }

  /// <summary>
  /// Thrown while loading a C++/CLI module if an exception is thrown while 
  /// running the module's exception handler routine.
  /// 
  /// <example>
  /// Consider the following scenario:
  /// 
  /// 1. A C++/CLI module fails while loading because of a run-time exception.
  /// 2. The (manged) exception handler that AutoCAD runs in response to this failure 
  /// itself throws an exception while trying to display the initial exception to the user.
  /// 
  /// In this scenario, the exception thrown by AutoCAD is an instance of ModuleLoadExceptionHandlerException.
  /// </example>
  /// </summary>
  
    [Serializable]
    class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        private Exception _nestedException = null;
        private const string formatString =
              "\n{0}: {1}" +
              "\n--- Start of primary exception ---\n{2}" +
              "\n--- End of primary exception ---\n" +
              "\n--- Start of nested exception ---\n{3}" +
              "\n--- End of nested exception ---\n";

        protected ModuleLoadExceptionHandlerException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context
        )
          : base(info, context)
        {
            // The nested exception is read back under the same "NestedException" key that
            // GetObjectData writes. The two keys must stay identical or deserialization will fail.
            this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
          : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        public Exception NestedException
        {
            get
            {
                return this._nestedException;
            }

            set
            {
                this._nestedException = value;
            }
        }

        public override string ToString()
        {
            string nestedExcToString;

            // A missing inner or nested exception prints as an empty section rather than throwing,
            // so ToString still works when only one of them is set.
            string innerExcToString = (InnerException == null) ? String.Empty : InnerException.ToString();

            nestedExcToString = (NestedException == null) ? String.Empty : NestedException.ToString();

            // Placeholders 0 to 3 in formatString are the type, the message, the primary (inner)
            // exception and the nested exception, in that order.
            string result =
              String.Format(
                formatString,
                new object[]
                {
                  this.GetType(),
                  (Message == null) ? String.Empty : Message,
                  (innerExcToString == null) ? String.Empty : innerExcToString,
                  (nestedExcToString == null) ? String.Empty : nestedExcToString
                }
              );

            return result;
        }

        /// <summary>
        /// This method supports the .NET infrastructure.
        /// </summary>
        [System.Security.SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The nested exception is stored alongside the base state under the key that the
            // serialization constructor reads.
            info.AddValue("NestedException", this.NestedException, typeof(Exception));
        }
    }
    internal class ModuleUninitializer : System.Collections.Stack
    {
        static object _lock = new object();

        /// <summary>
        /// The single instance is created by the static initializer, so its constructor hooks the
        /// unload events once, when this type is first used.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// Manually add a handler to the unmanged event.
        /// Useful for planned early unloading.
        /// </summary>
        /// <param name="handler"></param>
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                // All pushes and the cleanup walk share _lock, so a handler added while cleanup is
                // running waits until the walk finishes.
                System.Threading.Monitor.Enter(_lock, ref lockTaken);
                // The handler is prepared when it is added, so that less work is left to do when
                // it is later called during unload.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(_lock);
                }
            }
        }

        /// <summary>
        /// Private constructor only ever gets called from our static initializer
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // The same delegate is hooked to both DomainUnload and ProcessExit, so registered
            // cleanups run when the domain unloads and also when the process exits.
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload +=
              handler;
            AppDomain.CurrentDomain.ProcessExit +=
              handler;
        }

        /// <summary>
        /// This fires when an appdomain is unloaded
        /// </summary>
        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                // The lock is taken inside the try with the ref overload so that lockTaken is set
                // exactly when the lock is held, and the finally releases it only in that case.
                System.Threading.Monitor.Enter(_lock, ref lockTaken);
                // Invoke all handlers that we have registered over time
                foreach (EventHandler userCleanup in this)
                {
                    userCleanup(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(_lock);
                }
            }
        }
    }
}
/// <summary>
/// The declared Size fixes the byte length that the native code expects. The single field only
/// gives the struct a type and does not describe its layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=33)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord33
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=36)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord36
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=47)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord47
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=28)]
[NativeCppClass]
internal struct NativeSlot28
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=20)]
[NativeCppClass]
internal struct NativeTag20
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=28)]
[NativeCppClass]
internal struct NativeCell28
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=12)]
[NativeCppClass]
internal struct NativeKey12
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=1048)]
[UnsafeValueType]
[NativeCppClass]
internal struct ACTC_IMAGE_INFO
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=1544)]
[UnsafeValueType]
[NativeCppClass]
internal struct ACTC_TARGET_PRODUCT_INFO
{
	private int data;
}

/// <summary>
/// These 16-byte structs are only used behind pointers here. Their fields are never read from
/// managed code.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcCatalog
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcCatalogItem
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcCatalogSet
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcCategory
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcImage
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcImageList
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcManager
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcPackage
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcScheme
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcStockTool
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=16)]
[NativeCppClass]
internal struct AcTcTool
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size=8)]
[NativeCppClass]
internal struct CSize
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=4)]
[NativeCppClass]
internal struct HBITMAP__
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size=4)]
[NativeCppClass]
internal struct HDC__
{
	private int data;
}
