/*
 * Wraps a native image list so managed code can count, read, replace, add, update, delete and
 * reload its images, with a dark-theme choice on several calls. Each member that takes an index
 * checks it against Count, itself a native call, and throws ArgumentOutOfRangeException outside 0
 * to Count - 1. Images come back as non-owning Image wrappers. The list's delete override is
 * empty, so no native memory is freed through these wrappers.
 */
using System;
using System.Drawing;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    [WrapperAttribute("AcTcImageList")]
    public sealed partial class ImageList : DisposableWrapper
    {
        unsafe internal AcTcImageList *GetImpObj()
        {
            AcTcImageList * p = (AcTcImageList *)base.UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return p;
        }

        static internal ImageList Create(IntPtr unmanagedPointer, bool bAutoDelete)
        {
            return new ImageList(unmanagedPointer, bAutoDelete);
        }

        protected ImageList(IntPtr unmanagedPointer,
                            bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        protected sealed override void DeleteUnmanagedObject()
        {
        }

        public unsafe int Count
        {
            get {
                int count = AcTcImageList_GetCount(GetImpObj());
                GC.KeepAlive(this);
                return count;
            }
        }

        public unsafe ImageOptionFlags ImageOptions
        {
            get
            {
                // ImageOptionFlags and the native option enum are cast numerically into each
                // other, in both the getter and the setter.
                ImageOptionFlags imageOption =
                    (ImageOptionFlags)AcTcImageList_GetImageOption(GetImpObj());
                GC.KeepAlive(this);
                return imageOption;
            }

            set
            {
                Interop.CheckBoolean(
                    AcTcImageList_SetImageOption(
                        GetImpObj(),
                        (AcTc.ImageOption)value
                    )
                );
                GC.KeepAlive(this);
            }
        }

        public unsafe Image GetImage(int index, bool useDarkTheme)
        {
            // For example, with Count 4 the indexes 0 to 3 reach native code, while 4 or -1 throw.
            if (index >= 0 && index < Count)
            {
                IntPtr ptr = new IntPtr(AcTcImageList_GetImage(GetImpObj(), index, (useDarkTheme ? 1 : 0)));
                Image image = Image.Create(ptr, false);

                GC.KeepAlive(this);
                return image;
            }

            throw new System.ArgumentOutOfRangeException();
        }

        public unsafe void SetImage(int index, Image image)
        {
            // The range is checked before the null test, so a bad index with a null image throws
            // ArgumentOutOfRangeException.
            if (index >= 0 && index < Count)
            {
                if (image == null)
                {
                    throw new System.ArgumentNullException();
                }
                // The result of this native call is not checked, unlike in Delete and LoadImageW.
                AcTcImageList_SetImage(GetImpObj(), index, image.GetImpObj(), 0);
                GC.KeepAlive(this);

            }
            else
            {
                throw new System.ArgumentOutOfRangeException();
            }
        }

        public unsafe int Add(Image image, bool useDarkTheme)
        {
            if (image == null)
            {
                throw new System.ArgumentNullException();
            }

            // Returns the index the native list gives to the added image.
            int index = AcTcImageList_Add(GetImpObj(), image.GetImpObj(), (useDarkTheme ? 1 : 0));
            GC.KeepAlive(this);
            return index;
        }

        public unsafe int UpdateImage(Image image, bool useDarkTheme)
        {
            // Returns the native call's int unchanged.
            int index = AcTcImageList_UpdateImage(GetImpObj(), image.GetImpObj(), (useDarkTheme ? 1 : 0));
            GC.KeepAlive(this);
            return index;
        }

        public unsafe void Delete(int index)
        {
            if (index >= 0 && index < Count)
            {
                Interop.CheckBoolean(
                    AcTcImageList_Delete(GetImpObj(), index)
                );
                GC.KeepAlive(this);
            }
            else
            {
                throw new System.ArgumentOutOfRangeException();
            }
        }

        public unsafe void DeleteAllImages()
        {
            Interop.CheckBoolean(
                AcTcImageList_DeleteAllImages(GetImpObj())
            );
            GC.KeepAlive(this);
        }

        public unsafe void LoadImageW(
            int index,
            bool useDarkTheme
        )
        {
            if (index >= 0 && index < Count)
            {
                Interop.CheckBoolean (AcTcImageList_LoadImageW(GetImpObj(), index, (useDarkTheme ? 1 : 0)));
                GC.KeepAlive(this);
            }
            else
            {
                throw new System.ArgumentOutOfRangeException();
            }
        }


    }
}
