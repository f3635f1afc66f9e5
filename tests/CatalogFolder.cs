using System;
using System.IO;
using Xunit;

// The native stand-in is one process-wide manager, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToolPalette.Tests
{
    /// <summary>
    /// A temporary catalog folder that ACTC_ROOT names while a test runs.
    /// </summary>
    sealed class CatalogFolder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "actc-" + Guid.NewGuid().ToString("N"));

        public CatalogFolder()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("ACTC_ROOT", Root);
        }

        public string this[string name]
        {
            get { return File.ReadAllText(Path.Combine(Root, name)); }
            set
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, name)));
                File.WriteAllText(Path.Combine(Root, name), value);
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ACTC_ROOT", null);
            Directory.Delete(Root, true);
        }
    }
}
