/*
 * Wraps a native palette image so managed code can read its type, set the type used for saving,
 * load it from a GDI bitmap handle, convert it, and draw it onto a System.Drawing Graphics
 * surface. Each member takes the native pointer from GetImpObj, makes one native call, and then
 * keeps the wrapper alive until that call returns. The delete override is empty, so the wrapper
 * frees no native image memory itself.
 */
using System;
using System.Drawing;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    [WrapperAttribute("AcTcImage")]
    public sealed partial class Image : DisposableWrapper
    {
        /// <summary>
        /// The KeepAlive stops the wrapper being collected while its pointer is being read.
        /// </summary>
        unsafe internal AcTcImage *GetImpObj()
        {
            AcTcImage * p = (AcTcImage *)base.UnmanagedObject.ToPointer();
            GC.KeepAlive(this);
            return p;
        }

        static internal Image Create(IntPtr unmanagedPointer, bool bAutoDelete)
        {
            return new Image(unmanagedPointer, bAutoDelete);
        }

        protected Image(IntPtr unmanagedPointer,
                        bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Sealed and empty, so releasing an Image wrapper frees nothing natively.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        public unsafe ImageType Type
        {
            get
            {
                // A numeric cast from the native image type, so the managed and native ImageType
                // values must line up.
                ImageType type =
                    (ImageType)AcTcImage_GetType(GetImpObj());
                GC.KeepAlive(this);
                return type;
            }
        }

        public unsafe ImageType SaveType
        {
            get
            {
                ImageType type =
                    (ImageType)AcTcImage_GetSaveType(GetImpObj());
                GC.KeepAlive(this);
                return type;
            }

            set
            {
                Interop.CheckBoolean(
                    AcTcImage_SetSaveType(
                        GetImpObj(),
                        (AcTc.ImageType)value
                    )
                );
                GC.KeepAlive(this);
            }

        }


        public unsafe bool IsLoaded
        {
            get
            {
                bool loaded = AcTcImage_IsLoaded(GetImpObj()) != 0;
                GC.KeepAlive(this);
                return loaded;
            }
        }

        public unsafe void Load(IntPtr bitmap)
        {
            // bitmap is a GDI bitmap handle; zero is rejected before any native call is made.
            if (bitmap == IntPtr.Zero)
            {
                throw new System.ArgumentNullException();
            }

            Interop.CheckBoolean(
                AcTcImage_Load(GetImpObj(), (HBITMAP__ *)bitmap.ToPointer())
            );
            GC.KeepAlive(this);
        }

        public unsafe void ConvertTo(ImageType convertToType,
                                     bool transparent)
        {
            Interop.CheckBoolean(
                AcTcImage_ConvertTo(
                    GetImpObj(),
                    (AcTc.ImageType)convertToType,
                    (transparent ? 1 : 0)
                )
            );
            GC.KeepAlive(this);
        }

        public unsafe void Draw(Graphics graphics,
                                Rectangle rectangle,
                                DrawImageOption drawOption,
                                bool transparent)
        {
            if (graphics == null)
            {
                throw new System.ArgumentNullException();
            }

            AcTcImage * pImage = GetImpObj();
            // GetHdc locks the Graphics for GDI use and must be paired with ReleaseHdc. The
            // finally block makes that call even when the native draw fails.
            IntPtr hdc = graphics.GetHdc();
            int left = rectangle.Left;
            // The native draw takes the left and bottom edges plus the size, not the top edge. For
            // Rectangle(10, 20, 30, 40) it receives left 10, bottom 60, width 30 and height 40.
            int bottom = rectangle.Bottom;
            int width = rectangle.Width;
            int height = rectangle.Height;

            try
            {
                Interop.CheckBoolean(
                    AcTcImage_Draw(pImage,
                                   (HDC__ *)hdc.ToPointer(),
                                   left,
                                   bottom,
                                   width,
                                   height,
                                   (uint)drawOption,
                                   (transparent ? 1 : 0)
                    )
                );
            }
            finally
            {
                graphics.ReleaseHdc(hdc);
            }
            GC.KeepAlive(this);
        }

    }
}
