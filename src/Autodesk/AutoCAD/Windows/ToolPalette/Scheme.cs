/*
 * Wraps a native scheme that hands out catalog sets and loads, unloads and saves their catalogs.
 * Flag enums are cast to uint and passed to the native WithFlags calls; the overloads without
 * flags call separate native functions. Every load, unload and save result goes through
 * Interop.CheckBoolean, and the catalog set comes back as a non-owning wrapper.
 */
using System;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    [WrapperAttribute("AcTcScheme")]
    public sealed partial class Scheme : DisposableWrapper
    {
        unsafe internal AcTcScheme *GetImpObj()
        {
            AcTcScheme *p = (AcTcScheme *)base.UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return p;
        }
        static internal Scheme Create(IntPtr unmanagedPointer, bool bAutoDelete)
        {
            return new Scheme(unmanagedPointer, bAutoDelete);
        }

        protected Scheme (IntPtr unmanagedPointer,
                          bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Empty, so releasing a Scheme wrapper frees nothing natively.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        public unsafe CatalogSet GetCatalogSet(CatalogTypeFlags flags)
        {
            // flags is passed as its raw uint value; CatalogSet.Create wraps whatever pointer
            // comes back, with autoDelete false.
            IntPtr ptr = new IntPtr(AcTcScheme_GetCatalogSet(GetImpObj(), (uint)flags));
            CatalogSet catSet = CatalogSet.Create(ptr, false);
            GC.KeepAlive(this);
            return catSet;
        }

        public unsafe void LoadCatalogs()
        {
            Interop.CheckBoolean(AcTcScheme_LoadCatalogs(GetImpObj()));
            GC.KeepAlive(this);
        }

        public unsafe void LoadCatalogs(CatalogTypeFlags flags, LoadFlags loadFlags)
        {
            Interop.CheckBoolean(AcTcScheme_LoadCatalogsWithFlags(GetImpObj(), (uint)flags, (uint)loadFlags));
            GC.KeepAlive(this);
        }
        public unsafe void UnloadCatalogs()
        {
            Interop.CheckBoolean(AcTcScheme_UnloadCatalogs(GetImpObj()));
            GC.KeepAlive(this);
        }
        
        public unsafe void UnloadCatalogs(CatalogTypeFlags flags)
        {
            Interop.CheckBoolean(AcTcScheme_UnloadCatalogsWithFlags(GetImpObj(), (uint)flags));
            GC.KeepAlive(this);
        }

        public unsafe void SaveCatalogs()
        {
            Interop.CheckBoolean(AcTcScheme_SaveCatalogs(GetImpObj()));
            GC.KeepAlive(this);
        }

        public unsafe void SaveCatalogs(CatalogTypeFlags flags, SaveFlags saveFlags)
        {
            Interop.CheckBoolean(AcTcScheme_SaveCatalogsWithFlags(GetImpObj(), (uint)flags, (uint)saveFlags));
            GC.KeepAlive(this);
        }
    }
}
