// Stand-in for the host program's managed runtime. It holds only the members that the tool
// palette library calls; the host's own runtime takes its place inside the host.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// Names the native class that a managed class wraps.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string nativeClassName)
        {
        }
    }

    /// <summary>
    /// A managed wrapper around a native object; the object is deleted on Dispose only when the
    /// wrapper auto-deletes.
    /// </summary>
    public abstract class DisposableWrapper : IDisposable
    {
        private IntPtr m_unmanagedObject;
        internal bool m_autoDelete;

        protected DisposableWrapper()
        {
        }

        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_unmanagedObject = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        public IntPtr UnmanagedObject
        {
            get { return m_unmanagedObject; }
        }

        protected abstract void DeleteUnmanagedObject();

        public void Dispose()
        {
            if (m_autoDelete && m_unmanagedObject != IntPtr.Zero)
            {
                DeleteUnmanagedObject();
            }
            m_unmanagedObject = IntPtr.Zero;
        }
    }

    public static class Interop
    {
        /// <summary>
        /// Turns a native false (0) into an Exception.
        /// </summary>
        public static void CheckBoolean(int result)
        {
            if (result == 0)
            {
                throw new Exception();
            }
        }

        public static void SetAutoDelete(DisposableWrapper wrapper, bool autoDelete)
        {
            wrapper.m_autoDelete = autoDelete;
        }
    }

    /// <summary>
    /// Thrown when a native call reports failure.
    /// </summary>
    [Serializable]
    public class Exception : System.Exception
    {
        public Exception()
            : base("The native call failed.")
        {
        }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class ObjectIdCollection
    {
    }
}
