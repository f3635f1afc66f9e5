/*
 * Wraps a native tool-catalog item so managed code can read and change its identity, access
 * rights, link, refresh, overlay image and child list. The properties and methods fetch the native
 * pointer through GetImpObj, make one native call, turn int results into bool or cast enums, and
 * then call GC.KeepAlive so the wrapper stays reachable until that call has returned. Related
 * items such as the root, the parent or a child come back through Create, which picks the managed
 * subclass that matches the native item's type. Those wrappers are built with autoDelete false, so
 * they do not own the native objects they point at.
 */
using System;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    [WrapperAttribute("AcTcCatalogItem")]
    public partial class CatalogItem : DisposableWrapper
    {
        /// <summary>
        /// Reinterprets the wrapper's stored IntPtr as the native item pointer; the KeepAlive stops
        /// the wrapper being collected while that pointer is being read.
        /// </summary>
        unsafe internal AcTcCatalogItem *GetImpObj()
        {
            AcTcCatalogItem *p = (AcTcCatalogItem *)base.UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return p;
        }

        /// <summary>
        /// Protected parameterless constructor for subclasses; it attaches no native pointer here.
        /// </summary>
        protected CatalogItem()
        {
        }

        /// <summary>
        /// autoDelete tells the base wrapper whether it owns the native object; Create passes its
        /// flag straight through to this constructor.
        /// </summary>
        protected CatalogItem(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Wraps a native item in the managed class of its type; a zero pointer gives null.
        /// </summary>
        static internal unsafe CatalogItem Create(IntPtr unmanagedPointer, bool bAutoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
            {
                return null;
            }
            // The native item reports its own type, so the managed class follows the native object
            // rather than the caller's choice. For example, a pointer whose native type is
            // ItemPalette yields a Palette, and any type not listed yields a plain CatalogItem.
            switch (AcTcCatalogItem_GetType((AcTcCatalogItem *)unmanagedPointer.ToPointer()))
            {
                case AcTc.CatalogItemType.ItemTool:
                    return Tool.Create(unmanagedPointer, bAutoDelete);
                case AcTc.CatalogItemType.ItemStockTool:
                    return StockTool.Create(unmanagedPointer, bAutoDelete);
                case AcTc.CatalogItemType.ItemPalette:
                    return Palette.Create(unmanagedPointer, bAutoDelete);
                case AcTc.CatalogItemType.ItemCatalog:
                    return Catalog.Create(unmanagedPointer, bAutoDelete);
                case AcTc.CatalogItemType.ItemCategory:
                    return Category.Create(unmanagedPointer, bAutoDelete);
                case AcTc.CatalogItemType.ItemPackage:
                    return Package.Create(unmanagedPointer, bAutoDelete);
                default:
                    return new CatalogItem(unmanagedPointer, bAutoDelete);
            }
        }

        /// <summary>
        /// Does nothing for this class, so releasing a plain CatalogItem wrapper frees no native
        /// memory even when autoDelete is true; subclasses may override it.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }

        public unsafe Guid ID
        {
            get
            {
                Guid id;
                // The native call writes the Guid into the local through its address; the local is
                // on the stack, so it needs no pinning.
                AcTcCatalogItem_GetID(GetImpObj(), &id);
                GC.KeepAlive(this);
                return id;
            }
        }

        public unsafe bool HasChildren
        {
            get
            {
                // The native side returns an int and any nonzero value counts as true; the other
                // flag getters below use the same conversion.
                bool bHasChildren = AcTcCatalogItem_HasChildren(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bHasChildren;
            }
        }

        public unsafe AccessRight AccessRight
        {
            get
            {
                // A plain numeric cast between the managed AccessRight and the native
                // AcTc.AccessRight, so the two enums must keep matching values.
                AccessRight accessRight =
                    (AccessRight)AcTcCatalogItem_GetAccessRight(GetImpObj());
                GC.KeepAlive(this);
                return accessRight;
            }

            set
            {
                // The native result goes to Interop.CheckBoolean instead of being returned, so the
                // setter itself has nothing for the caller to check.
                Interop.CheckBoolean(
                    AcTcCatalogItem_SetAccessRight(
                        GetImpObj(),
                        (AcTc.AccessRight)value
                    )
                );
                GC.KeepAlive(this);
            }
            
        }

        public unsafe bool IsReadOnly
        {
            get
            {
                bool bIsReadOnly = AcTcCatalogItem_IsReadOnly(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bIsReadOnly;
            }
        }

        public unsafe CatalogItem Root
        {
            get
            {
                IntPtr ptr = new IntPtr(AcTcCatalogItem_GetRoot(GetImpObj()));
                // Wrapped with autoDelete false, so the returned item does not own the native
                // root; Create returns null when the native call gives a zero pointer.
                CatalogItem catItem = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return catItem;
            }

        }

        public unsafe Scheme Scheme
        {
            get
            {
                IntPtr ptr = new IntPtr(AcTcCatalogItem_GetScheme(GetImpObj()));
                // Scheme.Create builds the wrapper without testing the pointer and with autoDelete
                // false.
                Scheme scheme = Scheme.Create(ptr, false);
                GC.KeepAlive(this);
                return scheme;
            }
        }

        public unsafe CatalogItem Parent
        {
            get
            {
                IntPtr ptr = new IntPtr(AcTcCatalogItem_GetParent(GetImpObj()));
                // Takes the same path as Root: a zero native parent comes back as null, and
                // otherwise as the subclass that matches the parent's native type.
                CatalogItem catItem = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return catItem;
            }

            set
            {
                // The new parent is passed by its native pointer. Nothing on the managed side
                // records the link, so the next Parent read asks the native item again.
                AcTcCatalogItem_SetParent(GetImpObj(), value.GetImpObj());
                GC.KeepAlive(this);
            }
        }

        public unsafe bool IsRoot
        {
            get
            {
                bool bIsRoot = AcTcCatalogItem_IsRoot(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bIsRoot;
            }
        }

        public unsafe bool IsLink
        {
            get
            {
                bool bIsLink = AcTcCatalogItem_IsLink(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bIsLink;
            }
        }

        public unsafe bool IsLinkLoaded
        {
            get
            {
                bool bIsLinkLoaded = AcTcCatalogItem_IsLinkLoaded(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bIsLinkLoaded;
            }
        }

        public unsafe ImageList ImageList
        {
            get
            {
                IntPtr ptr = new IntPtr(AcTcCatalogItem_GetImageList(GetImpObj()));
                ImageList imageList = ImageList.Create(ptr, false);
                GC.KeepAlive(this);
                return imageList;
            }
        }

        public unsafe bool Refresh
        {
            get
            {
                bool bRefresh = AcTcCatalogItem_GetRefresh(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bRefresh;
            }

            set
            {
                // Booleans cross to native code as 1 or 0, as in every bool-taking native call in
                // this class.
                AcTcCatalogItem_SetRefresh(GetImpObj(), (value ? 1 : 0));
                GC.KeepAlive(this);
            }
        }

        public unsafe bool CanRefresh
        {
            get
            {
                bool bEnable = AcTcCatalogItem_GetEnableRefresh(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bEnable;
            }
        }

        public unsafe bool AutoRefresh
        {
            get
            {
                bool bAuto = AcTcCatalogItem_GetAutoRefresh(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return bAuto;
            }

            set
            {
                AcTcCatalogItem_SetAutoRefresh(GetImpObj(), (value ? 1 : 0));
                GC.KeepAlive(this);
            }
        }

        public unsafe Image OverlayImage
        {
            get
            {
                // Returns a non-owning Image wrapper over whatever pointer the native call gives.
                IntPtr ptr = new IntPtr(AcTcCatalogItem_GetOverlayImage(GetImpObj(), 0));
                Image image = Image.Create(ptr, false);
                GC.KeepAlive(this);
                return image;
            }

            set
            {
                Interop.CheckBoolean (
                    AcTcCatalogItem_SetOverlayImage(GetImpObj(), value.GetImpObj(), 0)
                );
                GC.KeepAlive(this);
            }
        }

        public unsafe int TargetProductCount
        {
            get
            {
                int count = AcTcCatalogItem_GetNumTargetProducts(GetImpObj());
                GC.KeepAlive(this);
                return count;
            }
        }

        public unsafe int ChildCount
        {
            get
            {
                int count = AcTcCatalogItem_GetNumChildren(GetImpObj());
                GC.KeepAlive(this);
                return count;
            }
        }

        public unsafe ItemOptionFlags ItemOptions
        {
            get
            {
                ItemOptionFlags itemOption =
                    (ItemOptionFlags) AcTcCatalogItem_GetItemOption(GetImpObj());
                GC.KeepAlive(this);
                return itemOption;
            }

            set
            {
                Interop.CheckBoolean(
                    AcTcCatalogItem_SetItemOption(
                        GetImpObj(),
                        (AcTc.ItemOption)value
                    )
                );
                GC.KeepAlive(this);
            }
        }

        public unsafe bool IsUserModified()
        {
            bool bIsModified = AcTcCatalogItem_IsUserModified(GetImpObj()) != 0;
            GC.KeepAlive(this);
            return bIsModified;
        }

        public unsafe void LoadLink()
        {
            Interop.CheckBoolean(AcTcCatalogItem_LoadLinkInSet(GetImpObj()));
            GC.KeepAlive(this);
        }

        public unsafe int AddChild(CatalogItem newItem)
        {
            // newItem is passed by its native pointer, and the int the native call returns is
            // handed back unchanged.
            int index = AcTcCatalogItem_AddChild(GetImpObj(), newItem.GetImpObj());
            GC.KeepAlive(this);
            return index;
        }

        public unsafe int InsertChild(int index, CatalogItem newItem)
        {
            // Unlike GetChild, this passes index to native code without a range check; the native
            // call returns its own index, which comes back as is.
            int indexnew = AcTcCatalogItem_InsertChild(GetImpObj(), index, newItem.GetImpObj());
            GC.KeepAlive(this);
            return indexnew;
        }

        public unsafe void DeleteChild(CatalogItem item)
        {
            Interop.CheckBoolean(
                AcTcCatalogItem_DeleteChild(GetImpObj(), item.GetImpObj())
            );
            GC.KeepAlive(this);
        }

        public unsafe void DetachChild(CatalogItem item)
        {
            Interop.CheckBoolean(AcTcCatalogItem_DetachChild(GetImpObj(), item.GetImpObj()));
            GC.KeepAlive(this);
        }

        public unsafe int GetChildCountFor(CatalogItemType type)
        {
            int numChildren = AcTcCatalogItem_GetNumChildrenOfType(GetImpObj(), (AcTc.CatalogItemType)type);
            GC.KeepAlive(this);
            return numChildren;
        }

        public unsafe CatalogItem GetChild(int index)
        {
            // ChildCount is a further native call, so the range is checked against the current
            // child count. For example, with 3 children indexes 0 to 2 pass, while 3 or -1 throw
            // ArgumentOutOfRangeException.
            if (index >= 0 && index < ChildCount)
            {
                IntPtr ptr = new IntPtr(AcTcCatalogItem_GetChild(GetImpObj(), index));
                CatalogItem childItem = CatalogItem.Create(ptr, false);
                GC.KeepAlive(this);
                return childItem;
            }

            throw new System.ArgumentOutOfRangeException();
        }

        public unsafe CatalogItem GetNextChild(int index, CatalogItemType type)
        {
            // index and type go to native code unchecked; the type is cast numerically to the
            // native enum.
            AcTcCatalogItem * pChild = AcTcCatalogItem_GetNextChild(GetImpObj(), index, (AcTc.CatalogItemType)type);
            // A null native result becomes ArgumentOutOfRangeException rather than a null return,
            // so callers cannot use null to find the end; GetChildCountFor gives the count of a
            // type beforehand.
            if (pChild == null)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            IntPtr ptr = new IntPtr(pChild);
            CatalogItem catItem = CatalogItem.Create(ptr, false);
            GC.KeepAlive(this);
            return catItem;
        }

        public unsafe void DeleteAllChildren()
        {
            Interop.CheckBoolean (AcTcCatalogItem_DeleteAllChildren(GetImpObj()));
            GC.KeepAlive(this);
        }

        public unsafe void AssignNewId(bool recursive)
        {
            Interop.CheckBoolean(AcTcCatalogItem_AssignNewId(GetImpObj(), (recursive ? 1 : 0)));
            GC.KeepAlive(this);
        }

        public unsafe void DeleteImageFile(bool recursive)
        {
            Interop.CheckBoolean(AcTcCatalogItem_DeleteImageFile(GetImpObj(), (recursive ? 1 : 0)));
            GC.KeepAlive(this);
        }

        public unsafe void DeleteLinkFile(bool recursive)
        {
            Interop.CheckBoolean(AcTcCatalogItem_DeleteLinkFile(GetImpObj(), (recursive ? 1 : 0)));
            GC.KeepAlive(this);
        }

        public unsafe void DeleteOverlayImageFile(bool recursive)
        {
            Interop.CheckBoolean(AcTcCatalogItem_DeleteOverlayImageFile(GetImpObj(), (recursive ? 1 : 0)));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// index reaches native code with no check against TargetProductCount.
        /// </summary>
        public unsafe void DeleteTargetProduct(int index)
        {
            Interop.CheckBoolean(AcTcCatalogItem_DeleteTargetProduct(GetImpObj(), index));
            GC.KeepAlive(this);
        }
    }
}
