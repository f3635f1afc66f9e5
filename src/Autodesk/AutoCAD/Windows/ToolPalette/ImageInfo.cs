/*
 * Holds the size, resource name and resource file that describe an image, with plain get and set
 * access and no validation. The parameterless constructor leaves Size empty and both strings null.
 * The fields are internal, so code in the same assembly can read them without going through the
 * properties.
 */
using System.Drawing;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    public sealed class ImageInfo
    {
        internal Size m_size;
        internal string m_resourceName;
        internal string m_resourceFile;

        public ImageInfo(Size size, string resourceName, string resourceFile)
        {
            m_size = size;
            m_resourceName = resourceName;
            m_resourceFile = resourceFile;
        }

        public ImageInfo()
        {
        }

        public Size Size
        {
            set
            {
                m_size = value;
            }
            get
            {
                return m_size;
            }
        }

        public string ResourceName
        {
            set
            {
                m_resourceName = value;
            }
            get
            {
                return m_resourceName;
            }
        }

        public string ResourceFile
        {
            set
            {
                m_resourceFile = value;
            }
            get
            {
                return m_resourceFile;
            }
        }

    }
}
