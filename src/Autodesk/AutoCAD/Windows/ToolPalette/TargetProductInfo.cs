/*
 * Holds a product name, a locale id and a minimum and maximum Version that describe the product an
 * item targets. Values are stored exactly as given, with no null checks and no comparison between
 * the two versions. The parameterless constructor leaves all four fields null.
 */
using System;

namespace Autodesk.AutoCAD.Windows.ToolPalette
{
    public sealed class TargetProductInfo
    {
        internal string m_productName;
        internal string m_localeId;
        /// <summary>
        /// Version objects are stored by reference and shared with the caller, which is harmless
        /// because Version is immutable.
        /// </summary>
        internal Version m_minVersion;
        internal Version m_maxVersion;

        public TargetProductInfo(String productName, String localeId, Version minimumVersion, Version maximumVersion)
        {
            m_productName = productName;
            m_localeId = localeId;
            m_minVersion = minimumVersion;
            m_maxVersion = maximumVersion;
        }

        public TargetProductInfo()
        { 
        }

        public string ProductName
        {
            get
            {
                return m_productName;
            }
            set
            {
                m_productName = value;
            }
        }

        public string LocaleId
        {
            get
            {
                return m_localeId;
            }
            set
            {
                m_localeId = value;
            }
        }

        public Version MinimumVersion
        {
            get
            {
                return m_minVersion;
            }
            set
            {
                m_minVersion = value;
            }
        }

        public Version MaximumVersion
        {
            get
            {
                return m_maxVersion;
            }
            set
            {
                m_maxVersion = value;
            }
        }
    }
}
